/*
 * The app's launch screen, which shows a login form, checks the entered username and password, and
 * sends them to an account service. On a successful login it copies the returned fields into a
 * UserInfo, stores them as the login session through ANLoginManager, and then opens HomeActivity.
 * If the result's request flag is false, it shows the returned error title and message and opens
 * ChangePasswordActivity instead. Clicking the connect button runs the login and then hides the
 * soft keyboard. A separate static class holds a toolbar title string.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Views.InputMethods;
using MelvoBex.Activities.Login;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.ViewModel;
using static Android.Support.V4.Widget.DrawerLayout;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using MelvoBex.Views;

namespace MelvoBex
{
    /// <summary>
    /// MainLauncher makes this the activity the launcher opens, and it starts with the splash
    /// theme.
    /// </summary>
    [Activity(Label = "SybeVo", MainLauncher = true, Icon = "@mipmap/icon", Theme = "@style/Theme.Splash")]
    public class MainActivity : Activity
    {
        EditText editTextUserName, editTextPassword;
        LoadingView progressbar;
        Button btnConnect;
        /// <summary>
        /// Stays null until a login succeeds, and each successful login assigns a new object.
        /// </summary>
        public UserInfo userInfoObject;
        LinearLayout linearLayoutMain;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set our view from the "login" layout resource
            SetContentView(Resource.Layout.login);
            // These lookups must come after SetContentView, because FindViewById searches the
            // inflated login layout.
            editTextUserName = FindViewById<EditText>(Resource.Id.editTextEmail);
            editTextUserName.SetBackgroundResource(Resource.Drawable.ItemTextview);
            editTextPassword = FindViewById<EditText>(Resource.Id.editTextPassword);
            editTextPassword.SetBackgroundResource(Resource.Drawable.ItemTextview);
            progressbar = FindViewById<LoadingView>(Resource.Id.imageView_Progressbar);
            linearLayoutMain = FindViewById<LinearLayout>(Resource.Id.linear_Background);

            btnConnect = FindViewById<Button>(Resource.Id.btnConnect);
         
            // LoginDetails is async void, so it returns at its first await, and the keyboard is
            // hidden while the request is still running.
            btnConnect.Click += (c, e) =>
            {
                LoginDetails();
                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(btnConnect.WindowToken, 0);
            };
        }
        /// <summary>
        /// Gets the login details.
        /// </summary>
        public async void LoginDetails()
        {
            // An async void method has no Task to carry an exception to a caller, so this catch is
            // where failures from validation or the awaited call end up.
            try
            {
                // The checks run in order: network, then username, then password. The first one
                // that fails shows its own message, and the request is never sent.
                if (Utility.IsNetworkAvailable(this)) {
                    if (!string.IsNullOrEmpty(editTextUserName.Text)) {
                        if (!string.IsNullOrEmpty(editTextPassword.Text)) {
                            progressbar.Show();
                            // The manager is initialized with this context before getInstance is
                            // used below to create the session.
                            ANLoginManager.initialize(this);
                            var loginObject = await new AccountBAL().GetSuccessfullLoginDetails(editTextUserName.Text, editTextPassword.Text);
                            // This line only runs if the await completes normally; when the await
                            // throws, the catch block hides the indicator instead.
                            progressbar.Hide();
                            // When IsLogInSuccessful is false, only LastErrorMessage is shown, and
                            // the user stays on this screen.
                            if (loginObject.IsLogInSuccessful)
                            {
                                userInfoObject = new UserInfo();
                                userInfoObject.AuthenticationToken = loginObject.AuthenticationToken;
                                userInfoObject.Name = loginObject.Name;
                                userInfoObject.ProfileManagerKey = loginObject.ProfileManagerKey;
                                userInfoObject.ID = loginObject.ID;
                                userInfoObject.IsLogInSuccessful = loginObject.IsLogInSuccessful;
                                userInfoObject.IsRequestSuccessful = loginObject.IsRequestSuccessful;
                                userInfoObject.DefaultCompanyID = loginObject.DefaultCompanyID;
                                userInfoObject.CookiesAuthenticationToken = loginObject.CookiesAuthenticationToken;
                                userInfoObject.SessionKey = loginObject.SessionKey;
                                userInfoObject.AWSELB = loginObject.AWSELB;
                                // The session is stored before the request flag is checked, so it
                                // exists even on the change-password path.
                                ANLoginManager.getInstance().CreateLoginSession(userInfoObject);
                                Intent intent;
                                if (loginObject.IsRequestSuccessful)
                                {
                                    intent = new Intent(this, typeof(HomeActivity));
                                    // Disabling the button stops a second click from starting
                                    // another login before Finish takes effect.
                                    btnConnect.Enabled = false;
                               
                                    StartActivity(intent);
                                    // Finish removes the login screen, so pressing back from
                                    // HomeActivity does not return here.
                                    Finish();
                                }
                                else {
                                   
                                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                                    Android.App.AlertDialog dialog = alert.Create();
                                    dialog.SetTitle(loginObject.LastErrorTitle);
                                    dialog.SetMessage(loginObject.LastErrorMessage);
                                    // The dialog only navigates when OK is pressed. FinishAffinity
                                    // then closes this activity along with the activities below it
                                    // in the task that share its affinity.
                                    dialog.SetButton("OK", (c, ev) =>
                                    {
                                        Intent changePasswordIntent = new Intent(this, typeof(ChangePasswordActivity));
                                        StartActivity(changePasswordIntent);
                                        FinishAffinity();
                                    });
                                    dialog.Show();
                                }
                               
                            }
                            else
                            {
                                AlertDialogManager.ShowAlertDialog(this, loginObject.LastErrorMessage);
                            }
                        }
                        else {
                            AlertDialogManager.ShowAlertDialog(this, "Please enter password");
                        }
                    }
                    else
                    {
                        AlertDialogManager.ShowAlertDialog(this, "Please enter username");
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                // The indicator is hidden here too, so it does not stay visible after the awaited
                // call throws.
                progressbar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }
    }
    /// <summary>
    /// This is process-wide static state that any code can read or set; the title is null until
    /// something assigns it.
    /// </summary>
    public static class MainAppclass
    {
        public static string ToolbarTitle { get; set; }
    }
}
