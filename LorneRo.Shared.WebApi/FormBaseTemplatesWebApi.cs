/*
 * Lists existing entities made from the same draft template as the one named in the
 * draft_template_id query parameter, for the /form_base.json, /actions.json, /forms.json and
 * /memos.json routes. It resolves the latest published template, gathers the ids of all templates
 * that share its DraftTemplateId, and reads the register that matches the template's
 * BaseFormClassType. Deleted items and items open in the app are dropped. The rest are sorted and
 * returned as a JSON array of id, name, sequence number and template name.
 */
using VelteVik.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    // /actions.json
    // /forms.json
    // /memos.json
    public class FormBaseTemplatesWebApi : WebApiBase
    {
        private VelteVik.Data.Storage.IProjectStateContainer _projectStateContainer;

        public FormBaseTemplatesWebApi(
            VelteVik.Data.Storage.IProjectStateContainer projectStateContainer)
            : base("^/form_base.json(?<queryString>\\?.+){0,1}$")
        {
            _projectStateContainer = projectStateContainer;
            this.AddAlternateUriRegex("^/actions.json(?<queryString>\\?.+){0,1}$");
            this.AddAlternateUriRegex("^/forms.json(?<queryString>\\?.+){0,1}$");
            this.AddAlternateUriRegex("^/memos.json(?<queryString>\\?.+){0,1}$");
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var formBases = new List<VelteVik.Data.Storage.Model.IFormBase>();

            // The query value is passed on as the id given to GetLatestPublishedTemplate.
            int templateId = Convert.ToInt32(request.QueryParam("draft_template_id"));

            var template = _projectStateContainer.CoreStateContainer
                .GetLatestPublishedTemplate(templateId);

            var app = LorneRo.Shared.ViewModel.Container.Get<LorneRo.Shared.ViewModel.IApp>();

            // Ids of forms currently open in the app are excluded from the list; when OpenFormList
            // is null an empty list is used, so nothing is excluded.
            var openFormIds =
                app.OpenFormList?.Select(a => a.Id) ??
                new List<int>();

            if (template == null)
            {
                // Returns NotFound when no published template resolves for the id.
                return WebApiResponse.NotFound();
            }

            // Matching on DraftTemplateId lets items made under any template that shares it into
            // the list, not only items made under the resolved template.
            var allowedTemplateIds = _projectStateContainer.CoreStateContainer.GetTemplates()
                .Where(item => item.DraftTemplateId == template.DraftTemplateId)
                .Select(item => item.Id).ToList();

            // If this form supports linking to actions, present this type of form too
            if (template.BaseFormClassType == typeof(VelteVik.Data.Storage.Model.ApeAction))
            {
                formBases.AddRange(_projectStateContainer
                    .GetActions()
                    .Where(a => allowedTemplateIds.Contains(a.TemplateId)).OfType<VelteVik.Data.Storage.Model.IFormBase>());
            }
            else if(template.BaseFormClassType == typeof(VelteVik.Data.Storage.Model.Memo))
            {
                formBases.AddRange(_projectStateContainer
                    .GetMemos()
                    .Where(a => allowedTemplateIds.Contains(a.TemplateId)).OfType<VelteVik.Data.Storage.Model.IFormBase>());
            }
            else if(template.BaseFormClassType == typeof(VelteVik.Data.Storage.Model.Form))
            {
                // Only these three base class types add items; any other type leaves the list
                // empty, and the response is "[]".
                formBases.AddRange(_projectStateContainer
                    .GetForms()
                    .Where(a => allowedTemplateIds.Contains(a.TemplateId)).OfType<VelteVik.Data.Storage.Model.IFormBase>());
            }

            // Sorts by SequenceNumber descending, with null treated as Int32.MaxValue so
            // unnumbered items come first. Ties go newest ClientCreatedAt first; sequences 3,
            // null, 7 come out as null, 7, 3. template_name always comes from the resolved
            // template.
            var projected = formBases.Where(a => !((a as VelteVik.Data.Storage.Model.EntityRoot).IsDeleted) && !openFormIds.Contains(a.Id))
                .OrderByDescending(a => a.SequenceNumber ?? Int32.MaxValue)
                .ThenByDescending(a => a.ClientCreatedAt)
                .Select(a => new { id = a.Id, name = a.Name, sequence_number = a.SequenceNumber, meta = new { template_name = template.Name } });

            return new WebApiResponse { Body = projected.AsJson() };
        }        
    }
}
