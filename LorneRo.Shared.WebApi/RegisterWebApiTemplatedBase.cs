/*
 * Builds the JSON list entry for registers whose items come from templates. Subclasses must supply
 * the status and PDF flag, and may override the RFI status and the template object.
 * CreateFormListItemInternal gathers the latest published template, the work breakdown item and
 * item metadata into a dictionary with snake_case keys.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    public abstract class RegisterWebApiTemplatedBase<TEntity, TViewModel> : RegisterWebApiBase<TEntity, TViewModel>
        where TEntity : EntityRoot, IFormBase, ILazyEntityRoot
        where TViewModel : ProjectTemplatedItemViewModelBase<TEntity>
    {
        protected abstract int GetStatus(TViewModel viewModel);
        protected abstract bool HasPdf(TViewModel viewModel);

        public RegisterWebApiTemplatedBase(string register, ProjectItemsViewModelBase<TEntity, TViewModel> projectTemplatedItemsViewModelBase)
            : base(register, projectTemplatedItemsViewModelBase)
        {
        }

        protected override object CreateFormListItemInternal(TViewModel viewModel)
        {
            // Prefers the latest published version of the item's draft template, falling back to
            // the item's own template when none is found.
            var template = ProjectStateContainer.CoreStateContainer.GetLatestPublishedTemplate(viewModel.Template?.DraftTemplateId) ?? viewModel.Template;
            var wbsItem = ProjectStateContainer.WorkBreakdownStructureItems.GetById(viewModel.TemplatedItem?.WbsItemId);

            var jsonProperties = new Dictionary<string, object>();
            // wbs_item takes one of three shapes: a known WBS item gives title and number, a
            // stored description gives id, text and title from the project, and otherwise it is
            // null.
            if (wbsItem != null)
            {
                jsonProperties["wbs_item"] = new { title = wbsItem.Name, text = wbsItem.Number };
            }
            else if(!string.IsNullOrEmpty(viewModel.TemplatedItem.WbsItemDescription))
            {
                var project = ProjectStateContainer.CoreStateContainer.Projects.GetById(viewModel.TemplatedItem.WbsProjectId);
                var name = viewModel.TemplatedItem.WbsItemDescription;
                // Spaces in the job number are masked so the split below drops only the job
                // number: "AB 12 Foundations pour" becomes "AB_12 Foundations pour", then
                // "Foundations pour".
                if (project?.JobNumber.Contains(" ") == true)
                {
                    name = name.Replace(project?.JobNumber, project?.JobNumber.Replace(" ", "_"));
                }
                // A description with no space is kept whole, since Split then returns one element.
                name = name.Split(new[] { ' ' }, 2).LastOrDefault();

                jsonProperties["wbs_item"] = new { id = viewModel.TemplatedItem.WbsProjectId, text = project?.JobNumber + "." + viewModel.TemplatedItem.WbsItemNumber, title = name };
            }
            else
            {
                jsonProperties["wbs_item"] = null;
            }
            jsonProperties["id"] = viewModel.TemplatedItem.Id;
            jsonProperties["status"] = GetStatus(viewModel);
            jsonProperties["rfi_response_status"] = GetRfiResponseStatus(viewModel);
            jsonProperties["name"] = viewModel.TemplatedItem?.Name;
            jsonProperties["sequence_number"] = viewModel.TemplatedItem.SequenceNumber;
            jsonProperties["template"] = GetTemplate(viewModel, template);
            jsonProperties["date_raised"] = viewModel.TemplatedItem.DateRaised.ToDisplayTime();
            jsonProperties["owner"] = new { name = viewModel?.OwnedBy?.Name };
            jsonProperties["creator"] = new { name = viewModel?.CreatedBy?.Name };
            // The error response is written as its integer value.
            jsonProperties["error_response"] = (int)viewModel?.ErrorResponse;
            jsonProperties["apply_version"] = viewModel?.ApplyVersion;
            jsonProperties["has_pdf"] = HasPdf(viewModel);
            // is_synced is true only when the unsubmitted transaction list exists and is empty; a
            // null list yields false.
            jsonProperties["is_synced"] = viewModel?.TemplatedItem?.UnsubmittedTransactionIds?.Count == 0;
            jsonProperties["_destroy"] = viewModel?.TemplatedItem?.IsDeleted;
            return jsonProperties;
        }

        /// <summary>
        /// Returns null by default, so rfi_response_status serialises as null unless a subclass
        /// overrides it.
        /// </summary>
        protected virtual int? GetRfiResponseStatus(TViewModel viewModel)
        {
            return default;
        }

        protected virtual object GetTemplate(TViewModel viewModel, Template template)
        {
            return new
            {
                name = template.Name
            };
        }
    }
}
