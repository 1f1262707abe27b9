/*
 * Builds and immediately shows a plain Android alert on the given context, with the message and a
 * single OK button.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MelvoBex.Utils
{
    public class AlertDialogManager
    {
        public static void ShowAlertDialog(Context context, string message)
        {
            // A null context returns without showing anything, because the builder needs a
            // context.
            if (context == null)
                return;

            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(context);
            builder.SetMessage(message);
            // The empty handler means OK only closes the dialog, and no follow-up action runs.
            builder.SetPositiveButton("OK", (senderAlert, args) => {

            });
            Dialog dialog = builder.Create();
            dialog.Show();
        }

        public static void ShowAlertdialogwithTitle(Context context, string message)
        {

        }

        public static void ShowAlertdialogwithCustomTitle(Context context, string message, string title)
        {

        }
        public static void ShowAlertdialogwithTitleForFinish(Context context, string message)
        {

        }
    }
}
