/*
 * Tests for the Dispatch screen, driven through TestApp's scripted steps ("tap", "type", "pick",
 * "row", "dialog OK"), which return the screen's text, and through Rows, which reads back a list
 * view's rows. The first test checks the stored dispatches and that a search narrows them. The
 * second creates a dispatch from a pick list, then reopens it. The third edits a stored dispatch's
 * proof of delivery and checks that the edit is kept. Each test builds and disposes its own
 * TestApp.
 */
using Xunit;

namespace MelvoBex.Tests;

public class DispatchTests
{
    [Fact]
    public void TheListShowsStoredDispatchesAndSearchNarrowsIt()
    {
        using var app = new TestApp();
        app.OpenMenu("Dispatch");
        // Rows read as "[index] " followed by fields joined with " | ", and the newer dispatch,
        // DS000002, comes first.
        Assert.Equal(new[]
        {
            "[0] DS000002 | Central Paint Depot | 2026-12-11 | PL000001 | Sunrise Hardware",
            "[1] DS000001 | Central Paint Depot | 2026-12-10 | PL000001 | Sunrise Hardware",
        }, app.Rows("DispatchDocumentlist"));
        // Searching for one document name leaves only its row.
        app.Run("type autoCompleteTextView1 DS000001");
        Assert.Single(app.Rows("DispatchDocumentlist"));
    }

    [Fact]
    public void ANewDispatchShowsEachLineOfThePickListAndIsSaved()
    {
        using var app = new TestApp();
        app.OpenMenu("Dispatch");
        // Saving before a pick list is chosen is refused with a dialog, and that dialog appears in
        // the output of the run.
        Assert.Contains("dialog: Please select pick list", app.Run("tap imagViewNewSalesIcon", "tap btnSave"));
        // The alert has to be dismissed first. Picking entry 1 of spinnerPicklist then fills
        // listLines with that pick list's two lines.
        app.Run("dialog OK", "pick spinnerPicklist 1");
        Assert.Equal(new[] { "[0] Weathercoat White 20L | WC-W | BKT", "[1] Silk Interior Ivory 10L | SI-I | BKT" }, app.Rows("listLines"));
        // After the two stored dispatches, the next number given is DS000003.
        Assert.Contains("dialog: Alert | Dispatch DS000003 saved.", app.Run("type editTextTransporter Swift Logistics", "tap btnSave"));
        app.Run("dialog OK");
        // Opening the menu again reloads the list, so the new dispatch is on top and its row
        // reopens with the transporter that was typed.
        app.OpenMenu("Dispatch");
        Assert.StartsWith("[0] DS000003 | Central Paint Depot |", app.Rows("DispatchDocumentlist")[0]);
        Assert.Contains("editTextTransporter EditText \"Swift Logistics\"", app.Run("row DispatchDocumentlist 0"));
    }

    [Fact]
    public void ProofOfDeliveryIsKept()
    {
        using var app = new TestApp();
        app.OpenMenu("Dispatch");
        // Row 0 is DS000002, and saving it again keeps its number.
        app.Run("row DispatchDocumentlist 0", "type editTextPODDateTime 2026-12-12 09:15", "type editTextTransporter Blue Dart", "tap btnSave");
        Assert.Contains("dialog: Alert | Dispatch DS000002 saved.", app.Screen);
        // The alert must be dismissed before the row can be opened again.
        var again = app.Run("dialog OK", "row DispatchDocumentlist 0");
        Assert.Contains("editTextPODDateTime EditText \"2026-12-12 09:15\"", again);
        Assert.Contains("editTextTransporter EditText \"Blue Dart\"", again);
        // This stored dispatch holds one line, unlike the two of the new dispatch above.
        Assert.Equal(new[] { "[0] Weathercoat White 20L | WC-W | BKT" }, app.Rows("listLines"));
    }
}
