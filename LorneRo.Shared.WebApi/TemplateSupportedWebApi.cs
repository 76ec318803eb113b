/*
 * Answers GET requests that ask whether a template supports an action, replying with a supported
 * flag from ApeCapabilities. Draft templates are checked through their latest published version.
 */
using System;
using VelteVik.Common;
using VelteVik.Data.Storage;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public class TemplateSupportedWebApi : WebApiBase
    {
        private IProjectStateContainer _projectStateContainer;

        /// <summary>
        /// Ids may be negative. The alternate pattern adds an entity prefix before a colon, and
        /// with that prefix the id is read as a form id.
        /// </summary>
        public TemplateSupportedWebApi(IProjectStateContainer projectStateContainer) : base(@"/templates/(?<id>-{0,1}\d+)/supported/(?<action>.*)")
        {
            AddAlternateUriRegex(@"/templates/(?<entity>[^:]*?):(?<id>-{0,1}\d+)/supported/(?<action>.*)");

            _projectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var templateId = Convert.ToInt32(request.Param("id"));
            var action = request.Param("action").ToEnum<ApeCapabilitiesAction>();

            if (!String.IsNullOrEmpty(request.Param("entity")))
            {
                // The form id is replaced here by that form's template id.
                templateId = _projectStateContainer.GetFormBaseById(templateId).TemplateId;
            }

            var template = _projectStateContainer.CoreStateContainer.Templates.GetById(templateId);

            if (template.Type == "DraftTemplate")
            {
                template = _projectStateContainer.CoreStateContainer.GetLatestPublishedTemplate(template.Id);
            }

            // .Result blocks until the capability check finishes.
            var supported = ApeCapabilities.SupportsTemplate(template, action, true).Result;

            return new WebApiResponse
            {
                Body = new { supported = supported }.AsJson()
            };
        }
    }
}
