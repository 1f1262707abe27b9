/*
 * Shows a stored dispatch, fetched by the id passed in the intent, and lets its proof-of-delivery
 * date/time and transporter be changed and saved. The fetch sets managerKey and entityKey, which
 * every change and the save then send. Save chains three server calls through next callbacks: the
 * POD date/time, then the transporter, then the save itself. Each call starts only after the one
 * before it is accepted. SetValue here does not read keys or lines from its replies.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using System.Linq;
using System.Threading.Tasks;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.ViewModel;
using MelvoBex.Views;

namespace MelvoBex.Activities.Dispatch
{
    /// <summary>
    /// A stored dispatch: its header and lines, and the proof of delivery (date/time and
    /// transporter) saved with it.
    /// </summary>
    [Activity(Label = "Dispatch")]
    public class viewEdit_Dispatch : DocumentActivity
    {
        string managerKey, entityKey;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_edit_dispatch);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            var editTextPODDateTime = FindViewById<EditText>(Resource.Id.editTextPODDateTime);
            var editTextTransporter = FindViewById<EditText>(Resource.Id.editTextTransporter);

            // The date/time, then the transporter, then Save; the first refusal stops it.
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // Both fields are read once, at click time, and captured. Both are sent even when
                // empty, unlike the new-dispatch screen, which skips an empty transporter.
                var pod = editTextPODDateTime.Text.Trim();
                var transporter = editTextTransporter.Text.Trim();
                SetValue(user => new DispatchBAL().SetPODDateTime(user.AuthenticationToken, managerKey, pod, entityKey),
                    () => SetValue(user => new DispatchBAL().SetValueforTranspoterName(user.AuthenticationToken, managerKey, transporter, entityKey),
                        () => Call(user => new DispatchBAL().DataSaveInNewDespatch(user.AuthenticationToken, managerKey, entityKey),
                            reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)))));
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            Call(user => new DispatchBAL().GetInformationByID(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID, Intent.GetStringExtra("DispatchListID")), dispatch =>
                Outcome(dispatch.IsRequestSuccessful && dispatch.EntityDataMap?.Count > 0, dispatch.LastErrorMessage, () =>
                {
                    managerKey = dispatch.ManagerKey;
                    var map = dispatch.EntityDataMap[0];
                    entityKey = map.EntityKey;
                    // Returns the value of the first property with that name. It returns null when
                    // Properties is null or no property matches, so a missing value leaves its
                    // field empty.
                    string Property(string name) => map.Properties?.FirstOrDefault(p => p.PropertyName == name)?.PropertyValue;
                    var header = map.DispatchDocument?.FirstOrDefault();
                    if (header != null)
                    {
                        // Split('T')[0] keeps the text before the first 'T', which is the date
                        // part of a date-time string. A null DocDate adds nothing, because
                        // concatenating null gives an empty string.
                        FindViewById<TextView>(Resource.Id.txtDocName).Text = header.DocName + " | " + header.DocDate?.Split('T')[0] + " | " + header.PicklistCreateFrom;
                        FindViewById<TextView>(Resource.Id.txtDetails).Text = header.BranchName + " | " + header.ContactName + " | " + Property("DeliveryAddress");
                    }
                    editTextPODDateTime.Text = Property("PODDateTime");
                    editTextTransporter.Text = Property("TransporterName");
                    // The adapter gets the whole EntityDataMap, as the new-dispatch screen does
                    // with its replies.
                    FindViewById<ListView>(Resource.Id.listLines).Adapter = new Newdispatch_Material_itemsList_Adapter(dispatch.EntityDataMap);
                }));
        }

        /// <summary>
        /// next goes straight to Outcome as its done action, so a refused change shows the server's
        /// message and next never runs.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyDispatch>> call, Action next)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, next));
        }
    }
}
