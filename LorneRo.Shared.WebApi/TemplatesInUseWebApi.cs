/*
 * Serves a GET that lists, as JSON, the template choices offered by a project's item filter. The
 * constructor registers the URL pattern with WebApiBase. HandleGet reads the filter view model of
 * the item collection passed in, picks the section field named "Template", and turns each of its
 * options into an object holding ApeServerId and Text.
 */
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
	/// <summary>
	///     Handles URL of the form
	///     GET /projects/{Id}/templates_in_use.json
	/// </summary>
	public class TemplatesInUseWebApi<TEntity, TViewModel> : WebApiBase
		where TEntity : EntityRoot, IFormBase, ILazyEntityRoot
		where TViewModel : ProjectTemplatedItemViewModelBase<TEntity>
	{
		/// <summary>
		/// Collection view model whose FilterViewModel supplies the template options. It is set
		/// once in the constructor and read on every GET.
		/// </summary>
		ProjectTemplatedItemsViewModelBase<TEntity, TViewModel> _projectTemplatedItemsViewModelBase;

		public TemplatesInUseWebApi(ProjectTemplatedItemsViewModelBase<TEntity, TViewModel> projectTemplatedItemsViewModelBase) :
		   base(@"/projects/(?<project>\d)+/templates_in_use.json\?type=(?<type>[^&]*)") // must be before added alternate
		{
			_projectTemplatedItemsViewModelBase = projectTemplatedItemsViewModelBase;
		}

		protected override WebApiResponse HandleGet(WebApiRequest request)
		{
			// The field is found by its display name, not by its type. The `as` cast leaves null
			// if the first field with that name is some other section field type.
			var filterSectionField = _projectTemplatedItemsViewModelBase.FilterViewModel.FilterSectionFields.FirstOrDefault(item => item.DisplayName == "Template") as TemplateSelectionSectionField;

			return new WebApiResponse
			{
				Body = filterSectionField.FieldOptions.Select(item => new { ApeServerId = item.Id, item.Text }).AsJson() 
			};
		}

	}
}
