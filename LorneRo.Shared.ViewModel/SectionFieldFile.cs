/*
 * Tracks a downloadable file attachment through its states (not downloaded, waiting, downloading,
 * on device, opening) and exposes them as bindable flags and a progress caption. The base class
 * takes its first state from the project state container's record of whether the file is stored
 * locally. It downloads bytes through the v3 server API while reporting progress, saves them
 * through the container, and rereads the state afterwards; viewing downloads first if needed and
 * then opens the file in the default app. The Android subclass turns state and progress changes
 * into a serialisable snapshot passed to OnStateChanged, and SectionFieldFile adds commands,
 * deletion and a readable size.
 */
using System;
using System.Threading.Tasks;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using System.Collections.Generic;
using System.Windows.Input;

namespace LorneRo.Shared.ViewModel {
    public class SectionFieldFileBase : ObservableBase, ISectionFieldDownloadable {
        public enum FileState {
            NotDownloaded,
            WaitingToDownload,
            Downloading,
            OnDevice,
            Opening
        }
        public IProjectStateContainer ProjectStateContainer {
            get; protected set;
        }
        /// <summary>
        /// Null when the container has no ServerApi or it is not a ServerApiV3; DownloadFile then
        /// fails inside its try block and reports the error to the user.
        /// </summary>
        protected ServerApiV3 _api => (ProjectStateContainer?.ServerApi as ServerApiV3);
        public File BlobFile {
            get; protected set;
        }
        public int Id => BlobFile.Id;
        public string Name => BlobFile?.Name ?? "File.unknown";
        /// <summary>
        /// A public field, so assigning it raises no change notification by itself; DownloadFile
        /// and the CurrentFileState setter raise the notification for it explicitly.
        /// </summary>
        public int DownloadProgressBytes;
        private FileState _currentFileState;
        public FileState CurrentFileState {
            get {
                return _currentFileState;
            }
            set {
                // Setting the same state again raises nothing, so repeated calls to
                // CheckAttachmentStatus stay quiet when nothing changed.
                if (value == _currentFileState) return;
                _currentFileState = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(DownloadProgressBytes)); // also update progress %
            }
        }
        [DependsOn(nameof(CurrentFileState))]
        public bool NotDownloaded => CurrentFileState == FileState.NotDownloaded;
        /// <summary>
        /// True for the same three states as ShowProgressBar, including Opening, so the progress
        /// bar stays visible while the default app is being launched.
        /// </summary>
        [DependsOn(nameof(CurrentFileState))]
        public bool Downloading => CurrentFileState == FileState.Downloading || CurrentFileState == FileState.WaitingToDownload || CurrentFileState == FileState.Opening;
        [DependsOn(nameof(CurrentFileState))]
        public bool Downloaded => CurrentFileState == FileState.OnDevice;
        [DependsOn(nameof(CurrentFileState))]
        public bool ShowCloudIcon => CurrentFileState == FileState.NotDownloaded;
        [DependsOn(nameof(CurrentFileState))]
        public bool ShowProgressBar => CurrentFileState == FileState.Downloading || CurrentFileState == FileState.WaitingToDownload || CurrentFileState == FileState.Opening;

        [DependsOn(nameof(CurrentFileState))]
        public string ProgressBarCaption {
            get {
                // NotDownloaded and OnDevice fall to the default and get an empty caption.
                switch (CurrentFileState) {
                    case FileState.Downloading:
                        return "Downloading...";
                    case FileState.WaitingToDownload:
                        return "Pending...";
                    case FileState.Opening:
                        return "Opening...";
                    default:
                        return "";
                }
            }
        }
        public Action<SectionFieldFileAndroid.FileAttachmentStateArgs> OnStateChanged {
            get; set;
        }

        /// <summary>
        /// Resolved from the service container when the instance is created, before the constructor
        /// body runs.
        /// </summary>
        protected IApp _app = Container.Get<IApp>();
        public SectionFieldFileBase(File blobFile, IProjectStateContainer projectStateContainer) {
            BlobFile = blobFile ?? throw new ArgumentNullException(nameof(blobFile));
            ProjectStateContainer = projectStateContainer ?? throw new ArgumentNullException(nameof(projectStateContainer));
            // The first state comes from local storage, so a file already saved shows as OnDevice
            // without any network call.
            CheckAttachmentStatus();
        }
        public virtual void CheckAttachmentStatus() {
            // Reduces the state to either OnDevice or NotDownloaded; every download and open
            // sequence ends here, which discards any in-progress state.
            CurrentFileState = ProjectStateContainer.CheckAttachment(BlobFile) ? FileState.OnDevice : FileState.NotDownloaded;
        }

        public virtual async Task ViewFile() {
            // A file that is not yet local is downloaded first; if the download fails, the recheck
            // leaves the state other than OnDevice and the open step below is skipped.
            if (CurrentFileState == FileState.NotDownloaded) {
                await DownloadFile();
            }
            // Files in WaitingToDownload, Downloading or Opening are neither downloaded nor opened
            // by this call, so repeated taps do nothing while work is in progress.
            if (CurrentFileState == FileState.OnDevice) {
                CurrentFileState = FileState.Opening;
                await Task.Delay(100); // wait for screen to update
                await _app.ViewFileWithDefaultApp(
                    ProjectStateContainer,
                    BlobFile);
                // Clears the Opening state by rereading storage once the default app call returns.
                CheckAttachmentStatus();
            }
        }

        public async Task DownloadFile() {
            try {
                // Progress restarts at zero, and the state stays WaitingToDownload until the first
                // progress callback switches it to Downloading.
                DownloadProgressBytes = 0;
                CurrentFileState = FileState.WaitingToDownload;
                // The callback receives a byte count; each call stores it and raises the
                // notification for it, since the field raises nothing on its own.
                var fileBytes = await _api.GetStoredFileData(Id, (bytes =>
                {
                    CurrentFileState = FileState.Downloading;
                    DownloadProgressBytes = bytes;
                    OnPropertyChanged(nameof(DownloadProgressBytes));
                }));
                // Bytes are saved only after the whole download returns; a failure while saving is
                // handled by the same catch as a network failure.
                await ProjectStateContainer.SaveAttachment(BlobFile, fileBytes);
            } catch (Exception ex) {
                await _app.ShowMessage(new AppMessage {
                    Title = "Download Failed",
                    Text = "Sorry, We weren't able to download the file (" + ex.Message.Replace("().", "").Trim() + ")"
                });
                Log.Debug().Submit(ex);
            } finally {
                // Runs on success and on failure, so the state always settles back to OnDevice or
                // NotDownloaded.
                CheckAttachmentStatus();
            }
        }
    }
    public class SectionFieldFileAndroid : SectionFieldFileBase, ISectionFieldDownloadable {
        public Action<FileAttachmentStateArgs> OnStateChanged { get; set; }

        public SectionFieldFileAndroid(File blobFile, IProjectStateContainer projectStateContainer) : base(blobFile, projectStateContainer) {
        }
        public override void OnPropertyChanged(string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            // Only changes to the state or to the progress field are forwarded, each as a fresh
            // snapshot; other property notifications are not forwarded.
            if ((propertyName == nameof(CurrentFileState)) || (propertyName == nameof(DownloadProgressBytes))) {
                OnStateChanged?.Invoke(CaptureState());
            }
        }
        /// <summary>
        /// Snapshot of an item's display state, serialised with snake_case JSON names and with the
        /// state written as its enum name.
        /// </summary>
        public class FileAttachmentStateArgs : EventArgs {
            [Newtonsoft.Json.JsonProperty("current_file_state")]
            [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public FileState CurrentFileState {
                get; set;
            }
            [Newtonsoft.Json.JsonProperty("progress_bar_caption")]
            public string ProgressBarCaption {
                get; set;
            }
            [Newtonsoft.Json.JsonProperty("download_progress_bytes")]
            public int DownloadProgressBytes {
                get; set;
            }
            [Newtonsoft.Json.JsonProperty("download_progress_pct")]
            public string DownloadProgressPct {
                get; set;
            }
            [Newtonsoft.Json.JsonProperty("show_progress_bar")]
            public bool ShowProgressBar {
                get; set;
            }
            [Newtonsoft.Json.JsonProperty("is_file_synced")]
            public bool IsFileSynced {
                get; set;
            }
            [Newtonsoft.Json.JsonProperty("file_type")]
            public string FileType {
                get; set;
            }
        }

        protected FileAttachmentStateArgs CaptureState() {
            // Fraction of ContentLength received; e.g. 512 of 2048 bytes gives 0.25, which is
            // formatted below as "25.00".
            double pct = (double)DownloadProgressBytes / (double)(BlobFile?.ContentLength ?? -1);
            var newState = new FileAttachmentStateArgs {
                CurrentFileState = CurrentFileState,
                ProgressBarCaption = ProgressBarCaption,
                DownloadProgressBytes = DownloadProgressBytes,
                ShowProgressBar = ShowProgressBar,
                DownloadProgressPct = $"{pct * 100:N2}",
                IsFileSynced = CurrentFileState != FileState.NotDownloaded
            };
            return newState;
        }
    }
    public class SectionFieldFile : SectionFieldFileBase {
        public Dictionary<string, ICommand> _commands;

        public BlobAssociation Blob { get; private set; }
        public FileAttachmentSectionField SectionField { get; private set; }
        public string NameAndSize => $"{Name} ({ContentLengthString})";
        /// <summary>
        /// A missing BlobFile is shown with a size of 0.
        /// </summary>
        private string ContentLengthString => FriendlyContentLength(BlobFile?.ContentLength ?? 0);
        /// <summary>
        /// Construct the SectionFieldFile class from a BlobAssociation
        /// </summary>
        /// <param name="blob">The blob that contains this file</param>
        /// <param name="sectionField">The section field object</param>
        public SectionFieldFile(BlobAssociation blob, FileAttachmentSectionField sectionField) : base(blob?.BlobFile, sectionField?.ProjectStateContainer) {
            // A null blob reaches the base constructor first as a null file and is rejected there;
            // this check and the next cover the arguments this class keeps.
            Blob = blob ?? throw new ArgumentNullException(nameof(blob));
            SectionField = sectionField ?? throw new ArgumentNullException(nameof(sectionField));
            CheckAttachmentStatus();
        }

        /// <summary>
        /// The commands are built on first access and then reused.
        /// </summary>
        public Dictionary<string, ICommand> Commands => _commands ?? (_commands = SetupCommands());

        protected Dictionary<string, ICommand> SetupCommands() {
            // Download is enabled only while the file is NotDownloaded, Delete only while the
            // section field allows changes to attachments, and View always.
            return new Dictionary<string, ICommand> {
                ["DownloadAction"] = new DelegateCommand(() => CurrentFileState == FileState.NotDownloaded, () => DownloadFile()) { Label = "Download" },
                ["DeleteAction"] = new DelegateCommand(()=> SectionField.CanModifyAttachments, () => DeleteFile()){Label="Delete"},
                ["ViewAction"] = new DelegateCommand(() => true, () => ViewFile()) { Label = "View" },
            };
        }
        /// <summary>
        /// async void because the command delegate expects no task; the removal itself is handed to
        /// the owning section field.
        /// </summary>
        protected async void DeleteFile() {
            await SectionField.DeleteFileAttachment(this);
        }
        /// <summary>
        /// Uses MB above 1 MiB and KB above 1 KiB, otherwise bytes with no unit, then rounds to
        /// fewer decimals as the number grows; e.g. 1,572,864 bytes gives "1.5 MB", 153,600 gives
        /// "150 KB" and 500 gives "500".
        /// </summary>
        protected string FriendlyContentLength(int byteCount) {
            var magnitudes = "";
            double length = Convert.ToDouble(byteCount);

            const double kiloByte = 1024;
            const double megaByte = kiloByte * kiloByte;

            if (length > megaByte) {
                length /= megaByte;
                magnitudes = "MB";
            } else if (length > kiloByte) {
                length /= kiloByte;
                magnitudes = "KB";
            }
            if (length > 100) {
                length = Math.Round(length);
            } else if (length > 10) {
                length = Math.Round(length, 1);
            } else {
                length = Math.Round(length, 2);
            }

            // Trim drops the trailing space when no unit was chosen.
            return $"{length} {magnitudes}".Trim();
        }
    }
}
