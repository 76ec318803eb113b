/*
 * Lists project forms for picking one to attach to a draft, keeping only forms whose template
 * belongs to the given draft template. The filter is stored before the inherited UpdateItems runs.
 * A selection raises ItemSelected and closes the modal.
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
    public class ProjectFormsSelectorViewModel : ProjectFormsViewModel, IProjectItemSelectorViewModel
    {

        public event EventHandler<IFormBase> ItemSelected;
        /// <summary>
        /// Null means every form from the base list is kept.
        /// </summary>
        private readonly int? _draftTemplateId;

        public ProjectFormsSelectorViewModel(IProjectStateContainer projectStateContainer, int? draftTemplateId)
            : base(projectStateContainer.App.As<IApp>(), projectStateContainer)
        {
            _draftTemplateId = draftTemplateId;
            UpdateItems();
        }

        public override List<Form> GetEntities()
        {
            Func<Form, bool> where = (item) => true;

            if (_draftTemplateId.HasValue)
            {
                // Collects the ids of templates linked to the draft template; a form is kept only
                // if its TemplateId is among them.
                List<int> allowedTemplateIds = ProjectStateContainer.CoreStateContainer.GetTemplates()
                    .Where(item => item.DraftTemplateId == _draftTemplateId)
                    .Select(item => item.Id)
                    .ToList();

                where = (item) => allowedTemplateIds.Contains(item.TemplateId);
            }
            return base.GetEntities().Where(where).ToList();
        }

        public override void Select(ProjectFormViewModel viewModel)
        {
            // A null pick still raises the event, with null, but the modal stays open.
            ItemSelected?.Invoke(this, viewModel?.TemplatedItem);
            if (viewModel != null)
            {
                _app.DismissModal();
            }
        }
    }
}
