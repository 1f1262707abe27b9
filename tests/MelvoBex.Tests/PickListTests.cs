/*
 * Covers the PickList screens: the stored list and its search, creating a pick list from a sales
 * order, changing a stored line's picked quantity, and opening the details screen with no line.
 * Each saved list is reopened from the menu to confirm that the server kept it.
 */
using Xunit;

namespace MelvoBex.Tests;

public class PickListTests
{
    [Fact]
    public void TheListShowsStoredPickListsAndSearchNarrowsIt()
    {
        using var app = new TestApp();
        app.OpenMenu("PickList");
        Assert.Equal(new[]
        {
            "[0] PL000002 | Central Paint Depot | 2026-12-10 | 2026-12-18 | Sunrise Hardware | Open",
            "[1] PL000001 | Central Paint Depot | 2026-12-09 | 2026-12-17 | Sunrise Hardware | Open",
        }, app.Rows("myListView"));
        app.Run("type textEntrySearch PL000001");
        Assert.Single(app.Rows("myListView"));
    }

    [Fact]
    public void ANewPickListFromASalesOrderIsSavedWithItsPickedQuantities()
    {
        using var app = new TestApp();
        app.OpenMenu("PickList");
        // Saving before a sales order is chosen is refused, and the dialog must be dismissed with
        // OK before further commands.
        Assert.Contains("dialog: Please select sales order", app.Run("tap imageViewAddnewSales", "tap btnSave"));
        app.Run("dialog OK", "pick spinnerSalesOrder 1", "pick spinnerPickedBy 2");
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | BKT | 2", "[1] MAT-1002 | SI-I | BKT | 2" }, app.Rows("listLines"));
        // The upper bound is the line's quantity of 2 shown in the rows above, so a picked
        // quantity of 3 is rejected.
        Assert.Contains("dialog: Picked quantity must be between 0 and 2.", app.Run("row listLines 0", "type editTextPickedQty 3", "tap btnSave"));
        app.Run("dialog OK", "type editTextPickedQty 1", "tap btnSave", "row listLines 1", "type editTextPickedQty 2", "tap btnSave");
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | BKT | 1", "[1] MAT-1002 | SI-I | BKT | 2" }, app.Rows("listLines"));
        Assert.Contains("dialog: Alert | Pick List PL000003 saved.", app.Run("tap btnSave"));
        app.Run("dialog OK");
        app.OpenMenu("PickList");
        // The new number PL000003 follows the two seeded lists and appears first in the list.
        Assert.StartsWith("[0] PL000003 | Central Paint Depot |", app.Rows("myListView")[0]);
        app.Run("row myListView 0");
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | BKT | 1", "[1] MAT-1002 | SI-I | BKT | 2" }, app.Rows("listLines"));
    }

    [Fact]
    public void AChangedPickedQuantityIsKept()
    {
        using var app = new TestApp();
        app.OpenMenu("PickList");
        app.Run("row myListView 0");
        Assert.Contains("txtDetails TextView \"Central Paint Depot | Meera Joshi\"", app.Screen);
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | BKT | 2" }, app.Rows("listLines"));
        app.Run("row listLines 0", "type editTextQty 1", "tap btnSetQty", "tap btnSave");
        Assert.Contains("dialog: Alert | Pick List PL000002 saved.", app.Screen);
        app.Run("dialog OK", "row myListView 0");
        Assert.Equal(new[] { "[0] MAT-1001 | WC-W | BKT | 1" }, app.Rows("listLines"));
    }

    [Fact]
    public void TheDetailsScreenWithoutALineGoesBack()
    {
        using var app = new TestApp();
        app.OpenMenu("PickList");
        // Starts the details activity directly on the emulator's loop, with an intent that carries
        // no extras. The screen should return to home with a toast instead of showing an empty
        // form.
        var intent = new Android.Content.Intent(null, typeof(Activities.PickList.PickListItemDetails));
        Android.Emulator.Device.Loop.Invoke(() => Android.Emulator.Device.Current.StartActivity(intent));
        var screen = app.Run("screen");
        Assert.Contains("== HomeActivity ==", screen);
        Assert.Contains("toast: No item", screen);
    }
}
