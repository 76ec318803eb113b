/*
 * Wraps one PunchList record for display in a project's list, deriving status lines, WBS and
 * company summaries and a creation date from the templated item, and exposing named commands for
 * downloading, viewing, saving, sending and removing its PDF. HasPunchList is re-checked through
 * the project state container whenever a non-null templated item arrives, and RemoveDownload
 * clears it. That flag gates most commands and picks the icon. View, SavePdf and Send read the PDF
 * bytes from the state container on demand, and Send asks for a download first when no copy is
 * held.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LorneRo.Shared.ViewModel
{
    public partial class ProjectPunchListViewModel : ProjectItemViewModelBase<PunchList>
    {
        /// <summary>
        /// Server CreatedAt values not later than this cut-off are ignored in favour of
        /// ClientCreatedAt; see CreatedAt.
        /// </summary>
        private static DateTimeOffset CreatedAtCutOff = new DateTimeOffset(new DateTime(1990, 1, 1));

        private bool _hasPunchList = false;
        public int Id { get; set; }
        public string Message { get; set; }
        public string Date { get; set; }

        public bool HasPunchList
        {
            get { return _hasPunchList; }
            set
            {
                // The command refresh matters because Download, RemoveDownload, View and SavePdf
                // test this flag in their can-execute checks, and GetIcon reads it to choose
                // between the PDF and plain file glyphs.
                if (value != _hasPunchList)
                {
                    _hasPunchList = value;
                    OnPropertyChanged(nameof(HasPunchList));

                    RefreshAllCommands();

                    RegenerateIcon();
                }
            }
        }

        /// <summary>
        /// When the lookup returns null, a new placeholder User named "Unknown" is built on each
        /// access, so the status lines always have a name to show.
        /// </summary>
        public User CreatedBy => _projectStateContainer.CoreStateContainer.Users.GetById(TemplatedItem?.CreatedByUserId)
            ?? new User() { Name = "Unknown" };

        public User OwnedBy => _projectStateContainer.CoreStateContainer.Users.GetById(TemplatedItem?.OwnedByUserId)
            ?? new User() { Name = "Unknown" };

        public string WBS
        {
            get
            {
                // The field can hold several records split by ApeConstants.SplitRecords; two or
                // more give "Multiple WBS Items", exactly one gives that record, none gives
                // "Unknown".
                var wbss = ApeConstants.SplitRecords(TemplatedItem?.WBSItems);
                if (wbss.Count > 1)
                {
                    return "Multiple WBS Items";
                }
                else if (wbss.Count == 1)
                {
                    return wbss[0];
                } else
                {
                    return "Unknown";
                }
            }
        }

        public string Companies
        {
            get
            {
                // Same three-way choice as WBS, applied to the company records; the local name
                // wbss is reused here for companies.
                var wbss = ApeConstants.SplitRecords(TemplatedItem?.Companies);
                if (wbss.Count > 1)
                {
                    return "Multiple Companies";
                }
                else if (wbss.Count == 1)
                {
                    return wbss[0];
                }
                else
                {
                    return "Unknown";
                }
            }
        }

        public string StatusLine1 => $"{TemplatedItem?.Status.ToDisplayString()} - Owned by {OwnedBy?.Name}";
        public string StatusLine2 => $"Created by {CreatedBy?.Name} on {CreatedAt:dddd dd MMM yyyy}";

        /// <summary>
        /// A default-valued CreatedAt (DateTimeOffset.MinValue) is not after the cut-off, so
        /// ClientCreatedAt is shown instead; with a null TemplatedItem both sides are null and
        /// MinValue is returned.
        /// </summary>
        public DateTimeOffset CreatedAt => ((TemplatedItem?.CreatedAt > CreatedAtCutOff) ? TemplatedItem?.CreatedAt : TemplatedItem?.ClientCreatedAt) ?? DateTimeOffset.MinValue;

        public override TransactionType NewTransactionType { get { return TransactionType.NEW_REPORT; } }
        public override TransactionType UpdateTransactionType { get { return TransactionType.UPDATE_REPORT; } }
        public override TransactionType DeleteTransactionType { get { return TransactionType.DELETE_REPORT; } }

        public ProjectPunchListViewModel(IApp app, IProjectStateContainer projectStateContainer, PunchList punchList):base(app, projectStateContainer)
        {
            TemplatedItem = punchList;

            Id = TemplatedItem.Id;
            Message = TemplatedItem.Name;
            // Unlike the CreatedAt property, this string always uses the server CreatedAt,
            // formatted with a 12-hour clock.
            Date = TemplatedItem.CreatedAt.ToString("dddd dd MMM yyyy hh:mm:ss tt");

            #region Commands
            // Evaluated on every can-execute check, so a change in the user's permission level
            // shows up on the next command refresh.
            var hasCommunicate = new Func<bool>(() => _projectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) >= PermissionLevel.CommunicateRecordsInternally);

            Commands[nameof(Details)] = new DelegateCommand(() => true, () => ShowDetails());

            // Download is enabled only while no PDF is held; when GetExistingAttachmentTask
            // returns a task for this item, Download() is started during construction and its task
            // is passed as the third argument, otherwise null is passed.
            Commands[nameof(Download)] = new DelegateCommand(() => !HasPunchList, () => Download(), 
                GetExistingAttachmentTask(TemplatedItem) == null ? null : Download())
            {
                IsExecutingLabel = "Downloading",
            };

            Commands[nameof(RemoveDownload)] = new DelegateCommand(() => HasPunchList, () => RemoveDownload())
            {
                Label = "Remove Download"
            };


            Commands[nameof(View)] = new DelegateCommand(() => HasPunchList, () => View());

            Commands[nameof(SavePdf)] = new DelegateCommand(() => HasPunchList && hasCommunicate(), () => SavePdf());

            // Send does not require a held PDF because it offers the download itself; it is
            // blocked only while the status is still Created.
            Commands[nameof(Send)] = new DelegateCommand(() => hasCommunicate() && TemplatedItem?.Status != PunchListStatus.Created, () => Send());
            #endregion
        }
     
        /// <summary>
        /// The status lines are computed properties, so they are re-announced on every change; with
        /// a null entity HasPunchList keeps its previous value.
        /// </summary>
        protected override void OnTemplatedItemChanged(PunchList entity)
        {
            base.OnTemplatedItemChanged(entity);

            OnPropertyChanged(nameof(StatusLine1));
            OnPropertyChanged(nameof(StatusLine2));

            if (entity != null)
            {
                HasPunchList = _projectStateContainer.CheckPunchList(entity);
            }
        }

        protected override EntityContainer<PunchList> GetEntityContainer()
        {
            return _projectStateContainer.PunchLists;
        }

        

        /// <summary>
        /// Closed and VarianceAccepted both put a check in the top-right corner; every other status
        /// gets a blank modifier.
        /// </summary>
        protected override ApeIcon GetIcon(PunchList entity)
        {
            var icon = HasPunchList ? ApeIconGlyph.FilePdf : ApeIconGlyph.File;
            var additional = ApeIconGlyph.Blank;
            if (TemplatedItem?.Status == PunchListStatus.Closed)
            {
                additional = ApeIconGlyph.Check;
            }
            if (TemplatedItem?.Status == PunchListStatus.VarianceAccepted)
            {
                additional = ApeIconGlyph.Check;
            }
            return new ApeIcon(icon, topRightModifier: additional.WithType(ApeIconGlyphType.Info));
        }

        public async Task ShowDetails()
        {
            // Keeps only project transactions whose Id appears in the item's TransactionIds, in
            // the order GetTransactions returns them, and shows their messages one per line.
            var messages = _projectStateContainer.GetTransactions().Where(item => TemplatedItem.TransactionIds.Contains(item.Id)).Select(item => item.Message).ToList();
            var message = new AppMessage()
            {
                Title = $"Punch List {TemplatedItem.Name}",
                Text = string.Join(Environment.NewLine, messages)
            };
            await _app.ShowMessage(message);
        }

        /// <summary>
        /// The flag is cleared only after the removal completes; if RemovePunchList throws,
        /// HasPunchList stays true and the commands are unchanged.
        /// </summary>
        public async Task RemoveDownload()
        {
            await _projectStateContainer.RemovePunchList(TemplatedItem);

            HasPunchList = false;
        }

        public async Task View()
        {
            // Task.Run moves the synchronous GetPunchList call off the calling thread before the
            // viewer is built.
            var bytes = await Task.Run(() => _projectStateContainer.GetPunchList(TemplatedItem));

            _app.ShowFullscreenModal(await PdfViewModel.CreateFromBytes($"{TemplatedItem.Id} {TemplatedItem.Name}.pdf", bytes, ProjectStateContainer), false);
        }

        public async Task SavePdf()
        {
            var bytes = await Task.Run(() => _projectStateContainer.GetPunchList(TemplatedItem));
            // Uses the same "Id Name.pdf" file name pattern as View and Send.
            await FileIO.SaveFile($"{TemplatedItem.Id} {TemplatedItem.Name}.pdf", bytes);
        }

        public async Task Send()
        {
            // Without a held PDF, this passes the Download command to AskToGetFile and returns, so
            // no email is composed on this call.
            if(HasPunchList == false)
            {
                await AskToGetFile("Punch list", Commands[nameof(Download)]);
                return;
            }

            // Unlike View and SavePdf, the bytes are read synchronously here.
            var bytes = _projectStateContainer.GetPunchList(TemplatedItem);
            var fileName = $"{TemplatedItem.Id} {TemplatedItem.Name}.pdf";

            var subject = $"Punch list \"{TemplatedItem.Name}\" for project \"{_projectStateContainer.Project.JobNumber} : {_projectStateContainer.Project.Name}\"";
            var message = $"Attached please find punch list \"{TemplatedItem.Name}\"{Environment.NewLine}{Environment.NewLine}Yours sincerely,{Environment.NewLine}{Environment.NewLine}{_app.CurrentUser.Name}";

            await _app.ComposeEmail(subject, message, null, Tuple.Create(fileName, bytes));
        }
    }
}
