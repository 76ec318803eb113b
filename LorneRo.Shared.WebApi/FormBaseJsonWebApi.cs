/*
 * Serves one form-like entity as JSON. The template route builds a fresh, unsaved item from the
 * latest published template; every other route loads an existing entity by id. The entity is
 * materialized before it is serialized. With include_template=true the template's JSON is added
 * under a "template" key.
 */
using Newtonsoft.Json.Linq;
using System;

namespace LorneRo.Shared.WebApi
{
    // GET /actions/{id}.json
    public class FormBaseJsonWebApi : WebApiBase
    {
        private VelteVik.Data.Storage.IProjectStateContainer _projectStateContainer;

        public FormBaseJsonWebApi(
            VelteVik.Data.Storage.IProjectStateContainer projectStateContainer)
            : base("^/actions/(?<id>-{0,1}\\d+).json(?<queryString>\\?.+){0,1}$")
        {
            _projectStateContainer = projectStateContainer;

            // Here the id is a template id, not an entity id; HandleGet tells the routes apart by
            // the URL prefix.
            this.AddAlternateUriRegex("^/templates/(?<id>\\d+)/new_base_form.json(?<queryString>\\?.+){0,1}$");
            // Any lowercase register segment matches, so /forms/12.json and /memos/12.json land
            // here too, and GetFormBaseById resolves the id whatever the segment says.
            this.AddAlternateUriRegex("^/([a-z]+?)/(?<id>-{0,1}\\d+).json(?<queryString>\\?.+){0,1}$");
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            int id = Convert.ToInt32(request.Param("id"));

            var includeTemplateQueryParam = request.QueryParam("include_template");
            // Only the exact string "true" turns this on; "True" or "1" leave it off.
            bool includeTemplate = (includeTemplateQueryParam == "true");

            VelteVik.Data.Storage.Model.IFormBase form = null;

            if (request.Url.StartsWith("/templates/"))
            {
                // id = template ID
                form = GetFormBaseByTemplateId(id);
            }
            else
            {
                // id = form ID
                form = _projectStateContainer.GetFormBaseById(id);
            }

            if (form == null)
            {
                // Covers both an unknown entity id and a template id with no published template.
                return WebApiResponse.Error("No form");
            }

            (form as VelteVik.Data.Storage.Model.ILazyEntityRoot).Materialize();

            // The same serialization container is reused for the template below, so both parts are
            // written the same way.
            var serialisationContainer = new WebJsonSerialisationStateContainer(_projectStateContainer);
            string json = serialisationContainer.SerializeForWebApi(form as VelteVik.Data.Storage.Model.EntityRoot);

            if(includeTemplate)
            {
                // The template is looked up by the form's own TemplateId; if it is missing, the
                // plain form JSON is returned.
                var template = _projectStateContainer.CoreStateContainer.Templates.GetById(form.TemplateId);
                if(template != null)
                {
                    (template as VelteVik.Data.Storage.Model.ILazyEntityRoot).Materialize();
                    // The form JSON is cut at its last '}' and the template is appended as a
                    // property, so {"id":5} becomes {"id":5,"template":{...}}.
                    string templateJson = serialisationContainer.SerializeForWebApi(template);

                    // Splice in the template as a sub-node of the returned object

                    string mergedJson = json.Substring(0, json.LastIndexOf('}')) +
                        ",\"template\":" + templateJson + "}";

                    return new WebApiResponse { Body = mergedJson };
                }
            }        

            return new WebApiResponse { Body = json };
        }

        /// <summary>
        /// Picks the view model by template type: ACTION uses the action view model, the three
        /// correspondence types use the memo view model, and anything else uses the form view
        /// model. Each one receives the template, builds its section fields and returns its
        /// TemplatedItem, which has not been saved. Returns null when no published template exists.
        /// </summary>
        protected VelteVik.Data.Storage.Model.IFormBase GetFormBaseByTemplateId(int templateId)
        {
            var app = LorneRo.Shared.ViewModel.Container.Get<LorneRo.Shared.ViewModel.IApp>();

            // Resolves the latest published template for the given id, not necessarily that exact
            // template record.
            var template = _projectStateContainer.CoreStateContainer.GetLatestPublishedTemplate(templateId);

            if (template == null)
            {
                return null;
            }

            // New action

            if (template.TemplateType == VelteVik.Data.Storage.Model.TemplateType.ACTION)
            {
                var viewModel = new LorneRo.Shared.ViewModel.ProjectActionViewModel(app, _projectStateContainer);
                viewModel.Template = template;

                viewModel.BuildSectionFields();

                return viewModel.TemplatedItem;
            }
            else if (template.TemplateType == VelteVik.Data.Storage.Model.TemplateType.CorrespondenceFreeForm ||
                template.TemplateType == VelteVik.Data.Storage.Model.TemplateType.CorrespondenceDocument ||
                template.TemplateType == VelteVik.Data.Storage.Model.TemplateType.CorrespondenceFolder)
            {
                var viewModel = new LorneRo.Shared.ViewModel.ProjectMemoViewModel(app, _projectStateContainer);
                viewModel.Template = template;

                viewModel.BuildSectionFields();

                return viewModel.TemplatedItem;
            }
            else
            {
                var viewModel = new LorneRo.Shared.ViewModel.ProjectFormViewModel(app, _projectStateContainer);
                viewModel.Template = template;

                viewModel.BuildSectionFields();

                return viewModel.TemplatedItem;
            }
        }
    }
}
