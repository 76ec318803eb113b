/*
 * Base view model for lists of project items created from templates. UpdateTemplates runs on
 * navigation and when the allowed-template view changes, sampled to at most once every 500 ms. It
 * assigns Templates, whose setter rebuilds PublishedTemplates, the pick list of the latest active
 * published templates this user may use. Picking an entry clears the selection, checks capability
 * support and calls the subclass's CreateFromTemplate. The class also narrows register entities
 * for non-operators and serializes the items' distinct WBS data to JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace LorneRo.Shared.ViewModel
{

    public abstract class ProjectTemplatedItemsViewModelBase<TEntity, TViewModel> : ProjectItemsViewModelBase<TEntity, TViewModel>
        where TEntity : EntityRoot, IFormBase, ILazyEntityRoot
        where TViewModel : ProjectTemplatedItemViewModelBase<TEntity>
    {
        /// <summary>
        /// Set while a picked template is being handled, so another selection arriving during the
        /// awaited capability check does not start a second creation.
        /// </summary>
        private bool _isCreatingForm = false;

        protected abstract bool IsTemplateAllowed(Template template);

        public abstract void CreateFromTemplate(Template template);

        private List<Template> _templates;
        public List<Template> Templates
        {
            get
            {
                return _templates;
            }
            set
            {
                // Reference comparison: reassigning the same list instance skips the rebuild, but
                // UpdateTemplates always passes a new list, so it always rebuilds.
                if (value == _templates)
                    return;

                this._templates = value;

                SetPublishedTemplates();
            }
        }

        private void SetPublishedTemplates()
        {
            List<int> allowedTemplateIds = ProjectStateContainer.GetAllowedTemplatesForUser(_app.CurrentUser);

            // Published templates are grouped by draft id (null becomes 0), and the highest
            // PublishedVersion in each group is kept. Each one is paired with its draft and
            // dropped if that draft is missing or inactive. For example, versions 1, 2 and 3 of
            // draft 7 leave only version 3, and only if template 7 exists and is active.
            var publishedTemplatesLatest =
                    this.Templates.Where(item => item.Type == "PublishedTemplate" && item.IsActive && allowedTemplateIds.Contains(item.Id)).GroupBy(item => item.DraftTemplateId ?? 0).Select(group => group.OrderByDescending(item => item.PublishedVersion).First()).Select(item => new { published = item, draft = this.Templates.FirstOrDefault(item2 => item2.Id == (item.DraftTemplateId ?? 0)) }).Where(item => item.draft != null && item.draft.IsActive).ToList();

            // Orders the options by published name, using culture-sensitive string comparison.
            publishedTemplatesLatest.Sort((item1, item2) => { return item1.published.Name.CompareTo(item2.published.Name); });

            var options = new SectionFieldOptions(null);

            // Users at PermissionLevel.None or below get an options object with no entries.
            if (ProjectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) > PermissionLevel.None)
            {
                // Tag carries the published Template so the selection handler can recover it.
                options.SetOptions(publishedTemplatesLatest.Select(item => new SectionFieldOption(item.published.Name) { Tag = item.published }).ToList(), null, null, null, true);
            }

            // A new options object is built on every rebuild, so the handler is attached to that
            // new instance.
            options.SelectionChanged += this.OnPublishedTemplatesSelectionChanged;

            this.PublishedTemplates = options;

            OnPropertyChanged(nameof(this.Templates));
            OnPropertyChanged(nameof(this.PublishedTemplates));
        }

        private async void OnPublishedTemplatesSelectionChanged(object sender, EventArgs e)
        {
            var publishedTemplates = sender as SectionFieldOptions;
            var selectedTemplate = publishedTemplates.FirstOrDefault(item => item.IsSelected);

            if (selectedTemplate != null)
            {
                try
                {
                    // Deselecting first turns the list into a one-shot picker, so the same
                    // template can be chosen again later.
                    selectedTemplate.IsSelected = false;

                    if (!_isCreatingForm)
                    {
                        _isCreatingForm = true;

                        // CreateFromTemplate runs only when the template supports the Create
                        // action.
                        if (await ApeCapabilities.SupportsTemplate(selectedTemplate.Tag as Template, ApeCapabilitiesAction.Create, true))
                        {
                            CreateFromTemplate(selectedTemplate.Tag as Template);
                        }
                    }

                }
                finally
                {
                    _isCreatingForm = false;
                }
            }
        }

        public SectionFieldOptions PublishedTemplates { get; protected set; }

        public ProjectTemplatedItemsViewModelBase(IApp app, IProjectStateContainer projectStateContainer) : base(app, projectStateContainer)
        {
            // The command is enabled only while the server API is not locked out.
            this.Commands["Create"] = new DelegateCommand(() => !this.ProjectStateContainer.ServerApi.IsLockedOut, () => this.Create());

            // When the LastUpdateServerTime setting changes, the commands are re-evaluated on the
            // app's synchronization context, which can flip the lockout-based Create state.
            Observable.FromEvent<EventHandler<AppSetting>, AppSetting>(handler => (s, e) => handler(e), h => _app.SettingUpdated += h, h => _app.SettingUpdated -= h)
                .Where(args => args == AppSetting.LastUpdateServerTime)
                .ObserveOn(_app.SynchronizationContext)
                .Subscribe(args => this.RefreshAllCommands())
                .HoldDisposable(this);

            this.ProjectStateContainer.AllowedTemplatesForUserView
                .ObserveAfterReset()
                .Sample(TimeSpan.FromMilliseconds(500))
                .ObserveOn(_app.SynchronizationContext)
                .Subscribe(args => this.UpdateTemplates())
                .HoldDisposable(this);
        }

        /// <summary>
        /// Only explains why nothing can be created: either the user lacks permission or the pick
        /// list is empty. Permission is checked first, so a user without permission sees the
        /// permission message even when no templates exist.
        /// </summary>
        protected void Create()
        {
            if (this.ProjectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) <= PermissionLevel.None)
            {
                _app.ShowMessage(new AppMessage() { Title = "Permission Error", Text = "You do not have permission to create records for this project - please check with your administrator." });
            }
            else if ((this.PublishedTemplates?.Count ?? 0) <= 0)
            {
                _app.ShowMessage(new AppMessage() { Title = "No Templates", Text = "There are no available project templates - please check with your administrator." });
            }
        }

        protected override IEnumerable<TEntity> GetEntitiesForRegister()
        {
            var result = this.GetEntities();

            var userType = _app.CurrentUser.UserType;

            // Operators see every entity. Other users see only entities they created or own, and
            // only those built from a template they are allowed to use.
            if (userType != UserType.Operator)
            {
                result = result.Where(item => item.CreatedByUserId == _app.CurrentUser.Id || item.OwnedByUserId == _app.CurrentUser.Id).ToList();

                // A HashSet keeps each allowed-template lookup constant time during the filter.
                var allowedTemplateIds = new HashSet<int>(this.ProjectStateContainer.GetAllowedTemplatesForUser(_app.CurrentUser));
                result = result.Where(item => allowedTemplateIds.Contains(item.TemplateId)).ToList();
            }

            return result;
        }

        public async override Task NavigatingTo(bool isInModal)
        {
            await base.NavigatingTo(isInModal);

            this.UpdateTemplates();
        }

        protected void UpdateTemplates()
        {
            this.Templates = this.ProjectStateContainer.CoreStateContainer.GetTemplates().Where(item => this.IsTemplateAllowed(item)).ToList();

            // Need to alert change in TemplateName for all items
            this.Items?.ForEach(item => item.OnPropertyChanged(nameof(item.TemplateName)));
            this.Items?.ForEach(item => item.OnPropertyChanged(nameof(item.Header)));
        }

        protected virtual bool SearchFilter(TViewModel item, string search, params string[] extra)
        {
            // A null or whitespace search matches every item. Otherwise a case-insensitive hit in
            // ShortDesc, TemplateName or any extra string is enough.
            return string.IsNullOrWhiteSpace(search) ||
                        item.ShortDesc.ContainsIgnoreCase(search) ||
                        item.TemplateName.ContainsIgnoreCase(search) ||
                        extra.Any(extraItem => extraItem.ContainsIgnoreCase(search));
        }

        protected string GetWbsFilterDataString()
        {
            // Items without a WbsItemId are skipped. Distinct on the anonymous type compares all
            // three values, so items that share the same WBS item, project and number produce a
            // single JSON object with the fields wbsId, projectId and itemNumber.
            var wbsData = this.Items.Where(item => item.TemplatedItem.WbsItemId.HasValue).Select(item => new { wbsId = item.TemplatedItem.WbsItemId, projectId = item.TemplatedItem.WbsProjectId, itemNumber = item.TemplatedItem.WbsItemNumber }).Distinct().ToList();
            var result = JsonConvert.SerializeObject(wbsData);

            return result;
        }
    }
}
