using Android.App;
using Android.Widget;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelvoBex.Models;
using MelvoBex.Utils;
using MelvoBex.Views;

namespace MelvoBex.Activities
{
    /// <summary>
    /// What the document screens share: each server call runs as in PickListFilter (network check,
    /// signed-in user, loading view, failures as toasts), spinners with a prompt at position 0,
    /// and the server's message after an action.
    /// </summary>
    public abstract class DocumentActivity : Activity
    {
        protected LoadingView progressBar;
        /// <summary>
        /// The server rows behind each spinner; row i is at spinner position i + 1, after the prompt.
        /// </summary>
        protected Dictionary<Spinner, IList> lookups = new Dictionary<Spinner, IList>();

        /// <summary>
        /// Runs one server call and hands its reply to done on the UI thread.
        /// </summary>
        public async void Call<T>(Func<UserInfo, Task<T>> call, Action<T> done)
        {
            try
            {
                if (Utility.IsNetworkAvailable(this))
                {
                    var user = ANLoginManager.getInstance().GetLastLoggedUser();
                    if (user != null)
                    {
                        progressBar.Show();
                        var result = await call(user);
                        progressBar.Hide();
                        done(result);
                    }
                }
                else
                {
                    Utility.ShowToasts("No Internet Connection", this);
                }
            }
            catch (Exception ex)
            {
                progressBar.Hide();
                Utility.ShowToasts(ex.Message, this);
            }
        }

        /// <summary>
        /// Fills a spinner with the prompt at position 0 and a text for each row after it.
        /// </summary>
        protected void Fill<T>(Spinner spinner, string prompt, List<T> rows, Func<T, string> text)
        {
            if (rows == null) return;
            lookups[spinner] = rows;
            var items = new List<string> { prompt };
            items.AddRange(rows.Select(text));
            var dataAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, items);
            dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = dataAdapter;
        }

        /// <summary>
        /// Fills a spinner from a look-up, showing each row's Name unless told otherwise.
        /// </summary>
        protected void GetList(Spinner spinner, string prompt, Func<UserInfo, Task<StockPointListforNewSale>> call, Func<StockpointTable, string> text = null)
        {
            Call(call, list => Fill(spinner, prompt, list.Data?.Table, text ?? (r => r.Name)));
        }

        /// <summary>
        /// Android also reports position 0 when a spinner is filled; the prompt sends nothing.
        /// </summary>
        protected void OnPick<T>(Spinner spinner, Action<T> picked)
        {
            spinner.ItemSelected += (c, e) =>
            {
                if (spinner.SelectedItemPosition > 0)
                {
                    picked((T)lookups[spinner][spinner.SelectedItemPosition - 1]);
                }
            };
        }

        /// <summary>
        /// Shows the spinner's first row that matches, or the prompt when none does.
        /// </summary>
        protected void Select<T>(Spinner spinner, Func<T, bool> match)
        {
            var rows = lookups.TryGetValue(spinner, out var list) ? list.Cast<T>().ToList() : new List<T>();
            spinner.SetSelection(rows.FindIndex(r => match(r)) + 1);
        }

        /// <summary>
        /// A refused action shows the server's message; an accepted one runs done.
        /// </summary>
        protected void Outcome(bool successful, string message, Action done)
        {
            if (successful)
            {
                done();
            }
            else
            {
                AlertDialogManager.ShowAlertDialog(this, message ?? "something went wrong");
            }
        }

        /// <summary>
        /// Shows the server's message; OK returns to the list.
        /// </summary>
        protected void ShowAndFinish(string message)
        {
            var alert = new AlertDialog.Builder(this).Create();
            alert.SetTitle("Alert");
            alert.SetMessage(message);
            alert.SetButton("OK", (s, ev) => Finish());
            alert.Show();
        }
    }
}
