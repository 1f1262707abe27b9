/*
 * Checks the Purchase Order list and its search, saving a new order whose total is computed from
 * its lines, and approving a stored order. Each result is reopened from the menu to see what the
 * server kept.
 */
using Xunit;

namespace MelvoBex.Tests;

public class PurchaseOrderTests
{
    [Fact]
    public void TheListShowsStoredOrdersAndSearchNarrowsIt()
    {
        using var app = new TestApp();
        app.OpenMenu("Purchase Order");
        Assert.Equal(new[] { "[0] PO000002 | Industrial | 32000 | 2026-12-06 | Open", "[1] PO000001 | Decorative | 90000 | 2026-12-02 | Approved" }, app.Rows("listView_salesOrder"));
        // Searching by status text narrows the list to the one approved order.
        app.Run("type autoSuggestTxt Approved");
        Assert.Equal(new[] { "[0] PO000001 | Decorative | 90000 | 2026-12-02 | Approved" }, app.Rows("listView_salesOrder"));
    }

    [Fact]
    public void ANewOrderIsSavedWithTheComputedAmount()
    {
        using var app = new TestApp();
        app.OpenMenu("Purchase Order");
        Assert.Contains("dialog: Please select stock point", app.Run("tap plus", "tap btnSave"));
        // Three materials are added and the third line is deleted. The two remaining lines get
        // quantities 5 and 10, and these make up the 24400.00 total.
        app.Run("dialog OK", "pick spinnerStockpoint 2", "pick spinnerSRN 1", "pick spinnerShipToParty 1", "pick spinnerOperator 2", "pick spinnerBillingType 1",
            "row listMaterials 0", "row listMaterials 2", "row listMaterials 1", "tap image_view_delete 2",
            "row listLines 0", "type editTextQty 5", "tap btnSetQty", "row listLines 1", "type editTextQty 10", "tap btnSetQty");
        Assert.Contains("txtTotal TextView \"Total 24400.00\"", app.Screen);
        Assert.Contains("dialog: Alert | Purchase Order PO000003 saved.", app.Run("tap btnSave"));
        app.Run("dialog OK");
        app.OpenMenu("Purchase Order");
        Assert.StartsWith("[0] PO000003 | Decorative | 24400 |", app.Rows("listView_salesOrder")[0]);
    }

    [Fact]
    public void AStoredOrderIsApproved()
    {
        using var app = new TestApp();
        app.OpenMenu("Purchase Order");
        var order = app.Run("row listView_salesOrder 0");
        Assert.Contains("[0] MAT-2001 | TIN | 3208 | 50 | 32000.00", order);
        // A stored order's lines are rendered without a delete icon.
        Assert.DoesNotContain("image_view_delete", order);
        Assert.Contains("dialog: Alert | PO000002 approved.", app.Run("tap btnApprove"));
        app.Run("dialog OK");
        app.OpenMenu("Purchase Order");
        // After approval, the first row's status column reads Approved instead of Open.
        Assert.EndsWith("| Approved", app.Rows("listView_salesOrder")[0]);
    }
}
