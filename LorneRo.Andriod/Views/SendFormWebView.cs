/*
 * Hosts the page at /base_forms/send/{id}, where the user picks form and file attachments to send.
 * The menu's Send button clicks an element inside the page through JavaScript. The page's
 * notifications then reach HandleHostNotification: "SaveAttachment" lazily creates and caches a
 * downloadable field per "type:id" key, and each field reports its state back through
 * window.fileLinks. "Send" does nothing while any cached field is downloading; otherwise it sends
 * the selected ids, split by prefix, and then dismisses the modal. MenuExtensions adds SetOnClick,
 * which wraps an Action as a menu click listener.
 */
using Android.Views;
using LorneRo.Andriod.Controls;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using AndroidX.AppCompat.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LorneRo.Andriod.Views
{
    public static partial class MenuExtensions
    {
        /// <summary>
        /// Wraps the action in an OnClickListenerDelegate so a menu item can take a lambda.
        /// </summary>
        public static void SetOnClick(this IMenuItem menuItem, Action clicked)
        {
            menuItem.SetOnMenuItemClickListener(new OnClickListenerDelegate<IMenuItem>(clicked));
        }
    }

    public class SendFormWebView : WebViewBase<SendFormViewModel>, IWebView
    {
        IMenuItem _sendButton;
        /// <summary>
        /// Caches one downloadable field per key "fieldType:id", for example "form:12". Entries are
        /// only ever added.
        /// </summary>
        Dictionary<string, ISectionFieldDownloadable> _attachmentSectionFields = new Dictionary<string, ISectionFieldDownloadable>();
        /// <summary>
        /// Set after the first "file" lookup, so the form is materialized at most once for this
        /// view.
        /// </summary>
        bool _isMaterialized { get; set; }

        /// <summary>
        /// Only fields already created through SaveAttachment are checked, so a file the user never
        /// opened cannot block sending.
        /// </summary>
        bool HasDownloadInProgress => _attachmentSectionFields.Any(f => f.Value.CurrentFileState == SectionFieldFileBase.FileState.Downloading);


        public override int ResourceId
        {
            get
            {
                return 0;
            }
        }

        public SendFormWebView(ViewModelBase viewModel) : base(viewModel)
        {
        }

        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            base.OnNavigatedTo(activity);
        }

        protected override void GenerateBasePageBody(System.IO.TextWriter container)
        {
            container.AppendLine("<div id='react-send-email'>...</div>");
        }


        protected override List<WebApiBase> InitializeWebApis()
        {
            return new List<WebApiBase> { new FormAttachmentsWebApi(ViewModel.ProjectStateContainer) };
        }

        protected override string GetBaseUrl()
        {
            return string.Format("/base_forms/send/{0}", ViewModel.TemplatedItem.Id);
        }

        protected override void CreateOptionsMenu(IMenu menu)
        {
            base.CreateOptionsMenu(menu);

            // Added after the base menu items, and kept so HandleSend can disable and re-enable
            // it.
            _sendButton = menu.Add(" Send", ApeAndriodApp.PrimaryButtonColor);
            _sendButton.SetShowAsAction(ShowAsAction.Always | ShowAsAction.WithText);
            // Clicks the page element with id 'android-send-email-{id}'. If TemplatedItem is null,
            // the id becomes 'android-send-email-'.
            _sendButton.SetOnClick(() => AssignedWebView.EvaluateJavascript($"document.getElementById('android-send-email-{ViewModel?.TemplatedItem?.Id}').click();", null));
        }

        async Task HandleSaveAttachment(string fieldType, int id)
        {
            var app = Container.Get<IApp>();
            // When offline, the user sees a message and no field is created or cached.
            if (!app.IsInternetAvailable)
            {
                await app.ShowMessage(new AppMessage { Title = "Offline", Text = $"Unable to download attachment pdf while offline" });
                return;
            }

            try
            {
                // An unknown fieldType makes GetSectionField throw ArgumentException, which the
                // catch below shows as an error message.
                var sectionField = GetSectionField(fieldType, id);
                if (sectionField != null)
                {
                    await sectionField.DownloadFile();
                }
            }
            catch (Exception ex)
            {
                await app.ShowMessage(new AppMessage { Title = "Error", Text = $"Unable to download attachment ({ex.GetType()}: {ex.Message})" });
            }
        }

        ISectionFieldDownloadable GetSectionField(string fieldType, int id)
        {
            // For example, fieldType "file" with id 7 gives the key "file:7". The same key also
            // names the page's callback in window.fileLinks.
            var key = $"{fieldType}:{id}";
            if (!_attachmentSectionFields.ContainsKey(key))
            {
                ISectionFieldDownloadable sectionField;
                if (fieldType == "form")
                {
                    sectionField = new SectionFieldPDF(ViewModel.ProjectStateContainer.GetFormBaseById(id), ViewModel.ProjectStateContainer);
                }
                else if (fieldType == "file")
                {
                    // The form is materialized before the first file lookup so that FindFileWithId
                    // can search its files.
                    if (!_isMaterialized)
                    {
                        ((ViewModel.ItemViewModel?.Form) as VelteVik.Data.Storage.Model.ILazyEntityRoot)?.Materialize(null);
                        _isMaterialized = true;
                    }
                    sectionField = new SectionFieldFileAndroid(ViewModel.ItemViewModel?.FindFileWithId(id)?.Item2, ViewModel.ProjectStateContainer);
                }
                else
                {
                    throw new ArgumentException($"Unknown downloadable field type '{fieldType}'");
                }

                // Each state change is serialized to JSON and passed to the page callback
                // registered under the same key.
                sectionField.OnStateChanged = (SectionFieldFileAndroid.FileAttachmentStateArgs args) => 
                {
                    var stateJson = Newtonsoft.Json.JsonConvert.SerializeObject(args);
                    AssignedWebView.EvaluateJavascript($"window.fileLinks['{key}']({stateJson})", null);
                };

                // The callback is wired before this check, so any state change the check raises
                // already reaches the page.
                sectionField.CheckAttachmentStatus();
                _attachmentSectionFields[key] = sectionField;
            }

            return _attachmentSectionFields[key];
        }

        async Task HandleSend(List<string> selectedKeys)
        {
            // Returns without a message, leaving the button enabled and the modal open.
            if (HasDownloadInProgress)
            {
                return;
            }

            try
            {
                // The finally block re-enables the button and dismisses the modal even if sending
                // throws. The exception then faults the task and is logged by the continuation in
                // HandleHostNotification.
                _sendButton.SetEnabled(false);
                await ViewModel.ItemViewModel.SendFiltered(ExtractKeys(selectedKeys, "file"), ExtractKeys(selectedKeys, "form"));
            }
            finally
            {
                _sendButton.SetEnabled(true);
                Container.Get<IApp>().DismissModal();
            }
        }

        // The page's notifications, named as the handler they reach.
        public override void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            base.HandleHostNotification(type, data);

            // Stays null for types other than the two handled here, so no continuation is
            // attached.
            Task handled = null;
            switch (type)
            {
                case "SaveAttachment":
                    handled = HandleSaveAttachment(data["fieldType"]?.ToString(), Convert.ToInt32(data["id"]));
                    break;
                case "Send":
                    var selectedKeys = data["selectedKeys"] as Newtonsoft.Json.Linq.JArray;
                    // A missing or non-array selectedKeys becomes an empty list, which sends
                    // nothing selected.
                    handled = HandleSend(selectedKeys?.Select(k => k.ToString()).ToList() ?? new List<string>());
                    break;
            }

            // The task is not awaited. Faults are logged through this continuation instead of
            // propagating to the caller.
            handled?.ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Log.Exception(task.Exception);
                }
            });
        }

        List<int> ExtractKeys(List<string> keys, string prefix)
        {
            // Keeps keys that start with the prefix and converts the text after the last ':' to an
            // int. For example, ["file:3","form:9","file:5"] with "file" gives [3,5], and with
            // "form" gives [9].
            return keys.Where(k => k.StartsWith(prefix)).Select(k => k.Split(':').LastOrDefault()).Select(k => Convert.ToInt32(k)).ToList();
        }
    }
}
