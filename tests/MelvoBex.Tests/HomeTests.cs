/*
 * Tests for the home screen after signing in. They check the welcome text, that each icon replaces
 * home with its own screen, that back from the sales order list returns home, and that changing
 * the password makes sign-in work with the new one.
 */
using Xunit;

namespace MelvoBex.Tests;

public class HomeTests
{
    [Fact]
    public void TheHomeScreenWelcomesTheUserAndEachIconReplacesIt()
    {
        using var app = new TestApp();
        var home = app.SignIn("ravi", "ravi@123");
        Assert.Contains("LoginName TextView \"Welcome ravi\"", home);
        Assert.Contains("iv_change_password ImageView", home);
        // Each pair is an icon and a piece of text that only its target screen shows. Home is
        // reopened before every tap, so each icon is tried from home.
        foreach (var (icon, shows) in new[] { ("iv_saleOrder", "list ListView"), ("iv_procrument", "listView_salesOrder ListView"), ("iv_report", "listViewobject ListView"), ("iv_change_password", "edit_text_old_password") })
        {
            var screen = app.OpenMenu("Home");
            Assert.Contains("LoginName", screen);
            screen = app.Run("tap " + icon);
            Assert.Contains(shows, screen);
            // "LoginName" being gone shows that home was replaced, not merely covered.
            Assert.DoesNotContain("LoginName", screen);
        }
    }

    [Fact]
    public void BackFromTheSalesOrderListReturnsHome()
    {
        using var app = new TestApp();
        app.SignIn("ravi", "ravi@123");
        Assert.Contains("newSalesDockIcon", app.Run("tap iv_saleOrder"));
        var home = app.Run("back");
        Assert.Contains("== HomeActivity ==", home);
        Assert.Contains("LoginName TextView \"Welcome ravi\"", home);
        // newSalesDockIcon belongs to the sales order list, so its absence shows that the list was
        // left.
        Assert.DoesNotContain("newSalesDockIcon", home);
    }

    [Fact]
    public void TheChangePasswordIconChangesThePassword()
    {
        using var app = new TestApp();
        app.SignIn("ravi", "ravi@123");
        var done = app.Run("tap iv_change_password", "type edit_text_old_password ravi@123", "type edit_text_new_password next#2",
            "type edit_text_confirm_password next#2", "tap button_change_password");
        Assert.Contains("dialog: Alert | Password successful changed.", done);
        // Dismissing the success alert leads to MainActivity. Signing in there with the new
        // password reaches HomeActivity.
        Assert.Contains("== MainActivity ==", app.Run("dialog OK"));
        Assert.Contains("== HomeActivity ==", app.SignIn("ravi", "next#2"));
    }
}
