/*
 * Drives the Picklist Confirmation screen through TestApp commands against a freshly seeded
 * server: generating the unconfirmed lines for a stock point, confirming one line, submitting, and
 * leaving a line unconfirmed. Each test disposes its TestApp, so every test starts from the same
 * seed.
 */
using Xunit;

namespace MelvoBex.Tests;

public class PickListConfirmationTests
{
    /// <summary>
    /// Builds a TestApp already on the generated list for stock point 1. Any extra commands, such
    /// as a pick-list choice, run between the stock-point pick and the generate tap. The caller
    /// owns the returned app and must dispose it.
    /// </summary>
    static TestApp Generated(params string[] filter)
    {
        var app = new TestApp();
        app.OpenMenu("Picklist Confirmation");
        app.Run(new[] { "tap btnSearchText", "pick spinnerStockpoint 1" }.Concat(filter).Append("tap buttonGenrateData").ToArray());
        return app;
    }

    [Fact]
    public void GenerateListsTheMatchingUnconfirmedLines()
    {
        using var app = new TestApp();
        app.OpenMenu("Picklist Confirmation");
        Assert.Contains("dialog: Select Stock Point", app.Run("tap btnSearchText", "tap buttonGenrateData"));
        app.Run("dialog OK", "pick spinnerStockpoint 1", "pick spinnerPicklist 2", "tap buttonGenrateData");
        Assert.Equal(new[] { "[0] PL000002 | 2026-12-10 | SO000001 | Sunrise Hardware | No | No" }, app.Rows("myListView"));
        Assert.Contains("buttonSubmit Button \"Next\"", app.Screen);
        // Stock point 2 has no unconfirmed lines in the seed, so the empty-state text shows
        // instead of rows.
        Assert.Contains("textViewalertMessage TextView \"No data found\"", app.Run("tap btnSearchText", "pick spinnerStockpoint 2", "tap buttonGenrateData"));
    }

    [Fact]
    public async Task AConfirmedLineIsSavedToItsPickList()
    {
        using var app = Generated("pick spinnerPicklist 2");
        app.Run("row myListView 0", "type editTextConfirmedQty 1", "pick spinnerCancellationType 2", "type editTextRemarks short stock", "tap btnConfirm");
        Assert.Equal(new[] { "[0] PL000002 | 2026-12-10 | SO000001 | Sunrise Hardware | Yes | No" }, app.Rows("myListView"));
        Assert.Contains("dialog: PickList Confirmation successfully submit.", app.Run("tap buttonSubmit"));
        // Once submitted, the confirmed line is no longer unconfirmed, so regenerating for the
        // same stock point yields no rows.
        app.Run("dialog OK", "tap btnSearchText", "pick spinnerStockpoint 1", "tap buttonGenrateData");
        Assert.Empty(app.Rows("myListView"));
        var user = Utils.ANLoginManager.getInstance().GetLastLoggedUser();
        // Reads pick list 2 back through the app's own data layer with the signed-in user's token,
        // to show that the cancelled quantity and remarks reached the server.
        var pickList = await new ViewModel.PickListBAL().GetInformationByListItemID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, 2);
        var line = pickList.EntityDataMap[0].SaleAllocationReqLine.Single();
        Assert.Equal(("1", "short stock"), (line.QtyCancelled, line.CancellationRemarks));
    }

    [Fact]
    public void BackFromTheDetailsLeavesTheLineUnconfirmedAndNextOpensDispatch()
    {
        using var app = Generated();
        app.Run("row myListView 0", "back");
        Assert.Contains("buttonSubmit Button \"Next\"", app.Screen);
        Assert.Contains("dialog: do you want to move on Dispatch section", app.Run("tap buttonSubmit"));
        Assert.Contains("== AddNewDispatchItem ==", app.Run("dialog Yes"));
    }
}
