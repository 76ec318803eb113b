/*
 * Shows a PDF in an embedded web view and passes messages between the app and the page's script.
 * The async factories write the PDF bytes to a fixed temporary file name and build the view model
 * around that path. The view sets the CallDocumentMapMethod, SaveSnapshot and ExportToDiskMethod
 * delegates, which the command handlers and notification handling call. Mode changes only through
 * host notifications in HandleHostNotification, and each change refreshes the commands, since
 * every command's availability depends on Mode. Annotations are read from the project state
 * container, filtered by drawing, and new ones are committed to it as transactions.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json.Linq;

#endregion

namespace LorneRo.Shared.ViewModel
{
    public class PdfViewModel : ViewModelBase, IHasHeader, IInterceptBack, IWebViewModel
    {
        #region Fields

        /// <summary>
        /// Its CurrentUser is used for the permission checks and as the owner of new annotations.
        /// </summary>
        IApp _app;

        readonly string _pdfFileName;
        /// <summary>
        /// Null when built from raw bytes; SupportsAnnotation is then false and Header falls back
        /// to the file name.
        /// </summary>
        readonly Drawing _drawing;

        /// <summary>
        /// Set only by the host's "AnnotationHasContent" notification; GoingBack reads it to decide
        /// whether to ask before discarding.
        /// </summary>
        bool _annotationHasContent;
        int _pageCount;
        Modes _mode;

        /// <summary>
        /// Flipped after each PanAndZoom call and never read back from the host.
        /// </summary>
        bool _panAndZoomModeOn;

        #endregion

        #region Properties

        /// <summary>
        /// Can be null when built from bytes; the annotation and permission members then return
        /// null or false.
        /// </summary>
        IProjectStateContainer ProjectStateContainer { get; set; }

        public string PdfPath { get; private set; }

        public string PdfFileName
        {
            get { return _pdfFileName; }
        }

        /// <summary>
        /// Assigned by the view and called with a script method name and its arguments; every
        /// command handler calls it.
        /// </summary>
        public Action<string, object[]> CallDocumentMapMethod { get; set; }

        public Action<string, byte[]> SaveSnapshot { get; set; }

        public Action<object> ExportToDiskMethod { get; set; }

        /// <summary>
        /// How many pages is in this PDF.
        /// </summary>
        public int PageCount
        {
            get { return _pageCount; }
            set
            {
                _pageCount = value;
                OnPropertyChanged("PageCount");
            }
        }

        public string Header
        {
            // With a drawing named "Level 2" the header is "Level 2"; without a drawing,
            // "docs/plan.pdf" gives "plan.pdf".
            get { return _drawing?.Name ?? Path.GetFileName(_pdfFileName); }
        }

        public List<DrawingAnnotation> DrawingAnnotations
        {
            get
            {
                var storageContainer = ProjectStateContainer;
                if (storageContainer == null)
                    return null;

                var drawingAnnotations = storageContainer.GetDrawingAnnotations();
                if (drawingAnnotations == null)
                    return null;

                // Builds a new list from the container on every read, so HasDrawingAnnotations and
                // the show/hide lookup each query it again.
                var result = drawingAnnotations
                    .Where(item => item.DrawingId == _drawing?.Id)
                    .ToList();

                return result;
            }
        }

        /// <summary>
        /// A null list makes the lifted comparison false, so no container means no annotations.
        /// </summary>
        public bool HasDrawingAnnotations => DrawingAnnotations?.Count > 0;

        public bool SupportsAnnotation => _drawing != null && ProjectStateContainer != null;

        public bool SupportsAddingAnnotation
        {
            get
            {
                if (!SupportsAnnotation)
                    return false;

                // Both the ReadOnly-or-higher permission and the Superintendent user type must
                // hold.
                bool userHasPermission = ProjectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) >= PermissionLevel.ReadOnly;
                bool isSuperIntendant = _app.CurrentUser.UserType == UserType.Superintendent;

                return userHasPermission && isSuperIntendant;
            }
        }

        /// <summary>
        /// Unique ID of this view model
        /// </summary>
        public Guid Id
        {
            // Without a drawing, a new Guid is made on every read.
            get { return _drawing?.Guid ?? Guid.NewGuid(); }
        }

        #endregion

        #region Constructors

        protected PdfViewModel(IApp app, string pdfFileName, string pdfPath, IProjectStateContainer projectStateContainer = null, Drawing drawing = null)
        {
            _app = app;
            _pdfFileName = pdfFileName;
            PdfPath = pdfPath;
            ProjectStateContainer = projectStateContainer;
            _drawing = drawing;

            // Runs after the fields are set because the command predicates read Mode, PageCount
            // and the container.
            BuildCommands();
        }

        public static async Task<PdfViewModel> CreateFromDrawing(IProjectStateContainer projectStateContainer,
            Drawing drawing)
        {
            // Fetches the drawing bytes on a worker thread.
            var drawingDataTask = Task.Run(() => { return projectStateContainer.GetDrawing(drawing); });
            var drawingData = await drawingDataTask;

            // Both factories write to the same fixed name in the temporary folder, so each call
            // replaces that file.
            var saveTask = Task.Run(() => { FileIO.WriteData("PdfViewModel.pdf", drawingData, Folder.Temporary); });
            await saveTask;

            string tempPath = Path.Combine(FileIO.GetFolderPath(Folder.Temporary), "PdfViewModel.pdf");

            return new PdfViewModel(Container.Get<IApp>(), drawing.DrawingFile.Name, tempPath, projectStateContainer, drawing);
        }

        public static async Task<PdfViewModel> CreateFromBytes(string pdfFileName, byte[] pdfBytes, IProjectStateContainer stateContainer = null)
        {
            await Task.Run(() => { FileIO.WriteData("PdfViewModel.pdf", pdfBytes, Folder.Temporary); });

            string tempPath = Path.Combine(FileIO.GetFolderPath(Folder.Temporary), "PdfViewModel.pdf");

            // No drawing is passed, so annotation support stays off; the container still lets the
            // Export permission check work.
            return new PdfViewModel(Container.Get<IApp>(), pdfFileName, tempPath) { ProjectStateContainer = stateContainer };
        }

        #endregion

        #region Commands

        /// <summary>
        /// Follows the state of the host's annotation editor, as reported through notifications.
        /// </summary>
        public enum Modes
        {
            Normal,
            Annotating,
            AnnotationDetailModal
        }

        public Modes Mode
        {
            get { return _mode; }
            private set
            {
                // Returning early on an unchanged value skips a redundant notification and command
                // refresh.
                if (_mode == value)
                    return;
                _mode = value;
                OnPropertyChanged("Mode");
                // Re-evaluates every command, since each predicate depends on Mode.
                RefreshAllCommands();
            }
        }

        protected void BuildCommands()
        {
            // In Normal, Export and Done are available only here; in Annotating, PanAndZoom and
            // Save are; in AnnotationDetailModal, none of these commands can run.
            Commands["ListAnnotations"] = new DelegateCommand(() => HasDrawingAnnotations && (Mode == Modes.Normal || Mode == Modes.Annotating), ListAnnotations) { Label = "Annotations" };
            Commands["ListPages"] = new DelegateCommand(() => PageCount > 1 && (Mode == Modes.Normal || Mode == Modes.Annotating), ListPages) { Label = "List Pages" }
                .WatchCanExecuteDependantProperty(this, "PageCount");
            Commands["PanAndZoom"] = new DelegateCommand(() => Mode == Modes.Annotating, PanAndZoom) { Label = "Pan & Zoom" };
            Commands["Save"] = new DelegateCommand(() => Mode == Modes.Annotating, Save) { Label = "Save" };
            Commands["Snapshot"] = new DelegateCommand(() => Mode == Modes.Normal || Mode == Modes.Annotating, Snapshot) { Label = "Snapshot" };
            // Also needs communicate permission, which is false when there is no container.
            Commands["Export"] = new DelegateCommand(() => Mode == Modes.Normal && UserHasCommunicatePermissions(), () => ExportToDiskMethod(this)) { Label = "Export" };
            Commands["Done"] = new DelegateCommand(() => Mode == Modes.Normal, CloseModal) { Label = "Done" };
            
        }

        public bool UserHasCommunicatePermissions()
        {
            var storageContainer = ProjectStateContainer;
            if (storageContainer == null)
                return false;

            return storageContainer.GetPermissionLevelForUser(_app.CurrentUser) >= PermissionLevel.CommunicateRecordsInternally;
        }

        public void ListAnnotations()
        {
            CallDocumentMapMethod("toggleAnnotations", null);
        }

        public void ListPages()
        {
            CallDocumentMapMethod("togglePages", null);
        }

        /// <summary>
        /// Tell the embedded sketch object to enter or exit PanAndZoom mode. Note that when in this mode
        /// scrolling or clicking in the sketch will have no effect.
        /// </summary>
        public void PanAndZoom()
        {
            // Picks disable or enable from the local flag, then flips the flag.
            string method = _panAndZoomModeOn ? "apedraw.panAndZoomModeDisable" : "apedraw.panAndZoomModeEnable";

            CallDocumentMapMethod(method, null);

            _panAndZoomModeOn = !_panAndZoomModeOn;
        }

        public void Save()
        {
            CallDocumentMapMethod("apedraw.save", null);
        }

        public void Snapshot()
        {
            CallDocumentMapMethod("apedraw.snapshot", null);
        }

        public DrawingAnnotation SaveAnnotations(string name, string annotations)
        {
            // Blank input returns null, so the caller skips the host toggle. Otherwise it needs
            // _drawing and ProjectStateContainer to be set, as SupportsAnnotation checks.
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(annotations))
                return null;

            // create a new instance of DrawingAnnotation
            var newDrawingAnnotation = new DrawingAnnotation
            {
                ClientCreatedAt = DateTimeOffset.Now,
                ClientUpdatedAt = DateTimeOffset.Now,
                Name = name,
                DrawingId = _drawing.Id,
                OwnerId = _app.CurrentUser.Id,
                Annotations = annotations
            };

            // create a transaction that will be used to push this new DrawingAnnotation to the cloud
            var transaction = ProjectStateContainer.CreateTransaction<DrawingAnnotation>(
                TransactionType.NEW_DRAWING_ANNOTATION,
                ProjectStateContainer.DrawingAnnotations,
                newDrawingAnnotation);

            // save the new drawing annotation, using the transaction that was created
            var drawingAnnotations = ProjectStateContainer.CommitTransaction(_app.CurrentUser, transaction);

            // after getting the transaction back, convert it to a useable object
            var drawingAnnotation = drawingAnnotations.OfType<DrawingAnnotation>().First();

            // Returns the first DrawingAnnotation in the commit result; First throws if there is
            // none.
            return drawingAnnotation;
        }

        public override void CloseModal()
        {
            // Annotating goes through the unsaved-changes prompt, the detail modal tells the host
            // to cancel the save, and Normal closes the modal or steps the shell frame back.
            switch (Mode)
            {
                case Modes.Annotating:
                    GoingBack();
                    break;
                case Modes.AnnotationDetailModal:
                    CallDocumentMapMethod("apedraw.saveCancel", null);
                    break;
                default:
                    if (IsInModal)
                    {
                        base.CloseModal();
                    }
                    else
                    {
                        Container.Get<IApp>().NavigateShellFrameBack();
                    }
                    break;
            }
        }

        /// <summary>
        /// Called without being awaited from CloseModal, so the prompt finishes after CloseModal
        /// has returned.
        /// </summary>
        public async void GoingBack()
        {
            if (_annotationHasContent)
            {
                var message = new AppMessage
                {
                    Title = "Unsaved Changes",
                    Text = "There are unsaved changes to this Annotation. Please select an action to take."
                };

                message.Commands.Add(new AppMessageCommand("Stay"));
                message.Commands.Add(new AppMessageCommand("Discard changes"));

                var result = await Container.Get<IApp>().ShowMessage(message);

                // Choosing "Stay" leaves the editor open and in its current mode.
                if (result.Label == "Discard changes")
                    CallDocumentMapMethod("apedraw.disable", null);
            }
            else
            {
                CallDocumentMapMethod("apedraw.disable", null);
            }
        }

        public void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            switch (type)
            {
                case "SaveAnnotation":
                    var annotationData = data;

                    // The dictionary indexer throws if the "name" or "annotation" key is missing;
                    // the null checks only cover null values.
                    var drawingAnnotation = SaveAnnotations(annotationData["name"]?.ToString(), annotationData["annotation"]?.ToString());

                    if (drawingAnnotation != null)
                    {
                        // Tells the host to toggle the saved annotation, sending its Guid as a
                        // string.
                        CallDocumentMapMethod("_annotationsControl.toggleAnnotation", new[] { new { id = drawingAnnotation.Guid.ToString() } });
                    }
                    break;
                case "ShowAnnotationEditor":
                    Mode = Modes.Annotating;
                    break;
                case "CloseAnnotationEditor":
                    Mode = Modes.Normal;
                    break;
                case "ShowAnnotationDetailModal":
                    Mode = Modes.AnnotationDetailModal;
                    break;
                case "CloseAnnotationDetailModal":
                    // Closing the detail modal returns to Annotating, not Normal.
                    Mode = Modes.Annotating;
                    break;
                case "AnnotationSaveWithoutContent":
                    // The message task is not awaited.
                    Container.Get<IApp>().ShowMessage(new AppMessage
                    {
                        Title = "No Annotation",
                        Text = "There is no annotation to save."
                    });
                    break;
                case "AnnotationHasContent":
                    // Accepts a bool or a string such as "True".
                    _annotationHasContent = Convert.ToBoolean(data["hasContent"]);
                    break;
                case "ShowAnnotation":
                case "HideAnnotation":
                    Guid id;
                    // A null or unparsable id does nothing; an id with no matching annotation also
                    // shows no toast.
                    if (Guid.TryParse((data["id"] ?? string.Empty).ToString(), out id))
                    {
                        var annoation = DrawingAnnotations.FirstOrDefault(item => (item.Guid == id));
                        if (annoation == null)
                            break;

                        var message = type == "ShowAnnotation" ? "Showing" : "Hiding";

                        Container.Get<IApp>().ShowToast($"{message} {annoation.Name}", false);
                    }
                    break;
                case "Snapshot":
                    var snapshotData = data["snapshot"] as string;
                    // Removes everything up to the first comma, e.g. "data:image/jpeg;base64,XYZ"
                    // gives "XYZ". Without a comma, IndexOf returns -1, the start becomes 0, and
                    // the whole string is decoded.
                    var imageBytes = Convert.FromBase64String(snapshotData.Substring(snapshotData.IndexOf(',') + 1));

                    // The name is the local time in the form yyyyMMdd_HHmmss, with a .jpg
                    // extension.
                    var saveName = $"{DateTime.Now:yyyyMMdd_HHmmss}.jpg";
                    SaveSnapshot(saveName, imageBytes);
                    break;
            }
        }

        public async Task Back()
        {
            // Has no await, so the returned task completes once CloseModal returns.
            CloseModal();
        }

        #endregion
    }
}
