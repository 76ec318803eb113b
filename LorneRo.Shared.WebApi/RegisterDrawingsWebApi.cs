/*
 * Serves the drawings register by turning each drawing view model into a JSON-ready list row. The
 * row holds the drawing's document fields, its uploader, its viewed and sync state and its work
 * breakdown structure item. The WBS lookup tries the current project first and then every project
 * in the core state, so a drawing can point at another project's item.
 */
using System;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class RegisterDrawingsWebApi : RegisterWebApiBase<Drawing, ProjectDrawingViewModel>
    {
        public RegisterDrawingsWebApi(ProjectDrawingsViewModel projectDrawingsViewModel)
            : base("drawings", projectDrawingsViewModel)
        {}

        protected WorkBreakdownStructureItem GetWbsItem(ProjectDrawingViewModel viewModel)
        {
            return GetWbsItem(viewModel.TemplatedItem?.WbsItemId);
        }

        /// <summary>
        /// Returns null for a null id. When the current project lacks the item, the search widens
        /// to every project's items. A match found there is cloned and its number is prefixed with
        /// its own project's job number: job number J100 and item number 2.3 give J100.2.3, and an
        /// unknown project gives .2.3.
        /// </summary>
        protected WorkBreakdownStructureItem GetWbsItem(int? wbsItemId)
        {
            if (wbsItemId == null)
            {
                return null;
            }

            var wbsItem = ProjectStateContainer.WorkBreakdownStructureItems.GetById(wbsItemId);

            if (wbsItem == null && wbsItemId != null)
            {
                wbsItem = ProjectStateContainer
                    .CoreStateContainer
                    .Projects
                    .SelectMany(p => ProjectStateContainer.GetForProject(p.Value).GetWorkBreakdownStructureItems())
                    .ToList()
                    .FirstOrDefault(w => w.Id == wbsItemId);

                if (wbsItem != null)
                {
                    wbsItem = wbsItem.Clone();
                    var jobNumber = ProjectStateContainer.CoreStateContainer.Projects.GetById(wbsItem.ProjectId)?.JobNumber;
                    wbsItem.Number = $"{jobNumber}.{wbsItem.Number}";
                }
            }

            return wbsItem;
        }

        /// <summary>
        /// TemplatedItem is dereferenced directly here, so the view model must wrap a drawing.
        /// </summary>
        protected override object CreateFormListItemInternal(ProjectDrawingViewModel viewModel)
        {
            var file = viewModel.TemplatedItem.DrawingFile;
            var wbsItem = GetWbsItem(viewModel);

            // viewed is true when the current user's viewed-document ids contain this drawing.
            // synced is true only when the unsubmitted transaction list exists and is empty, so a
            // null list reads as not synced.
            return new
            {
                id = viewModel.TemplatedItem.Id,
                name = viewModel.TemplatedItem?.Name,
                revision = viewModel.TemplatedItem.Revision,
                status = viewModel.TemplatedItem.Status,
                type = viewModel.TemplatedItem.DocumentType,
                discipline = viewModel.TemplatedItem.Discipline,
                number = viewModel.TemplatedItem.Number,
                created_at = viewModel.TemplatedItem.CreatedAt,
                uploaded_by = new
                {
                    user = viewModel.UploadedBy
                },
                wbs = wbsItem == null ? null : new
                {
                    name = wbsItem.Name,
                    number = wbsItem.Number,
                    project_id = wbsItem.ProjectId,
                    id = wbsItem.Id
                },
                error_response = (int)viewModel?.ErrorResponse,
                apply_version = viewModel?.ApplyVersion,
                has_drawing = viewModel.HasDrawing,
                viewed = ProjectStateContainer.GetDocumentsViewedForUser(Container.Get<IApp>().CurrentUser).Contains(viewModel.TemplatedItem.Id),
                synced = viewModel?.TemplatedItem?.UnsubmittedTransactionIds?.Count == 0,
                deleted = viewModel?.TemplatedItem?.IsDeleted
            };
        }
    }
}
