/*
 * Builds a new dispatch on the server one change at a time. The first call, GetInfoForNewDispatch,
 * supplies the manager and entity keys that every later call sends, so the pick list spinner is
 * filled only inside its success branch. Picking a pick list and typing a transporter each go
 * through SetValue, which takes the entity key and the lines from the reply. Save reads the latest
 * entity key at the moment it runs.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelvoBex.Adapters;
using MelvoBex.Models;
using MelvoBex.ViewModel;
using MelvoBex.Views;

namespace MelvoBex.Activities.Dispatch
{
    /// <summary>
    /// New dispatch from a confirmed pick list: its lines come in, a transporter is named, then Save.
    /// </summary>
    [Activity(Label = "New Dispatch")]
    public class AddNewDispatchItem : DocumentActivity
    {
        /// <summary>
        /// Both stay empty until the first reply arrives. Each successful SetValue reply replaces
        /// entityKey, so later calls send the newest key.
        /// </summary>
        string managerKey, entityKey;
        ListView listLines;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.add_new_dispatch);
            progressBar = FindViewById<LoadingView>(Resource.Id.progress_loading);
            var spinnerPicklist = FindViewById<Spinner>(Resource.Id.spinnerPicklist);
            var editTextTransporter = FindViewById<EditText>(Resource.Id.editTextTransporter);
            listLines = FindViewById<ListView>(Resource.Id.listLines);

            // The spinner shows each row's Picklist text, and the pick sends that same value; no
            // next is passed, so only the lines and key are refreshed.
            OnPick<DispatchTable>(spinnerPicklist, row => SetValue(user => new DispatchBAL().SetPicklistValues(user.AuthenticationToken, managerKey, row.Picklist, entityKey)));
            // The transporter, if one is typed, is sent before the document is saved.
            FindViewById<Button>(Resource.Id.btnSave).Click += (c, e) =>
            {
                // The text is trimmed, so a field of only spaces counts as empty and no
                // transporter is sent.
                var transporter = editTextTransporter.Text.Trim();
                // The inner lambda reads managerKey and entityKey when it runs, not when it is
                // built. After the transporter reply has changed entityKey, the save therefore
                // sends the new key.
                Action save = () => Call(user => new DispatchBAL().DataSaveInNewDespatch(user.AuthenticationToken, managerKey, entityKey),
                    reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () => ShowAndFinish(reply.ActionResult.ActionMessage)));
                if (transporter.Length > 0)
                {
                    // save is passed as next, so it runs only if the transporter change is
                    // accepted. A refusal shows the server's message, and nothing is saved.
                    SetValue(user => new DispatchBAL().SetValueforTranspoterName(user.AuthenticationToken, managerKey, transporter, entityKey), save);
                }
                else
                {
                    save();
                }
            };
            FindViewById<ImageView>(Resource.Id.imgBack).Click += (c, e) =>
            {
                Finish();
            };

            Call(user => new DispatchBAL().GetInfoForNewDispatch(user.AuthenticationToken, user.ProfileManagerKey, user.DefaultCompanyID), dispatch =>
                Outcome(dispatch.IsRequestSuccessful && dispatch.EntityDataMap?.Count > 0, dispatch.LastErrorMessage, () =>
                {
                    managerKey = dispatch.ManagerKey;
                    // Only the first entry's key is kept. An empty map counts as a failed request,
                    // so index 0 exists here.
                    entityKey = dispatch.EntityDataMap[0].EntityKey;
                    Call(u => new DispatchBAL().GetPicklistInNewDispatch(u.AuthenticationToken, managerKey, u.DefaultCompanyID), list => Fill(spinnerPicklist, "Select Pick List", list.Data?.Table, r => r.Picklist));
                }));
        }

        /// <summary>
        /// Sends one change; on success the lines are the entries after the document in the reply.
        /// </summary>
        void SetValue(Func<UserInfo, Task<SetPropertyDispatch>> call, Action next = null)
        {
            Call(call, reply => Outcome(reply.ActionResult?.ActionSuccessful == true, reply.ActionResult?.ActionMessage, () =>
            {
                if (reply.EntityDataMap?.Count > 0)
                {
                    entityKey = reply.EntityDataMap[0].EntityKey;
                    // The adapter gets the whole EntityDataMap from the reply, not a separate line
                    // list.
                    listLines.Adapter = new Newdispatch_Material_itemsList_Adapter(reply.EntityDataMap);
                }
                next?.Invoke();
            }));
        }
    }
}
