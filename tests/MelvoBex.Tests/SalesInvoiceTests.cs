/*
 * Tests the Sales Invoice list and its search, creating an invoice from a dispatch with a scheme
 * applied, and opening a stored invoice with its lines and schemes. Amounts are checked on the
 * edit screen and again in the list after reopening.
 */
using Xunit;

namespace MelvoBex.Tests;

public class SalesInvoiceTests
{
    static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");

    [Fact]
    public void TheListShowsStoredInvoicesAndSearchNarrowsIt()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Invoice");
        Assert.Equal(new[]
        {
            "[0] SI000002 | Central Paint Depot | 6450 | Lakeside Paints | " + Day(-1),
            "[1] SI000001 | Central Paint Depot | 21100 | Sunrise Hardware | " + Day(-2),
            "[2] SI000003 | Central Paint Depot | 18750 | Hilltop Traders | " + Day(-3),
        }, app.Rows("listViewobject"));
        app.Run("type AutoCompleteTextViewSearch Sunrise");
        Assert.Single(app.Rows("listViewobject"));
    }

    [Fact]
    public void ANewInvoiceFromADispatchTakesItsSchemeAndIsListed()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Invoice");
        // Saving before a dispatch is chosen is refused.
        Assert.Contains("dialog: Please select dispatch", app.Run("tap imageViewNewSalesIcon", "tap btnSave"));
        app.Run("dialog OK", "pick spinnerDispatch 1", "pick spinnerSalesAccount 1");
        // Before any scheme is applied, the amount is the one line's 2 × 4200.00 and the scheme
        // column is zero.
        Assert.Contains("txtTotals TextView \"Amount 8400.00 | Scheme 0.00 | Total 8400.00\"", app.Screen);
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | BKT | SP01 | 2 | 4200.00" }, app.Rows("listLines"));
        app.Run("check checkBoxselectSalesinvoice", "check checkBoxisApplied", "tap btnApplyScheme");
        // Selecting and applying the scheme takes 100.00 off: 8400.00 - 100.00 = 8300.00, which is
        // the amount listed later.
        Assert.Contains("txtTotals TextView \"Amount 8400.00 | Scheme 100.00 | Total 8300.00\"", app.Screen);
        Assert.Contains("dialog: Alert | Sales Invoice SI000004 saved.", app.Run("tap btnSave"));
        app.Run("dialog OK");
        app.OpenMenu("Sales Invoice");
        Assert.Equal("[0] SI000004 | Central Paint Depot | 8300 | Sunrise Hardware | " + Day(0), app.Rows("listViewobject")[0]);
        // The dispatch just used is no longer offered when another invoice is started.
        Assert.DoesNotContain("DS000001", app.Run("tap imageViewNewSalesIcon"));
    }

    [Fact]
    public void AStoredInvoiceOpensWithLinesSchemesAndTotals()
    {
        using var app = new TestApp();
        app.OpenMenu("Sales Invoice");
        app.Run("row listViewobject 1");
        Assert.Contains("txtTotals TextView \"Amount 21100.00 | Scheme 0.00 | Total 21100.00\"", app.Screen);
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | BKT | SP01 | 4 | 4200.00", "[1] MAT-1002 | SI-I | BKT | SP01 | 2 | 2150.00" }, app.Rows("listLines"));
        // Schemes print their FOC, Applied and Select flags as check boxes, and none is set on the
        // stored scheme.
        Assert.Equal(new[] { "[0] SCH-MAY | Volume discount | 50 | [ ]FOC | [ ]Applied | [ ]Select" }, app.Rows("listSchemes"));
    }
}
