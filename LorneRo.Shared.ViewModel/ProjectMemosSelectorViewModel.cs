/*
 * Lists project memos for picking one to attach to a draft, limited to memos whose template
 * belongs to the given draft template. The constructor stores the filter before calling the
 * inherited UpdateItems. Select raises ItemSelected with the memo's templated item and then
 * dismisses the modal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// Selector view model for Project Memos when chosing a selection while attaching
    /// an item to a draft.
    /// </summary>
    public class ProjectMemosSelectorViewModel : ProjectMemosViewModel, IProjectItemSelectorViewModel
    {
        public event EventHandler<IFormBase> ItemSelected;
        /// <summary>
        /// Null turns filtering off, so every memo from the base list is kept.
        /// </summary>
        private readonly int? _draftTemplateId;

        public ProjectMemosSelectorViewModel(IProjectStateContainer projectStateContainer, int? draftTemplateId)
            : base(projectStateContainer.App.As<IApp>(), projectStateContainer)
        {
            _draftTemplateId = draftTemplateId;
            UpdateItems();
        }

        public override List<Memo> GetEntities()
        {
            Func<Memo, bool> where = (action) => true;

            if (_draftTemplateId.HasValue)
            {
                // If templates 4 and 9 have this DraftTemplateId, only memos with TemplateId 4 or
                // 9 are kept; no matching template gives an empty list.
                List<int> allowedTemplateIds = ProjectStateContainer.CoreStateContainer.GetTemplates()
                    .Where(item => item.DraftTemplateId == _draftTemplateId)
                    .Select(item => item.Id)
                    .ToList();

                where = (action) => allowedTemplateIds.Contains(action.TemplateId);
            }
            return base.GetEntities().Where(where).ToList();
        }

        public override void Select(ProjectMemoViewModel projectActionViewModel)
        {
            // A null view model raises the event with null and leaves the modal open.
            ItemSelected?.Invoke(this, projectActionViewModel?.TemplatedItem);
            if (projectActionViewModel != null)
            {
                _app.DismissModal();
            }
        }
    }
}
