/*
 * Covers signing in, the forced password change for an expired account, and logout. ForcedChange
 * leaves a TestApp on the change-password screen. The tests then check that the change is stored,
 * that each validation message appears in order, that the back arrow gives no menu, and that
 * logout invalidates the session token.
 */
using Xunit;

namespace MelvoBex.Tests;

public class SignInTests
{
    [Fact]
    public void GoodNameAndPasswordOpenTheHomeScreen()
    {
        using var app = new TestApp();
        var screen = app.SignIn("ravi", "ravi@123");
        Assert.Contains("== HomeActivity ==", screen);
        Assert.Contains("navList", screen);
    }

    [Fact]
    public void SignInIsRefusedWithTheReasonShown()
    {
        using var app = new TestApp();
        Assert.Contains("dialog: Please enter username", app.Run("tap btnConnect"));
        Assert.Contains("dialog: Please enter password", app.Run("dialog OK", "type editTextEmail ravi", "tap btnConnect"));
        Assert.Contains("dialog: Invalid user name or password.", app.Run("dialog OK", "type editTextPassword wrong", "tap btnConnect"));
        // With the network off, sign-in stops at a toast and the login screen stays.
        var offline = app.Run("dialog OK", "type editTextPassword ravi@123", "network off", "tap btnConnect");
        Assert.Contains("toast: No Internet Connection", offline);
        Assert.Contains("== MainActivity ==", offline);
    }
}

public class ChangePasswordTests
{
    /// <summary>
    /// Signs in with a seeded expired password, dismisses the dialog and returns the app on the
    /// change screen. The caller disposes the app.
    /// </summary>
    static TestApp ForcedChange()
    {
        var app = new TestApp();
        Assert.Contains("dialog: Change password | Your password has expired.", app.SignIn("meena", "meena@123"));
        Assert.Contains("== ChangePasswordActivity ==", app.Run("dialog OK"));
        return app;
    }

    [Fact]
    public void ForcedChangeStoresTheNewPassword()
    {
        using var app = ForcedChange();
        var done = app.Run("type edit_text_old_password meena@123", "type edit_text_new_password fresh#1",
            "type edit_text_confirm_password fresh#1", "tap button_change_password");
        Assert.Contains("dialog: Alert | Password successful changed.", done);
        Assert.Contains("== MainActivity ==", app.Run("dialog OK"));
        // The old password now fails, and the new one opens the home screen.
        Assert.Contains("dialog: Invalid user name or password.", app.SignIn("meena", "meena@123"));
        Assert.Contains("== HomeActivity ==", app.Run("dialog OK", "type editTextPassword fresh#1", "tap btnConnect"));
    }

    [Fact]
    public void EachMissingOrWrongFieldIsReported()
    {
        using var app = ForcedChange();
        // Fields are checked in this order: old, new, confirm, then whether new and confirm match,
        // then the old password. Each step fills in one more field.
        Assert.Contains("dialog: Please enter old Password", app.Run("tap button_change_password"));
        Assert.Contains("dialog: Please enter New password", app.Run("dialog OK", "type edit_text_old_password x", "tap button_change_password"));
        Assert.Contains("dialog: Please enter Confirm password", app.Run("dialog OK", "type edit_text_new_password a1", "tap button_change_password"));
        Assert.Contains("dialog: The password and confirmation password do not match.", app.Run("dialog OK", "type edit_text_confirm_password b2", "tap button_change_password"));
        Assert.Contains("dialog: Old password is incorrect.", app.Run("dialog OK", "type edit_text_confirm_password a1", "tap button_change_password"));
    }

    [Fact]
    public void TheBackArrowDoesNotSkipTheChange()
    {
        using var app = ForcedChange();
        // Leaving by the back arrow reaches a home screen without a menu, and the sale order
        // shortcut shows an empty list.
        Assert.Contains("dialog: Menu could not be loaded", app.Run("tap thumb"));
        Assert.Empty(app.Rows("navList"));
        app.Run("dialog OK", "tap iv_saleOrder");
        Assert.Empty(app.Rows("list"));
    }

    [Fact]
    public async Task LogoutEndsTheSession()
    {
        using var app = ForcedChange();
        // The user is read before logout so that its token from the ended session can be tried
        // afterwards.
        var user = Utils.ANLoginManager.getInstance().GetLastLoggedUser();
        Assert.Contains("dialog: Alert | Are you sure? you want to Logged out account.", app.Run("tap add_dotIcon"));
        Assert.Contains("== MainActivity ==", app.Run("dialog OK"));
        // The profile request made with that token now fails.
        var profile = await new ViewModel.AccountBAL().GetProfileLinks(user.AuthenticationToken, user.ProfileManagerKey);
        Assert.False(profile.IsRequestSuccessful);
    }
}
