/*
 * Exercises Purchase Return Approval: generating the pending return lines of a distributor,
 * approving part of one line, and checking the result on the Purchase Return screen. Both tests
 * start from a fresh seed.
 */
using Xunit;

namespace MelvoBex.Tests;

public class PurchaseReturnApprovalTests
{
    [Fact]
    public void GenerateListsThePendingReturnLinesOfTheDistributor()
    {
        using var app = new TestApp();
        app.OpenMenu("Purchase Return Approval");
        // Generating with no distributor chosen is refused.
        Assert.Contains("dialog: Select Distributor", app.Run("tap BtnGenrateData"));
        app.Run("dialog OK", "pick spinnerDistributor 1", "tap BtnGenrateData");
        Assert.Equal(new[]
        {
            "[0] PR000001 | 2026-12-07 | MAT-1001 | INV-5400",
            "[1] PR000001 | 2026-12-07 | MAT-1002 | INV-5400",
            "[2] PR000002 | 2026-12-08 | MAT-1001 | INV-5300",
        }, app.Rows("listView1"));
        // Distributor 2 has no pending lines in the seed, so the empty-state text shows.
        Assert.Contains("nodata_found TextView \"No data found\"", app.Run("pick spinnerDistributor 2", "tap BtnGenrateData"));
        // A distributor picked while the server can't be told is not generated for.
        Assert.Contains("dialog: Select Distributor", app.Run("network off", "pick spinnerDistributor 1", "network on", "tap BtnGenrateData"));
    }

    [Fact]
    public void AnApprovedLineIsNoLongerPendingAndTheReturnShowsTheQuantity()
    {
        using var app = new TestApp();
        app.OpenMenu("Purchase Return Approval");
        app.Run("pick spinnerDistributor 1", "tap BtnGenrateData", "row listView1 0");
        Assert.Contains("txtReturnedQty TextView \"Returned 2 at 3600 | Rejected 0\"", app.Screen);
        // The bound of 2 is the returned quantity shown above, so approving 3 is refused.
        Assert.Contains("dialog: Approved quantity must be between 0 and 2.", app.Run("type editTextApprovedQty 3", "tap btnSave"));
        app.Run("dialog OK", "type editTextApprovedQty 1", "type editTextRemarks Accepted one", "tap btnSave");
        Assert.Contains("dialog: Alert | Purchase return approval saved.", app.Screen);
        app.Run("dialog OK", "tap BtnGenrateData");
        // The approved MAT-1001 line of PR000001 drops out of the pending list, while the other
        // two lines remain.
        Assert.Equal(new[] { "[0] PR000001 | 2026-12-07 | MAT-1002 | INV-5400", "[1] PR000002 | 2026-12-08 | MAT-1001 | INV-5300" }, app.Rows("listView1"));
        app.OpenMenu("Purchase Return");
        // Row 1 is PR000001. Its approval summary shows the 1 approved for MAT-1001 and none yet
        // for MAT-1002.
        Assert.Contains("txtApproved TextView \"Pending Approval | MAT-1001 approved 1 | MAT-1002 approved 0\"", app.Run("row PurchaseReturnListview 1"));
    }
}
