/*
 * Reports what the current user may do with a template or a form that is linked from elsewhere:
 * edit, create, attach and view. The templates route and the base_forms route share one handler
 * and each takes a numeric id that may be negative. A form's answer depends on the form and on its
 * template, while a template's answer depends only on the template. An id that resolves to nothing
 * gives a not-found response.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using System;

namespace LorneRo.Shared.WebApi
{
    public class PermissionsWhenLinkedWebApi : WebApiBase
    {
        protected class PermissionsWhenLinked
        {
            [JsonProperty("can_edit")]
            public bool CanEdit { get; set; }

            [JsonProperty("can_create")]
            public bool CanCreate { get; set; }

            [JsonProperty("can_attach")]
            public bool CanAttach { get; set; }

            [JsonProperty("can_view")]
            public bool CanView { get; set; }
        }

        LorneRo.Shared.ViewModel.IApp _app;

        /// <summary>
        /// The app is fetched from the container on first use and then cached in _app.
        /// </summary>
        protected LorneRo.Shared.ViewModel.IApp App
        {
            get { return _app = _app ?? Container.Get<LorneRo.Shared.ViewModel.IApp>(); }
        }

        private IProjectStateContainer _projectStateContainer;
        public PermissionsWhenLinkedWebApi(IProjectStateContainer projectStateContainer): 
            base("/templates/(?<id>-{0,1}\\d+)/permissions_when_linked")
        {
            AddAlternateUriRegex("/base_forms/(?<id>-{0,1}\\d+)/permissions_when_linked");
            _projectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            int id = Convert.ToInt32(request.Param("id"));
            PermissionsWhenLinked response = null;
            // Because the constructor registers only these two patterns, any URL that does not
            // start with /base_forms/ is handled as a template request.
            if (request.Url.StartsWith("/base_forms/"))
            {
                IFormBase baseForm = _projectStateContainer.GetFormBaseById(id);
                if (baseForm != null)
                {
                    response = PermissionsForForm(baseForm);
                }
            }
            else
            {
                Template template = _projectStateContainer.CoreStateContainer.Templates.GetById(id);
                if (template != null)
                {
                    response = PermissionsForTemplate(template);
                }
            }

            if (response != null)
            {
                return new WebApiResponse { Body = response.AsJson() };
            }

            return WebApiResponse.NotFound();
        }

        /// <summary>
        /// For a template, edit and view are always true. Attach needs the template to be among the
        /// user's allowed templates, and create also needs it to be active, so an allowed but
        /// inactive template gives can_create false and can_attach true.
        /// </summary>
        protected PermissionsWhenLinked PermissionsForTemplate(Template template)
        {
            return new PermissionsWhenLinked
            {
                CanEdit = true,
                CanCreate = CanAccessTemplate(template) && template.IsActive,
                CanAttach = CanAccessTemplate(template),
                CanView = true
            };
        }

        /// <summary>
        /// Create and attach are judged against the form's template, found by TemplateId, in the
        /// same way as for a template. Edit depends on the form itself.
        /// </summary>
        protected PermissionsWhenLinked PermissionsForForm(IFormBase baseForm)
        {
            Template template = _projectStateContainer.CoreStateContainer.Templates.GetById(baseForm.TemplateId);
            return new PermissionsWhenLinked
            {
                CanEdit = CanAccessForm(baseForm),
                CanCreate = CanAccessTemplate(template) && template.IsActive,
                CanAttach = CanAccessTemplate(template),
                CanView = true
            };
        }

        protected bool CanAccessTemplate(int templateId)
        {
            return CanAccessTemplate(_projectStateContainer.CoreStateContainer.Templates.GetById(templateId));
        }

        /// <summary>
        /// A null template gives false. Otherwise access means the template's id is in the set of
        /// templates allowed for the app's current user.
        /// </summary>
        protected bool CanAccessTemplate(Template template)
        {
            if (template == null)
            {
                return false;
            }
            return _projectStateContainer.GetAllowedTemplatesForUser(App.CurrentUser).Contains(template.Id);
        }

        /// <summary>
        /// A closed form is never editable. An open form is editable only when the current user
        /// owns it or created it.
        /// </summary>
        protected bool CanAccessForm(IFormBase baseForm)
        {
            if (baseForm == null)
            {
                return false;
            }
            return !baseForm.IsClosed && App.CurrentUser.OwnsOrCreatedForm(baseForm);
        }
    }
}
