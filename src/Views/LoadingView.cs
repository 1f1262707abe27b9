using Android.Content;
using Android.Views;

namespace MelvoBex.Views
{
    /// <summary>
    /// Progress overlay shown while a server call runs; hidden until Show is called.
    /// </summary>
    public class LoadingView : View
    {
        public LoadingView(Context context) : base(context)
        {
            Visibility = ViewStates.Gone;
        }

        public void Show()
        {
            Visibility = ViewStates.Visible;
        }

        public void Hide()
        {
            Visibility = ViewStates.Gone;
        }
    }
}
