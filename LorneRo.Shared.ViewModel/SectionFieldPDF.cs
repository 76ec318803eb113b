/*
 * Presents a form's PDF rendering as a downloadable item, reusing the file attachment states so it
 * can be listed alongside file attachments. The state is read from whether the project state
 * container already holds the PDF for the form. SavePdf asks the container to generate the PDF on
 * a background thread and rereads the state afterwards, and each state change is also passed as a
 * small snapshot to OnStateChanged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public class SectionFieldPDF : ObservableBase, ISectionFieldDownloadable
    {
        public int Id => TemplatedItem.Id;
        private string _name;
        /// <summary>
        /// The display name is produced once from the organisation's PDF file name template, the
        /// current user and the form, then cached.
        /// </summary>
        public string Name => _name ?? (_name = ProjectStateContainer.CoreStateContainer.Organisation.ProcessPdfFileNameTemplate(_app.CurrentUser, ProjectStateContainer, TemplatedItem));

        public IFormBase TemplatedItem { get; set; }

        public Action<SectionFieldFileAndroid.FileAttachmentStateArgs> OnStateChanged { get; set; }

        protected IProjectStateContainer ProjectStateContainer { get; set; }

        private SectionFieldFileBase.FileState _currentFileState;
        public SectionFieldFileBase.FileState CurrentFileState
        {
            get { return _currentFileState; }
            set
            {
                if (value == _currentFileState) return;
                _currentFileState = value;
                // Goes through the override below, so each state change also sends a snapshot to
                // OnStateChanged.
                OnPropertyChanged();
            }
        }

        [DependsOn(nameof(CurrentFileState))]
        public bool NotDownloaded => CurrentFileState == SectionFieldFileBase.FileState.NotDownloaded;

        [DependsOn(nameof(CurrentFileState))]
        public bool Downloading => CurrentFileState == SectionFieldFileBase.FileState.Downloading || CurrentFileState == SectionFieldFileBase.FileState.WaitingToDownload || CurrentFileState == SectionFieldFileBase.FileState.Opening;

        [DependsOn(nameof(CurrentFileState))]
        public bool Downloaded => CurrentFileState == SectionFieldFileBase.FileState.OnDevice;

        protected IApp _app = Container.Get<IApp>();

        public SectionFieldPDF(IFormBase templatedItem, IProjectStateContainer projectStateContainer)
        {
            TemplatedItem = templatedItem;
            ProjectStateContainer = projectStateContainer;
            // Construction reads the container straight away to set the initial state, so the
            // container is needed from the start.
            CheckAttachmentStatus();
        }

        public Task DownloadFile()
        {
             return SavePdf();
        }

        public async Task SavePdf()
        {
            // Any state other than NotDownloaded only rereads storage and does not generate the
            // PDF again.
            if (CurrentFileState != SectionFieldFileBase.FileState.NotDownloaded)
            {
                CheckAttachmentStatus();
                return;
            }

            // Generation reports no progress, so the state goes straight to Downloading.
            CurrentFileState = SectionFieldFileBase.FileState.Downloading;
            try
            {
                // Task.Run moves GetPdf onto a thread pool thread so the caller's thread is not
                // blocked while it runs.
                await Task.Run(() => ProjectStateContainer.GetPdf(TemplatedItem));
            }

            finally
            {
                // Runs even if generation throws; the exception still reaches the caller after the
                // state has been reread.
                CheckAttachmentStatus();
            }
        }

        public override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only state changes produce a snapshot, since a PDF has no byte progress.
            if (propertyName == nameof(CurrentFileState))
            {
                OnStateChanged?.Invoke(CaptureState());
            }
        }

        protected SectionFieldFileAndroid.FileAttachmentStateArgs CaptureState()
        {
            // Only the state and a fixed "pdf" file type are filled in; the progress fields stay
            // at their defaults.
            return new SectionFieldFileAndroid.FileAttachmentStateArgs
            {
                CurrentFileState = CurrentFileState,
                FileType = "pdf"
            };
        }

        public virtual void CheckAttachmentStatus()
        {
            CurrentFileState = ProjectStateContainer.CheckBaseFormPdf(TemplatedItem)? SectionFieldFileBase.FileState.OnDevice:SectionFieldFileBase.FileState.NotDownloaded;
        }
    }
}
