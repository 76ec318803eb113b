using VelteVik.Data;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using VelteVik.Data.Api;
using File = VelteVik.Data.Storage.Model.File;
using Template = VelteVik.Data.Storage.Model.Template;


namespace LorneRo.Shared.ViewModel
{
    public interface IHasHeader
    {
        string Header { get; }
    }

    public interface IPrefixedHeaderItemViewModel
    {
        string HeaderTitle { get; }
        string HeaderPrefix { get; set; }
        string Header { get; }
    }

    /// <summary>
    /// Raised with the form the user picked.
    /// </summary>
    public interface IProjectItemSelectorViewModel
    {
        event EventHandler<IFormBase> ItemSelected;
    }

    /// <summary>
    /// VisibleItems is a non-generic list so views can bind to it whatever the item type.
    /// </summary>
    public interface IProjectItemsViewModelBase : INotifyPropertyChanged, IDisposableContainer
    {
        System.Collections.IList VisibleItems { get; }
    }

    public interface IProjectTemplatedItemViewModel : IDisposableContainer
    {
        /// <summary>
        /// Template to present all of the fields of
        /// </summary>
        Template Template { get; set; }

        /// <summary>
        /// Whether we're just viewing the item, does not commit any changes to storage
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Base of the form we're editing or viewing
        /// </summary>
        IFormBase Form { get; set; }

        /// <summary>
        /// The field tree built for Template and Form. It is rebuilt by BuildSectionFields.
        /// </summary>
        SectionsFieldsTree SectionFields { get; }
        IProjectStateContainer ProjectStateContainer { get; }

        /// <summary>
        /// Called before performing a save, so that the view can get any properties and make any
        /// changes that are required
        /// </summary>
        event EventHandler<UnsubmittedTransaction> PreSave;

        
        /// <summary>
        /// Called after performing a save, so that the view can get confirmation of what happened
        /// </summary>
        event EventHandler<Dictionary<string, Object>> PostSave;

        /// <summary>
        /// Is it okay to save this item?
        /// </summary>
        Task<bool> CanSave(bool forceValidation, Func<SectionsFieldsTree, IEnumerable<SectionsFieldsTree.ValidationChange>> withChanges = null);


        /// <summary>
        /// Perform the save, based on the properties of the fields
        /// </summary>
        Task<UnsubmittedTransaction> Save(Action preSave = null, bool forceValidation = false);

        /// <summary>
        /// If the user indicates they want to go back, this function is called and evaluates whether to do it.
        /// </summary>
        Task Back();

        /// <summary>
        /// If the user didn't indicate they want to go back but we're being pulled away, this is also called.
        /// </summary>
        Task<bool> ContinueAway();

        /// <summary>
        /// If any dynamic storage has been modified, or the template itself has been changed, we need to rebuild the structure
        /// </summary>
        void BuildSectionFields();

        /// <summary>
        /// Do a mass evaluation of all components that participate in formulas
        /// </summary>
        void EvaluateAllFormulas(SectionsFieldsTree sectionFields);

        /// <summary>
        /// Lookups on this dictionary use the INullValueDictionary contract.
        /// </summary>
        INullValueDictionary<string, string> ExtendedProperties { get; }

        FormOpenedFromSource FormOpenedFrom { get; set; }

        List<File> GetFileAttachments();

        List<IFormBase> GetLinkedForms();

        string PdfNameForItem(IFormBase form);

        /// <summary>
        /// Given an id, scan the items in state and on attachments for a matching id and return it
        /// </summary>
        Tuple<IStateContainerBase, File> FindFileWithId(int? id);

        /// <summary>
        /// Sends the item with all of its attachments and linked forms. SendFiltered takes id lists
        /// instead.
        /// </summary>
        Task Send();

        Task SendFiltered(List<int> withFiles, List<int> withForms);
    }

    public interface IAppMessageCommand
    {
        /// <summary>
        /// dialog: want to match it to the callback to determine what to do
        /// </summary>
        object Id { get; set; }

        /// <summary>
        /// Shell: an event to respond to the invocation of this command
        /// </summary>
        EventHandler Invoked { get; set; }

        string Label { get; set; }
    }

    public interface IApp : ISettingsProviderWithLocation, INotifyPropertyChanged
    {
        /// <summary>
        /// The UI thread's context. LoginViewModel posts its automatic login to it and observes
        /// status changes on it.
        /// </summary>
        SynchronizationContext SynchronizationContext { get; }

        /// <summary>The state container of the project the shell has selected.</summary>
        IProjectStateContainer ProjectStateContainerSafe { get; set; }

        /// <summary>
        /// Username of the currently logged in user, can't access while busy, unless used with Strong
        /// </summary>
        User CurrentUser { get; set; }

        string CurrentServer { get; set; }
        ObservableCollection<VelteVik.Common.Log.LogMessage> History { get; }

        ViewModelBase ActiveRootFrame { get; }
        ViewModelBase ActiveShellFrame { get; }

        /// <summary>
        /// The modals currently shown. The stack can hold more than one.
        /// </summary>
        List<ViewModelBase> ActiveModals { get; }

        List<IFormBase> OpenFormList { get; }
        DraveTorPlatform Platform { get; }

        // Thread Scheduling
        void RunOnUi(Action action);
        /// <summary>
        /// Lets callers check whether RunOnUi is needed.
        /// </summary>
        bool IsUiThread { get; }

        // Frames (rootFrame = outermost type frame containing frameFrame
        // navigation level managers

        // Root Frame Actions
        void NavigateRootFrame<T>() where T : ViewModelBase;

        // Frame Frame Actions
        void NavigateShellFrame<T>(T viewModel = null) where T : ViewModelBase;
        /// <summary>
        /// retainOwnerhip is spelled as declared, so named arguments must use that spelling.
        /// </summary>
        void NavigateShellFrameDrillDown<T>(T viewModel = null, bool retainOwnerhip = false) where T : ViewModelBase;
        void NavigateShellFrameBack();
        Task NavigateShellFrameBackAsync();
        void ReplaceShellFrame<T>(T viewModel = null) where T : ViewModelBase;

        // Modal Actions (backed by shell frame)
        // can have modal stack size>=1
        void ShowModal<T>(T viewModel = null, bool retainOwnership = false) where T : ViewModelBase;
        /// <summary>
        /// Used for the diagram image viewer and the PDF viewer.
        /// </summary>
        void ShowFullscreenModal<T>(T viewModel = null, bool retainOwnership = false) where T : ViewModelBase;
        void DismissModal();

        /// <summary>
        /// Takes a message plus extra key and value parameters for the logged notice.
        /// </summary>
        void LogToAirbrake(string message, Dictionary<string, string> noticeParams);

        /// <summary>
        /// Resolves to the command the user chose. Callers compare it with AppMessage.CancelCommand
        /// by reference, so the cancel command must be that same instance.
        /// </summary>
        Task<IAppMessageCommand> ShowMessage(AppMessage message);

        /// <summary>
        /// Resolves to the user's yes or no answer to the message.
        /// </summary>
        Task<bool> ShowPrompt(AppMessage message);

        Task ComposeEmail(string subject, string body, string recipient, Tuple<string, Byte[]> attachment);

        Task ComposeEmail(string subject, string body, string recipient, List<Tuple<string, Byte[]>> attachment);

        void LoadSiteAssistant(SiteAssistantViewModel viewModel);

        void HideSiteAssistant();

        void UnloadSiteAssistant();

        void SetSiteButtonAssistantVisibility();

        Task ViewFileWithDefaultApp(IProjectStateContainer stateContainer, File blobFile);

        /// <summary>
        /// If there are multiple paths, when using Uploadcare we could potentially return null for the byte[], but set it in the Action<byte[]> parameter.
        /// See UWP's implementation for more detail.
        /// </summary>
        Task<Tuple<File, byte[]>> GetUserSelectedFile();

        /// <summary>
        /// Key and value settings for the error logging used by LogToAirbrake.
        /// </summary>
        Dictionary<string, string> GetAirbrakeConfig();

        void DisableNavigation();

        void EnableNavigation();

        /// <summary>
        /// Takes a base form id, so callers can avoid opening the same form twice.
        /// </summary>
        bool IsFormAlreadyOpen(int baseFormId);

        List<SubscribedProject> GetSubscribedProjectsForServer(IServerApi server);

        void LaunchUrl(string url);

        void Sleep(int milliseconds);
        void ShowToast(string message, bool isLong);

        bool CanShowHelpAndSupport();
        void ShowHelpAndSupport();
        void ShowHelpCenter();

        /// <summary>
        /// Two overloads give one hash API for both raw bytes and strings.
        /// </summary>
        string GenerateMD5(byte[] data);
        string GenerateMD5(string data);

        void LaunchUpgrade();
    }

    public interface ISectionFieldDownloadable
    {
        /// <summary>
        /// Refreshes CurrentFileState, and through it NotDownloaded, Downloading and Downloaded.
        /// </summary>
        void CheckAttachmentStatus();
        int Id { get; }
        string Name { get; }
        SectionFieldFileBase.FileState CurrentFileState { get; set; }
        /// <summary>
        /// Called with the new state whenever CurrentFileState changes.
        /// </summary>
        Action<SectionFieldFileAndroid.FileAttachmentStateArgs> OnStateChanged { get; set; }
        Task DownloadFile();
        bool NotDownloaded { get; }
        bool Downloading { get; }
        bool Downloaded { get; }
    }

    /// <summary>
    /// FormulaSectionField keeps one instance in its static EvaluateContext for the length of an
    /// outer Reset and then disposes it. The cache lives exactly as long as the instance. The key
    /// "IsEvaluatedCache" holds a HashSet of string field ids.
    /// </summary>
    public interface IFormulaEvaluator : IDisposable
    {
        bool RecurseFormulas { get; set; }

        /// <summary>
        /// rowIndex comes from the field's FormulaRowIndex, so one compiled formula can give
        /// different results per row.
        /// </summary>
        FormulaResult Evaluate(string compiledFormula, int rowIndex);

        // get a cached object by key (or null if it doesn't exist)
        Object CacheGet(string key);

        // set a cached object by key
        void CacheSet(string key, object value);
    }

    /// <summary>
    /// The name is spelled as declared.
    /// </summary>
    public interface IApeProgessButton
    {
        /// <summary>
        /// The text that is displayed when IsLoading is true.
        /// </summary>
        string LoadingText { get; set; }

        /// <summary>
        /// Show a spinning loading wheel, typically for loaded async commands.
        /// </summary>
        bool IsLoading { get; set; }
    }

    /// <summary>
    /// Bridges speech recognition to a script engine through named events.
    /// </summary>
    public interface ISpeechRecognitionShim
    {
        /// <summary>
        /// Whether this implementation is listening for speeches (for records or phones - not in a generic manner)
        /// </summary>
        bool IsListening { get; set; }

        /// <summary>
        /// Event name for starting the speech shim
        /// </summary>
        string SpeechShimPropertyName { get; set; }

        /// <summary>
        /// Push an event onto the bus to be routed to the javascript engine
        /// </summary>
        void SendSpeechShimEvent(string eventName, Object data);
    }

    /// <summary>
    /// Implementations should catch their own errors, because a throw here can interrupt shutdown.
    /// </summary>
    public interface IInterceptBack
    {
        /// <summary>
        /// This function blocks/hijacks the back operation in a context where showing both a failed and succesful messagebox at the same time is wrong.
        /// No exceptions should be thrown from this function for proper uiinterface shutdown
        /// </summary>
        Task Back();
    }

    /// <summary>
    /// Results and errors are not returned from this call.
    /// </summary>
    public interface IJavascriptRunner
    {
        /// <summary>
        /// This API will not throw exceptions, and you should use the Future API to determine whether errors occurred.
        /// </summary>
        void EvaluateJavascript(string javascript);
    }

    /// <summary>
    /// Receives a typed notification and its data from the hosting web view.
    /// </summary>
    public interface IWebViewModel
    {
        void HandleHostNotification(string type, Dictionary<string, Object> data);
    }
}
