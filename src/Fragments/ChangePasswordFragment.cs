/*
 * Lets the logged-in user change their password and puts a custom title bar on the host activity.
 * OnCreateView finds the three password fields, the loading view and the button, and swaps in the
 * title bar built by GetCustomActionBarView. A button click runs ChangePasswordCall, which checks
 * connectivity and each field in turn, then sends the stored user's token and name with the
 * trimmed passwords. On success, a dialog's OK button restarts MainActivity and closes the current
 * task's activities. The title bar's back icon opens HomeActivity, and its other icon asks for
 * confirmation before calling SuccessfullLogout.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
namespace MelvoBex.Fragments
{
    public class ChangePasswordFragment : Fragment
    {
        /// <summary>
        /// These are assigned only in OnCreateView, so ChangePasswordCall must not run before the
        /// view exists.
        /// </summary>
        EditText editTextOldPws, editTextNewpws, editTextConfirmPws;
        Views.LoadingView progressbar;
        Button btnChangePws;
        public Models.UserInfo userInfoObject;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is inflated with attachToRoot false because the fragment manager adds the
            // returned view to the container itself.
            var view = inflater.Inflate(Resource.Layout.fragment_change_password, container, false);
            progressbar = view.FindViewById<Views.LoadingView>(Resource.Id.pdb_LoadingProgress);
            editTextOldPws = view.FindViewById<EditText>(Resource.Id.edit_text_old_password);
            editTextNewpws = view.FindViewById<EditText>(Resource.Id.edit_text_new_password);
            editTextConfirmPws = view.FindViewById<EditText>(Resource.Id.edit_text_confirm_password);
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.CustomView = GetCustomActionBarView();
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.SetDisplayShowCustomEnabled(true);

            btnChangePws = view.FindViewById<Button>(Resource.Id.button_change_password);
            btnChangePws.Click += (c, e) =>
            {
                ChangePasswordCall();
            };
            return view;
        }

        /// <summary>
        /// This is async void, so callers cannot await it or see its exceptions, and the try block
        /// is the only place failures are handled. The checks run in a fixed order (network, old,
        /// new, confirm, match, stored user), and the first one that fails shows its own message
        /// and ends the click. For example, an empty old field with a filled new field reports only
        /// the old password.
        /// </summary>
        public async void ChangePasswordCall()
        {
            try
            {
                if (Utils.Utility.IsNetworkAvailable(Context))
                {
                    if (!string.IsNullOrEmpty(editTextOldPws.Text))
                    {
                        if (!string.IsNullOrEmpty(editTextNewpws.Text))
                        {
                            if (!string.IsNullOrEmpty(editTextConfirmPws.Text))
                            {
                                // Both values are trimmed before comparing, so "abc " and "abc"
                                // count as a match, and the trimmed new value is the one sent.
                                if (editTextNewpws.Text.Trim() == editTextConfirmPws.Text.Trim())
                                {
                                    // If no user is stored the call below is skipped and the
                                    // progress view is not shown.
                                    var userinfo = Utils.ANLoginManager.getInstance().GetLastLoggedUser();
                                    if (userinfo != null)
                                    {
                                        progressbar.Show();
                                        // The loading view is shown just before this await and
                                        // hidden right after it. If the call throws, the catch
                                        // block hides the view instead.
                                        Models.UserInfo mUserinfo = await new ViewModel.AccountBAL().ChangePasswordCall(userinfo.AuthenticationToken, userinfo.Name, editTextOldPws.Text.Trim(), editTextNewpws.Text.Trim());
                                        progressbar.Hide();
                                        // Both flags must be true. A request that succeeds while
                                        // the password change itself fails still shows the
                                        // server's LastErrorMessage.
                                        if (mUserinfo.IsRequestSuccessful && mUserinfo.IsChangePasswordSuccessful)
                                        {
                                            var builder = new Android.App.AlertDialog.Builder(Context);
                                            AlertDialog alert = builder.Create();
                                            alert.SetTitle("Alert");
                                            alert.SetMessage("Password successful changed.");
                                            alert.SetButton("OK", (c, ev) =>
                                            {
                                                Intent intent = new Intent(Context, typeof(MainActivity));
                                                StartActivity(intent);
                                                // After MainActivity starts, FinishAffinity closes
                                                // this activity and the ones below it with the same
                                                // affinity in the task, so Back cannot return to
                                                // this screen.
                                                this.Activity.FinishAffinity();
                                            });
                                            alert.Show();
                                        }
                                        else
                                        {
                                            Utils.AlertDialogManager.ShowAlertDialog(Context, mUserinfo.LastErrorMessage);
                                        }
                                    }
                                }
                                else
                                {
                                    Utils.AlertDialogManager.ShowAlertDialog(Context, "The password and confirmation password do not match.");
                                }
                            }
                            else
                            {
                                Utils.AlertDialogManager.ShowAlertDialog(Context, "Please enter Confirm password");
                            }
                        }
                        else
                        {
                            Utils.AlertDialogManager.ShowAlertDialog(Context, "Please enter New password");
                        }
                    }
                    else
                    {
                        Utils.AlertDialogManager.ShowAlertDialog(Context, "Please enter old Password");
                    } 
                }
                else
                {
                    Utils.Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception ex)
            {
                // Hide runs whatever the point of failure, including failures before the view was
                // ever shown.
                progressbar.Hide();
                Utils.Utility.ShowToasts("something went wrong", Context);
            }
        }

        #region BACKBUTTON

        /// <summary>
        /// The title view is inflated with a null root because the action bar takes it as its
        /// custom view. The click handlers are attached here each time OnCreateView runs.
        /// </summary>
        public View GetCustomActionBarView()
        {
            LayoutInflater inflater = LayoutInflater.From(this.Activity);
            View cView = inflater.Inflate(Resource.Layout.actionbar_title, null);
            TextView title = cView.FindViewById<TextView>(Resource.Id.textViewTitle);
            ImageView backbutton = cView.FindViewById<ImageView>(Resource.Id.thumb);
            ImageView add_dot_button = cView.FindViewById<ImageView>(Resource.Id.add_dotIcon);
            title.Text = "Change Password";
            backbutton.Visibility = ViewStates.Visible;
            backbutton.Click += (c, e) =>
            {
                // HomeActivity is started without finishing this activity, so it stays in the back
                // stack.
                var HomeIntent = new Intent(this.Activity, typeof(MelvoBex.Activities.Login.HomeActivity));
                StartActivity(HomeIntent);
            };
            add_dot_button.Click += (c, e) =>
            {
                var builder = new Android.App.AlertDialog.Builder(Context);
                AlertDialog alert = builder.Create();
                alert.SetTitle("Alert");
                alert.SetMessage("Are you sure? you want to Logged out account.");
                alert.SetButton("OK", (s, ev) =>
                {
                    SuccessfullLogout();
                });
                // The Cancel handler is empty, so pressing it only dismisses the dialog.
                alert.SetButton2("Cancel", (s, ev) =>
                {
                });
                alert.Show();
            };
            return cView;
        }

        /// <summary>
        /// The logout call sends the stored user's token and ProfileManagerKey. The app is
        /// restarted only when IsRequestSuccessful is true; if it is false, or no user is stored,
        /// nothing happens and no message is shown.
        /// </summary>
        public async void SuccessfullLogout()
        {
            try
            {
                if (Utils.Utility.IsNetworkAvailable(Context))
                {
                    var userinfo = Utils.ANLoginManager.getInstance().GetLastLoggedUser();
                    if (userinfo != null)
                    {
                        Models.UserInfo mUserinfo = await new MelvoBex.ViewModel.AccountBAL().GetSuccessfullLogout(userinfo.AuthenticationToken, userinfo.ProfileManagerKey);
                        if (mUserinfo.IsRequestSuccessful)
                        {
                            Intent intent = new Intent(Context, typeof(MainActivity));
                            StartActivity(intent);
                            this.Activity.FinishAffinity();
                        }
                    }
                }
                else
                {
                    Utils.Utility.ShowToasts("No Internet Connection", Context);
                }
            }
            catch (Exception ex)
            {
                // Unlike ChangePasswordCall, this shows the exception's own message in the toast.
                Utils.Utility.ShowToasts(ex.Message, Context);
            }
        }
        #endregion


    }
}
