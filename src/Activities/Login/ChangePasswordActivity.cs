using Android.App;
using Android.OS;
using Android.Support.V7.App;
using MelvoBex.Fragments;

namespace MelvoBex.Activities.Login
{
    /// <summary>
    /// Opened when the server asks for a new password at sign-in; hosts ChangePasswordFragment.
    /// </summary>
    [Activity(Label = "Change Password")]
    public class ChangePasswordActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_change_password);
            FragmentManager.BeginTransaction().Replace(Resource.Id.fragement_holder, new ChangePasswordFragment()).Commit();
        }
    }
}
