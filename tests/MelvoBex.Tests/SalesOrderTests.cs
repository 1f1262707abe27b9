/*
 * Drives the Sales Order screens: the paged list with search and load-more, a new order with
 * quantities and a scheme, approval and cancellation of a stored order, a refused approval of a
 * rejected order, and generic lines that carry their own description and rate.
 * GenericMaterialTests shares the file and uses the same fresh-seed TestApp.
 */
using Xunit;

namespace MelvoBex.Tests;

public class SalesOrderTests
{
    [Fact]
    public void TheListShowsStoredOrdersAndSearchNarrowsIt()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Order");
        var rows = app.Rows("list");
        Assert.Equal(3, rows.Count);
        // Rows are printed newest first, so the oldest seeded order is at index 2.
        Assert.Equal("[2] SO000001 | Blue River Distributors | 42200 | 2026-12-01 | Sunrise Hardware | Approved | Approved", rows[2]);
        app.Run("type searchView Lake");
        Assert.Equal(new[] { "[0] SO000002 | Blue River Distributors | 12900 | 2026-12-03 | Lakeside Paints | Pending | Open" }, app.Rows("list"));
        // Typing an empty search brings back the full list. After Load More, the button is no
        // longer rendered.
        var more = app.Run("type searchView ", "tap btnLoadMore");
        Assert.DoesNotContain("btnLoadMore", more);
    }

    [Fact]
    public void ANewOrderIsSavedWithTheServersAmount()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Order");
        app.Run("tap newSalesDockIcon", "pick spinnerStockpoint 1");
        Assert.Contains("dialog: Please select customer", app.Run("tap btnSave"));
        app.Run("dialog OK", "pick spinnerDSR 1", "pick spinnerCustomer 1", "row listMaterials 0", "row listMaterials 1",
            "row listLines 0", "type editTextQty 3", "tap btnSetQty", "row listLines 1", "type editTextQty 2", "tap btnSetQty",
            "check select", "check isApplied", "tap btnApplyScheme");
        // The same 16750 total shown here is the amount listed once the order is saved.
        Assert.Contains("txtTotal TextView \"Total 16750.00\"", app.Screen);
        Assert.Contains("dialog: Alert | Sale Order SO000004 saved.", app.Run("tap btnSave"));
        app.Run("dialog OK");
        Assert.Contains("[0] SO000004 | Blue River Distributors | 16750 |", string.Join("\n", app.OpenMenu("Sales Order").Split('\n')));
        Assert.Equal(4, app.Rows("list").Count);
    }

    [Fact]
    public void AStoredOrderIsApprovedOrCancelled()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Order");
        var order = app.Run("row list 1");
        Assert.Contains("txtDocName TextView \"SO000002 | 2026-12-03\"", order);
        Assert.Contains("[0] MAT-1002 | SI-I | BKT | SP01 | 6 | 2150.00", order);
        Assert.Contains("dialog: Alert | SO000002 approved.", app.Run("tap btnApprove"));
        app.Run("dialog OK");
        app.OpenMenu("Sales Order");
        Assert.Contains("Lakeside Paints | Approved | Approved", app.Rows("list")[1]);
        // Cancelling without a cancellation type is refused. The type and remarks are then
        // entered, and the order is saved as Cancelled.
        Assert.Contains("dialog: Select Cancellation Type", app.Run("row list 1", "tap btnCancelOrder"));
        app.Run("dialog OK", "pick spinnerCancellationType 1", "type editTextRemarks customer asked", "tap btnCancelOrder");
        Assert.Contains("dialog: Alert | Sale Order SO000002 saved.", app.Screen);
        app.Run("dialog OK");
        app.OpenMenu("Sales Order");
        Assert.Contains("Lakeside Paints | Cancelled | Cancelled", app.Rows("list")[1]);
    }

    [Fact]
    public void ARejectedOrderCannotBeApprovedAndADeletedLineLeavesTheTotal()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Order");
        // Row 0 is the seeded SO000003, and its Rejected status blocks approval.
        Assert.Contains("dialog: SO000003 is Rejected.", app.Run("row list 0", "tap btnApprove"));
        app.Run("dialog OK", "back");
        app.Run("tap newSalesDockIcon", "row listMaterials 0", "row listMaterials 2", "row listLines 1", "type editTextQty 4", "tap btnSetQty");
        // Only the second line has a quantity, 4, and its value alone gives 3120.00. Deleting that
        // line leaves the untouched first line and a zero total.
        Assert.Contains("txtTotal TextView \"Total 3120.00\"", app.Screen);
        app.Run("tap imarchivematinew 1");
        Assert.Contains("txtTotal TextView \"Total 0.00\"", app.Screen);
        Assert.Single(app.Rows("listLines"));
    }
}

public class GenericMaterialTests
{
    [Fact]
    public void AGenericLineTakesADescriptionAndItsOwnRate()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Order");
        app.Run("tap newSalesDockIcon", "pick spinnerStockpoint 1", "pick spinnerDSR 1", "pick spinnerCustomer 1",
            "row listMaterials 0", "row listLines 0", "type editTextQty 2", "tap btnSetQty");
        // The generic option is not offered for the first line.
        Assert.DoesNotContain("checkConsiderGeneric", app.Screen);
        app.Run("row listMaterials 2", "row listLines 1", "type editTextQty 5", "tap btnSetQty", "check checkConsiderGeneric",
            "type editTextGenericDescription Custom shade", "tap btnSetGenericDescription", "type editTextRate 700", "tap btnSetRate");
        // On the generic MAT-2001 line, the typed rate of 700 replaces the material's own rate.
        Assert.Equal("[1] MAT-2001 | WP | TIN | SP01 | 5 | 700", app.Rows("listLines")[1]);
        // The generic line gives 5 × 700 = 3500, so the first line's 2 units make up the remaining
        // 8400.
        Assert.Contains("txtTotal TextView \"Total 11900.00\"", app.Screen);
        Assert.Contains("dialog: Alert | Sale Order SO000004 saved.", app.Run("tap btnSave"));
        app.Run("dialog OK");
        Assert.Contains("| 11900 |", app.OpenMenu("Sales Order"));
        // Reopening the saved order shows that the generic line kept its rate.
        app.Run("row list 0");
        Assert.Contains("[1] MAT-2001 | WP | TIN | SP01 | 5 | 700", app.Screen);
    }
}
