/*
 * Tests for the GRN screen through TestApp's scripted steps. They cover listing and searching the
 * stored receipts, creating a receipt against a purchase order with received and damaged
 * quantities set per line, and opening a stored receipt with its lines. The second test also
 * checks the line rule that received plus damaged may not exceed the line's pending quantity.
 */
using Xunit;

namespace MelvoBex.Tests;

public class GrnTests
{
    [Fact]
    public void TheListShowsStoredReceiptsAndSearchNarrowsIt()
    {
        using var app = new TestApp();
        app.OpenMenu("GRN");
        // The list shows the newest receipt first. The search below for "North" matches only the
        // GRN000002 row.
        Assert.Equal(new[]
        {
            "[0] GRN000002 | North Warehouse | 14400 | 2026-12-05 | INV-5300 | 2026-12-03",
            "[1] GRN000001 | Central Paint Depot | 30600 | 2026-12-04 | INV-5400 | 2026-12-04",
        }, app.Rows("GRNlist"));
        app.Run("type autoCompleteTextView1 North");
        Assert.Single(app.Rows("GRNlist"));
    }

    [Fact]
    public void ANewReceiptAgainstAnOrderIsSavedAndListed()
    {
        using var app = new TestApp();
        app.OpenMenu("GRN");
        // Saving with no purchase order chosen is refused with a dialog.
        Assert.Contains("dialog: Please select purchase order", app.Run("tap imagViewNewSalesIcon", "tap btnSave"));
        // After the dialog is dismissed, entry 1 of each spinner is picked, and the chosen order's
        // two lines fill listLines.
        app.Run("dialog OK", "pick spinnerStockpoint 1", "pick spinnerSupplierInvoice 1", "pick spinnerPurchaseOrder 1", "pick spinnerAccount 1");
        Assert.Equal(new[] { "[0] MAT-1001 | 3209 | 0.00 | 0.00 | 10 | 36000.00", "[1] MAT-1002 | 3209 | 0.00 | 0.00 | 5 | 9000.00" }, app.Rows("listLines"));
        app.Run("row listLines 0", "type editTextReceivedQty 8", "type editTextDamagedQty 2", "pick spinnerDamageReason 1", "tap btnSetLine");
        Assert.Contains("spinnerDamageReason Spinner *0:", app.Run("row listLines 1"));
        Assert.Contains("dialog: Received and damaged quantity exceed the pending quantity 5.",
            app.Run("row listLines 1", "type editTextReceivedQty 6", "tap btnSetLine"));
        // 4 received fits within 5, so the line is set and the total is then checked.
        app.Run("dialog OK", "type editTextReceivedQty 4", "tap btnSetLine");
        Assert.Contains("txtTotal TextView \"Total 36000.00\"", app.Screen);
        Assert.Contains("dialog: Alert | GRN GRN000003 saved.", app.Run("tap btnSave"));
        app.Run("dialog OK");
        app.OpenMenu("GRN");
        // The new receipt heads the list, and its row ends with the supplier invoice that was
        // picked.
        Assert.StartsWith("[0] GRN000003 | Central Paint Depot | 36000 |", app.Rows("GRNlist")[0]);
        Assert.EndsWith("| INV-5501 | 2026-12-10", app.Rows("GRNlist")[0]);
    }

    [Fact]
    public void AStoredReceiptOpensWithItsLines()
    {
        using var app = new TestApp();
        app.OpenMenu("GRN");
        // Row 1 is the older receipt, GRN000001; its details show its purchase order, invoice and
        // date.
        var grn = app.Run("row GRNlist 1");
        Assert.Contains("txtDetails TextView \"PO000001 | INV-5400 | 2026-12-04\"", grn);
        Assert.Equal(new[] { "[0] MAT-1001 | 3209 | 0.00 | 0.00 | 6 | 21600.00", "[1] MAT-1002 | 3209 | 0.00 | 0.00 | 5 | 9000.00" }, app.Rows("listLines"));
    }
}
