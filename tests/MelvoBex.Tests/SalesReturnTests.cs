/*
 * Tests the Sales Return list and its search, creating a return from a sales invoice with one line
 * deleted, and opening a stored return that shows no delete icons. Dates are relative to today
 * through Day.
 */
using Xunit;

namespace MelvoBex.Tests;

public class SalesReturnTests
{
    static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");

    [Fact]
    public void TheListShowsStoredReturnsAndSearchNarrowsIt()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Return");
        Assert.Equal(new[]
        {
            "[0] SR000001 | Central Paint Depot | 4200.00 | Sunrise Hardware | " + Day(0),
            "[1] SR000002 | Central Paint Depot | 2150.00 | Lakeside Paints | " + Day(-1),
        }, app.Rows("list"));
        app.Run("type searchView Lake");
        Assert.Single(app.Rows("list"));
    }

    [Fact]
    public void ANewReturnFromAnInvoiceIsSavedWithOneLineDeleted()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Return");
        // Saving before a sales invoice is chosen is refused.
        Assert.Contains("dialog: Please select sales invoice", app.Run("tap newSalesDockIcon", "tap btnSave"));
        app.Run("dialog OK", "pick spinnerSalesInvoice 3");
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | 3209 | 2 | 0", "[1] MAT-1002 | SI-I | 3209 | 3 | 0", "[2] MAT-2001 | WP | 3208 | 5 | 0" }, app.Rows("listLines"));
        // The bound of 2 is the first line's quantity shown above, so a return of 3 is refused.
        Assert.Contains("dialog: Return quantity must be between 0 and 2.", app.Run("row listLines 0", "type editTextQty 3", "tap btnSetLine"));
        app.Run("dialog OK", "type editTextQty 1", "pick spinnerReturnReason 1", "tap btnSetLine",
            "row listLines 1", "type editTextQty 2", "pick spinnerReturnReason 2", "tap btnSetLine", "tap image_view_delete 2");
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | 3209 | 2 | 1", "[1] MAT-1002 | SI-I | 3209 | 3 | 2" }, app.Rows("listLines"));
        Assert.Contains("dialog: Alert | Sales Return SR000003 saved.", app.Run("tap btnSave"));
        app.Run("dialog OK");
        app.OpenMenu("Sales Return");
        // 8500.00 is 1 × 4200.00 + 2 × 2150.00, at the MAT-1001 and MAT-1002 rates seen on sales
        // invoices.
        Assert.Contains("[1] SR000003 | Central Paint Depot | 8500.00 | Hilltop Traders | " + Day(0), app.Rows("list"));
    }

    [Fact]
    public void AStoredReturnOpensWithItsLines()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Return");
        var stored = app.Run("row list 1");
        Assert.Contains("txtDetails TextView \"Lakeside Paints | Central Paint Depot | SI000002 | " + Day(-1) + "\"", stored);
        Assert.Equal(new[] { "[0] MAT-1002 | SI-I | 3209 | 3 | 1" }, app.Rows("listLines"));
        Assert.DoesNotContain("image_view_delete", stored);
    }
}
