/*
 * Presents one stored drawing in the project UI. It wraps the Drawing entity, exposes display
 * strings (number with revision, uploader line, WBS label) and drives four commands whose
 * availability depends on HasDrawing. HasDrawing is recomputed from the project state container
 * when the templated item changes, and changes to HasDrawing or Viewed regenerate the status icon.
 * The WBS lookup tries the current project first, then searches every subscribed project on the
 * same server, and caches what it finds. Details builds an in-memory read-only form and navigates
 * to it; View records a viewed event, then shows PDFs in-app and hands other files to an external
 * launcher via a temporary file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

/// <summary>
///     Various VMs for ProjectForms UI
/// </summary>

namespace LorneRo.Shared.ViewModel
{
    public partial class ProjectDrawingViewModel : ProjectItemViewModelBase<Drawing>
    {
        /// <summary>
        /// Changed only through the HasDrawing setter, so that notification, command refresh and
        /// icon regeneration always run together.
        /// </summary>
        private bool _hasDrawing;

        public int Id { get; set; }
        public string Message { get; set; }
        public string Date { get; set; }

        public bool HasDrawing
        {
            get { return _hasDrawing; }
            set
            {
                // The early return skips notifications and icon rebuilds when the same value is
                // assigned again, as happens when OnTemplatedItemChanged recomputes an unchanged
                // state.
                if (value == _hasDrawing)
                    return;

                _hasDrawing = value;

                OnPropertyChanged(nameof(HasDrawing));
                // The Download, RemoveDownload and View predicates all read HasDrawing, so every
                // command's enabled state must be re-evaluated.
                RefreshAllCommands();
                RegenerateIcon();
            }
        }

        private bool _viewed;

        public bool Viewed
        {
            get { return _viewed; }
            set
            {
                // Viewed only feeds the icon, not any command predicate, so commands are not
                // refreshed here.
                if (value == _viewed)
                    return;

                _viewed = value;

                OnPropertyChanged(nameof(Viewed));
                RegenerateIcon();
            }
        }

        public VelteVik.Data.Storage.Model.User UploadedBy
        {
            // When the lookup yields null, a fresh User named "Unknown" is returned, so callers
            // reading Name get a value from this getter.
            get { return _projectStateContainer.CoreStateContainer.Users.GetById(TemplatedItem?.UploadedById) ?? new User { Name = "Unknown" }; }
        }

        private List<WorkBreakdownStructureItem> AllProjectWBSItems
        {
            get
            {
                // Assume might not have WBS item set for this project, so check others, and... assume only multiple items within the same project have a unique Number
                var iApp = _projectStateContainer.App as IApp;
                // Recomputed on every access: subscribed project ids for this server, the matching
                // projects, then one state container per project.
                var subscribedProjectIds = iApp.GetSubscribedProjectsForServer(ProjectStateContainer.ServerApi).Select(p => p.ProjectId).ToArray();
                var projectStateContainers = _projectStateContainer.CoreStateContainer.GetProjects().Where(p => subscribedProjectIds.Contains(p.Id)).Select(p => _projectStateContainer.GetForProject(p)).ToList();
                // Blocks on each container's restore in turn, so the flattened list is not missing
                // items from a container still loading.
                foreach (var psc in projectStateContainers)
                    psc.WaitForRestore();
                return projectStateContainers.SelectMany(ps => ps.GetWorkBreakdownStructureItems()).ToList();
            }
        }
        /// <summary>
        /// Caches only a found item; while it is null, every WbsItem read repeats the lookup,
        /// including the cross-project search.
        /// </summary>
        public WorkBreakdownStructureItem _wbsItem = null;

        public WorkBreakdownStructureItem WbsItem
        {
            get
            {
                if (_wbsItem != null) return _wbsItem;

                var wbsItem = _projectStateContainer.WorkBreakdownStructureItems.GetById(TemplatedItem?.WbsItemId);
                if (wbsItem == null)
                {
                    // Assume might not have WBS item set for this project, so check others, and... assume only multiple items within the same project have a unique Number
                    wbsItem = AllProjectWBSItems.FirstOrDefault(w => w.Id == TemplatedItem?.WbsItemId);

                    if (wbsItem != null)
                    {
                        var prefix = _projectStateContainer.CoreStateContainer.Projects.GetById(wbsItem.ProjectId)?.JobNumber;

                        // The prefix is applied to the result of Clone rather than to the item
                        // taken from the other project's list. Example: JobNumber "J100" and
                        // Number "3.2" give "J100.3.2"; a null JobNumber gives ".3.2".
                        wbsItem = wbsItem.Clone();
                        wbsItem.Number = prefix + "." + wbsItem.Number;
                    }
                }

                return _wbsItem = wbsItem;
            }
        }

        public string WBS
        {
            get
            {
                // Distinguishes an item id that is set but not yet resolvable from no id at all,
                // which decides between the empty string and the "not set" text.
                var isWbsIdSet = TemplatedItem?.WbsItemId != null;
                var wbsItem = WbsItem;

                if (wbsItem != null) return wbsItem.Display;
                if (wbsItem == null && isWbsIdSet) return ""; // WBS item will be here eventually
                return "WBS item not set"; // WBS item really could not be found in either project
            }
        }


        public string NumberAndRevision
        {
            get
            {
                // Example: Number "A-101" with Revision "C" gives "A-101 - Rev C"; a blank or
                // whitespace revision returns just "A-101".
                if (string.IsNullOrWhiteSpace(TemplatedItem?.Revision))
                    return TemplatedItem?.Number;

                return string.Format("{0} - Rev {1}", TemplatedItem?.Number, TemplatedItem?.Revision);
            }
        }

        public string StatusLine1
        {
            // The pattern gives weekday name, two-digit day, abbreviated month and four-digit
            // year.
            get { return string.Format("Uploaded by {0} on {1:dddd dd MMM yyyy}", UploadedBy?.Name, TemplatedItem?.CreatedAt); }
        }

        /// <summary>
        /// These three overrides tell the base class which transaction type to use for create,
        /// update and delete of a drawing.
        /// </summary>
        public override TransactionType NewTransactionType { get { return TransactionType.NEW_DRAWING; } }

        public override TransactionType UpdateTransactionType { get { return TransactionType.UPDATE_DRAWING; } }

        public override TransactionType DeleteTransactionType { get { return TransactionType.DELETE_DRAWING; } }

        public ProjectDrawingViewModel(IApp app, IProjectStateContainer projectStateContainer, VelteVik.Data.Storage.Model.Drawing drawing)
            : base(app, projectStateContainer)
        {
            TemplatedItem = drawing;

            // Id, Message and Date are snapshots taken once here; OnTemplatedItemChanged does not
            // refresh them.
            Id = drawing.Id;
            Message = drawing.Name;
            // hh is the 12-hour clock, paired with tt for the AM/PM marker.
            Date = drawing.CreatedAt.ToString("dddd dd MMM yyyy hh:mm:ss tt");

            // Commands are keyed by the member names so bindings can find them by name.
            Commands[nameof(Details)] = new DelegateCommand(() => true, () => ShowDetails());
            // Enabled only while the drawing is not held locally. When an attachment task already
            // exists for this drawing, Download() is started here and its task handed to the
            // command; otherwise null is passed.
            Commands[nameof(Download)] = new DelegateCommand(
                () => !HasDrawing,
                () => Download(),
                GetExistingAttachmentTask(TemplatedItem) == null ? null : Download())
            { IsExecutingLabel = "Downloading" };
            // Removal is refused for AutoPush drawings even when a local copy exists.
            Commands[nameof(RemoveDownload)] = new DelegateCommand(
                () => HasDrawing && !TemplatedItem.AutoPush,
                () => RemoveDownload()) { Label = "Remove Download" };
            Commands[nameof(View)] = new DelegateCommand(() => HasDrawing, () => View());
        }

        protected override void OnTemplatedItemChanged(VelteVik.Data.Storage.Model.Drawing entity)
        {
            base.OnTemplatedItemChanged(entity);

            OnPropertyChanged(nameof(NumberAndRevision));
            OnPropertyChanged(nameof(StatusLine1));

            // A null entity leaves HasDrawing at its previous value.
            if (entity != null)
                HasDrawing = _projectStateContainer.CheckDrawing(entity);
        }

        protected override EntityContainer<VelteVik.Data.Storage.Model.Drawing> GetEntityContainer()
        {
            return _projectStateContainer.Drawings;
        }

        /// <summary>
        /// Three glyphs: the drawings base, Blank once viewed or Circle if not, and CheckCircle
        /// when held locally or Cloud otherwise.
        /// </summary>
        protected override ApeIcon GetIcon(VelteVik.Data.Storage.Model.Drawing entity)
        {
            // Original intent was to have just an envelope or an open envelope to indicate _user_ review status
            // But we don't have capability for that so now we want to indicate whether this item has been viewed at all maybe

            var viewingStatus = (Viewed ? ApeIconGlyph.Blank : ApeIconGlyph.Circle).WithType(ApeIconGlyphType.Info);
            var downloadStatus = (HasDrawing ? ApeIconGlyph.CheckCircle : ApeIconGlyph.Cloud).WithType(ApeIconGlyphType.Info);

            return new ApeIcon(ApeIconGlyph.Drawings, viewingStatus, downloadStatus);
        }

        public void ShowDetails()
        {
            // Materialize before reading the entity's fields; paired with Dematerialize after
            // navigation.
            TemplatedItem.Materialize();

            var filterTemplate = new Template { Name = "Drawing & Docs Details" };

            var section = new TemplateSection() { Name = $"Drawing / Document : {TemplatedItem.Name}" };
            filterTemplate.Sections.Add(section);

            // Id -1 together with DisableSave keeps this form purely for display.
            var filter = new Form
            {
                Id = -1,
                Status = FormStatus.Formalised,
                Type = "Drawing"
            };

            // Form sections and fields point back to template sections and fields by Id, which is
            // how each value finds its label.
            var filterSection = new FormSection { SectionId = section.Id };
            filter.Sections.Add(filterSection);

            CreateField(section, filterSection, "Number", TemplatedItem.Number);
            CreateField(section, filterSection, "Name", TemplatedItem.Name);
            CreateField(section, filterSection, "Current", TemplatedItem.Current ? "Yes" : "No");
            CreateField(section, filterSection, "Revision", TemplatedItem.Revision);
            CreateField(section, filterSection, "Status", TemplatedItem.Status);
            CreateField(section, filterSection, "WBS Item", WBS);
            CreateField(section, filterSection, "Type", TemplatedItem.DocumentType);
            CreateField(section, filterSection, "Discipline", TemplatedItem.Discipline);
            CreateField(section, filterSection, "File Name", TemplatedItem.DrawingFile.Name);
            CreateField(section, filterSection, "Uploaded By", UploadedBy.Name);
            CreateField(section, filterSection, "Uploaded", TemplatedItem.CreatedAt.ToString("dddd dd MMM yyyy"));
            CreateField(section, filterSection, "Updated", TemplatedItem.UpdatedAt.ToString("dddd dd MMM yyyy"));
            CreateField(section, filterSection, "APE Drawing Id", TemplatedItem.Id.ToString());

            var controller = new ProjectFormViewModel(_app, _projectStateContainer)
            {
                Template = filterTemplate,
                TemplatedItem = filter,
                CanDone = true,
                DisableSave = true
            };

            // Strips any section field named "Photos" once the controller has built its fields.
            controller.AfterBuildSectionFields += (s, e) => controller.SectionFields.RemoveAll(item => item.DisplayName == "Photos");

            _app.NavigateShellFrameDrillDown(controller);
            TemplatedItem.Dematerialize();
        }

        protected void CreateField(TemplateSection section, FormSection formSection, string name, string value)
        {
            // Each call appends one label field to the template and one value to the form linked
            // by FieldId.
            var templateSectionField = new TemplateSectionField()
            {
                DisplayName = name,
                ControlType = FieldBase.ControlTypes.Label
            };

            section.Fields.Add(templateSectionField);
            formSection.Fields.Add(new FormSectionField { FieldId = templateSectionField.Id, Value = value });
        }

        public async Task RemoveDownload()
        {
            await _projectStateContainer.RemoveDrawing(TemplatedItem);
            // Cleared only after removal completes; if RemoveDrawing throws, HasDrawing stays
            // true.
            HasDrawing = false;
        }

        public async Task View()
        {
            // not sure why, but on this fresh instance of Model.Drawing, the blob is null and causes a crash
            // until it comes into play after materialization. Odd.
            TemplatedItem.Materialize();

            var currentUser = _app.CurrentUser;
            var apiModel = new UserDrawingEvent
            {
                UserId = currentUser.Id,
                DrawingId = TemplatedItem.Id,
                EventType = UserDrawingEventType.DrawingViewed,
                OccurredAt = DateTimeOffset.Now,
            };

            // The viewed event is created and committed before the file is loaded, so it is
            // recorded even if opening later fails.
            var transaction = _projectStateContainer.CreateTransaction(TransactionType.NEW_USER_DRAWING_EVENT, _projectStateContainer.UserDrawingEvents, apiModel);
            _projectStateContainer.CommitTransaction(_app.CurrentUser, transaction);

            // Loaded on a background thread; only the non-PDF branch uses this data, since the PDF
            // view model loads from the drawing itself.
            var drawingData = await Task.Run(() => _projectStateContainer.GetDrawing(TemplatedItem));

            // Case-insensitive, so "Plan.PDF" also takes the in-app viewer.
            if (TemplatedItem.DrawingFile.Name.EndsWith(".pdf", StringComparison.CurrentCultureIgnoreCase))
            {
                var app = _app;
                var pdfViewModel = await PdfViewModel.CreateFromDrawing(_projectStateContainer, TemplatedItem);
                app.ShowFullscreenModal(pdfViewModel, false);
            }
            else
            {
                // Written to the temporary folder under the drawing's file name, then opened by
                // the platform's handler for that file type.
                await Task.Run(() => FileIO.WriteData(TemplatedItem.DrawingFile.Name, drawingData, Folder.Temporary));
                await FileIO.LaunchFile(TemplatedItem.DrawingFile.Name, Folder.Temporary);
            }

            // Skipped if any awaited step above throws, leaving the entity materialized.
            TemplatedItem.Dematerialize();

        }
    }
}
