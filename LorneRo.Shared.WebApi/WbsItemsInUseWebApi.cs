/*
 * Serves a GET that lists, as JSON, the work breakdown structure items a project's filter offers.
 * There are two URL shapes: the primary pattern, which needs a type query, and an alternate
 * drawing path with no query. HandleGet first waits for the project state to restore, then makes
 * sure the filter view model exists and resets its fields. Only after that does it read the WBS
 * section field's real options and project each one's WorkBreakdownStructureItem.
 */
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Collections.Concurrent;
using System.Linq;
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorneRo.Shared.WebApi
{
	/// <summary>
	///     Handles URL of the form
	///     GET /projects/{Id}/wbs_items_in_use.json
	///	    GET /projects/{Id}/drawing_wbs_items_in_use.json
	/// </summary>
	public class WbsItemsInUseWebApi<TEntity, TViewModel> : WebApiBase
		where TEntity : EntityRoot
		where TViewModel : ProjectItemViewModelBase<TEntity>
	{
		/// <summary>
		/// Collection view model that supplies ProjectStateContainer and FilterViewModel. It is set
		/// once in the constructor and used on every GET.
		/// </summary>
		private ProjectItemsViewModelBase<TEntity, TViewModel> _projectItemsViewModelBase;

		public WbsItemsInUseWebApi(ProjectItemsViewModelBase<TEntity, TViewModel> projectItemsViewModelBase) :
			base(@"/projects/(?<project>\d)+/wbs_items_in_use.json\?type=(?<type>[^&]*)") // must be before added alternate
		{
			_projectItemsViewModelBase = projectItemsViewModelBase;
			// Second pattern, tried after the primary one. It matches the drawing URL with no type
			// query string.
			AddAlternateUriRegex(@"/projects/(?<project>\d)+/drawing_wbs_items_in_use.json");
		}

		protected override WebApiResponse HandleGet(WebApiRequest request)
		{
			// Blocks until restored state is available, so the options built below come from
			// restored data.
			_projectItemsViewModelBase.ProjectStateContainer.WaitForRestore();
			_projectItemsViewModelBase.EnsureFilterViewModel();
			// Every section field is reset before the options are read. ToList copies the sequence
			// so that List.ForEach can be used.
			_projectItemsViewModelBase.FilterViewModel.FilterSectionFields.ToList().ForEach(item => item.Reset());
			// Accepts either display name, "WBS Item" or "WBS", because the field is named
			// differently in different filters.
			var filterSectionField = _projectItemsViewModelBase.FilterViewModel.FilterSectionFields.FirstOrDefault(item => item.DisplayName == "WBS Item" || item.DisplayName == "WBS") as WorkBreakdownStructureSectionField;

			// Options whose IsRealItem is false are dropped. Missing project-free values fall back
			// to the full ones: an item with NumberWithoutProject null and Number "P1.2" is sent
			// with NumberWithoutProject "P1.2".
			return new WebApiResponse
			{
				Body = filterSectionField.FieldOptions.Where(item => item.IsRealItem).Select(item => item.Tag as WorkBreakdownStructureItem).Select(item => new { ApeServerId = item.Id, NumberWithoutProject = item.NumberWithoutProject ?? item.Number, OrderWithoutProject = item.OrderWithoutProject ?? item.Order, item.Name, item.ProjectId }).AsJson()
			};
		}
	}
}
