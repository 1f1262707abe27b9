using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using MelvoBex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace MelvoBex.Utils
{
    /// <summary>
    /// Session state lives in shared preferences, not in this object, so any instance reads the
    /// same values.
    /// </summary>
    public class ANLoginManager
    {
        #region "Member"
        /** The instance. */
        public static volatile ANLoginManager instance = null;

        /// <summary>
        /// ctx is process-wide static state. initialize must run before any member that reads it,
        /// meaning every method here except LogoutUser.
        /// </summary>
        public static Context ctx;
        /**
         * Instantiates a new aN login manager.
         *
         * @param context the context
         */
        public static void initialize(Context applicationContext)
        {
            ctx = applicationContext;
        }

        /**
         * Gets the single instance of ANLoginManager.
         *
         * @return single instance of ANLoginManager
         */
        public static ANLoginManager getInstance()
        {
            if (instance == null)
            {
                instance = new ANLoginManager();
            }
            return instance;

        }
        /**
         * Logout user.
         *
         * @param ctx the ctx
         */
        public void LogoutUser(Context ctx)
        {

            // This uses the ctx parameter, not the static one. It removes only the login flag, so
            // the token, manager key and last-user JSON stay stored.
            PrefUtil.Remove(ctx, AppConstant.IsLogin);


        }

        /**
         * Checks if is logged in.
         *
         * @return true, if is logged in
         */
        public Boolean isLoggedIn()
        {
            // A missing key reads as false, so a device that never logged in, or has logged out,
            // counts as logged out.
            return PrefUtil.GetBoolean(ctx, AppConstant.IsLogin, false);
        }
        public void UpdateNewKeys(string Tokenkey,string ManagerKey)
        {
            PrefUtil.PutString(ctx, AppConstant.AuthenticationToken, Tokenkey);
            PrefUtil.PutString(ctx, AppConstant.ManagerKey, ManagerKey);
        }
        public void SetLastLoggedInUser(UserInfo userinfo)
        {
            // Stored as JSON text under Last_UserName. GetLastLoggedUser must read it back with
            // the same key and type.
            var Data = Newtonsoft.Json.JsonConvert.SerializeObject(userinfo, Newtonsoft.Json.Formatting.Indented);
            PrefUtil.PutString(ctx, AppConstant.Last_UserName, Data);
        }

        public UserInfo GetLastLoggedUser()
        {
            var data = PrefUtil.GetString(ctx, AppConstant.Last_UserName, "");
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UserInfo>(data);
        }
        /**
         * Creates the login session.
         *
         * @param userinfo the user info
         */
        public void CreateLoginSession(UserInfo userinfo)
        {
            // Both writes use Apply. The flag is set before the user JSON, and each is visible in
            // memory at once.
            PrefUtil.PutBoolean(ctx, AppConstant.IsLogin, true);
            SetLastLoggedInUser(userinfo);
        }
        #endregion
    }
}
