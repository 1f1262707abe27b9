/*
 * Tests the Purchase Return list and its search, creating a return from a purchase invoice with
 * per-line quantities and remarks, and opening a stored return. New returns are dated today, so
 * the expected row is built from DateTime.Today.
 */
using Xunit;

namespace MelvoBex.Tests;

public class PurchaseReturnTests
{
    [Fact]
    public void TheListShowsStoredReturnsAndSearchNarrowsIt()
    {
        using var app = new TestApp();
        app.OpenMenu("Purchase Return");
        Assert.Equal(new[] { "[0] PR000002 | 2026-12-08 | Melvo Paints Plant | Meera Joshi", "[1] PR000001 | 2026-12-07 | Melvo Paints Plant | Suresh Patil" }, app.Rows("PurchaseReturnListview"));
        app.Run("type AutoCompleteTextViewSearch PR000001");
        Assert.Equal(new[] { "[0] PR000001 | 2026-12-07 | Melvo Paints Plant | Suresh Patil" }, app.Rows("PurchaseReturnListview"));
    }

    [Fact]
    public void ANewReturnFromAnInvoiceIsSavedAndListed()
    {
        using var app = new TestApp();
        app.OpenMenu("Purchase Return");
        // Saving before a purchase invoice is chosen is refused.
        Assert.Contains("dialog: Please select purchase invoice", app.Run("tap imageViewNewSalesIcon", "tap btnSave"));
        app.Run("dialog OK", "pick spinnerPurchaseInvoice 1", "pick spinnerOperator 2");
        Assert.Equal(new[] { "[0] MAT-1001 | Weathercoat White 20L | BKT", "[1] MAT-1002 | Silk Interior Ivory 10L | BKT" }, app.Rows("listLines"));
        // A return quantity of 5 exceeds the line's bound of 4, so btnSetLine refuses it.
        Assert.Contains("dialog: Return quantity must be between 0 and 4.", app.Run("row listLines 0", "type editTextQty 5", "tap btnSetLine"));
        app.Run("dialog OK", "type editTextQty 3", "type editTextRemarks Scratched", "tap btnSetLine",
            "row listLines 1", "type editTextQty 2", "type editTextRemarks Wrong tint", "tap btnSetLine");
        Assert.Contains("dialog: Alert | Purchase Return PR000003 saved.", app.Run("tap btnSave"));
        app.Run("dialog OK");
        app.OpenMenu("Purchase Return");
        // The new PR000003 follows the two seeded returns and lists first. It carries the operator
        // picked at position 2.
        Assert.Equal("[0] PR000003 | " + DateTime.Today.ToString("yyyy-MM-dd") + " | Melvo Paints Plant | Meera Joshi", app.Rows("PurchaseReturnListview")[0]);
    }

    [Fact]
    public void AStoredReturnOpensWithItsLines()
    {
        using var app = new TestApp();
        app.OpenMenu("Purchase Return");
        // Row 1 is the older PR000001, whose header shows its GRN, invoice and operator.
        var stored = app.Run("row PurchaseReturnListview 1");
        Assert.Contains("txtDetails TextView \"GRN000001 | INV-5400 | Suresh Patil\"", stored);
        Assert.Equal(new[] { "[0] MAT-1001 | Weathercoat White 20L | BKT", "[1] MAT-1002 | Silk Interior Ivory 10L | BKT" }, app.Rows("listLines"));
    }
}
