/*
 * Describes what can be sent along with a form's PDF: the form's own file attachments and the
 * forms linked to it, each flagged by the project state container as downloaded or not. The
 * handler loads the form by the numeric id in the route, where a negative id also matches, and
 * then looks up the form's template. It gives both to the form's templated item view model before
 * asking it for attachments and linked forms. Both lists are sorted by name and serialized with
 * Newtonsoft.Json, so the JsonProperty names are used as keys.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    public class FormAttachmentsWebApi : WebApiBase
    {
        private IApp _app;
        private IProjectStateContainer _projectStateContainer;
        public FormAttachmentsWebApi(IProjectStateContainer projectStateContainer)
            : base("/base_forms/attachments/(?<id>-{0,1}\\d+).json")
        {
            _app = Container.Get<IApp>();
            _projectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            int id = Convert.ToInt32(request.Param("id"));
            IFormBase form = _projectStateContainer.GetFormBaseById(id);
            Template template = _projectStateContainer.CoreStateContainer.Templates.GetById(form.TemplateId);
            // Template and Form are set on this view model before the attachment and linked-form
            // queries below, which run on the same instance.
            var viewModel = _projectStateContainer.GetTemplatedItemViewModelForForm(form);
            viewModel.Template = template;
            viewModel.Form = form;
            List<SendPdfAttachmentResponseData> fileAttachments = viewModel.GetFileAttachments()
                .Select(t => new SendPdfAttachmentResponseData
                {
                    Id = t.Id.ToString(),
                    Name = t.Name,
                    Size = t.ContentLength.ToString(),
                    IsDownloaded = _projectStateContainer.CheckAttachment(t)
                })
                .OrderBy(t => t.Name)
                .ToList();
            // Linked forms carry no size, so Size is an empty string. Their name comes from the
            // view model's PDF naming, and the downloaded check looks for the form's PDF.
            List<SendPdfAttachmentResponseData> linkedForms = viewModel.GetLinkedForms()
                .Select(t => new SendPdfAttachmentResponseData
                {
                    Id = t.Id.ToString(),
                    Name = viewModel.PdfNameForItem(t),
                    Size = "",
                    IsDownloaded = _projectStateContainer.CheckBaseFormPdf(t)
                })
                .OrderBy(t => t.Name)
                .ToList();

            SendPdfResponseData response = new SendPdfResponseData
            {
                Name = form.Name,
                LinkedForms = linkedForms,
                FileAttachments = fileAttachments
            };

            return new WebApiResponse { Body = JsonConvert.SerializeObject(response) };
        }
    }
    /// <summary>
    /// The top-level JSON body holds the form name and the two lists under snake_case keys.
    /// </summary>
    public class SendPdfResponseData
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("linked_forms")]
        public List<SendPdfAttachmentResponseData> LinkedForms { get; set; }
        [JsonProperty("file_attachments")]
        public List<SendPdfAttachmentResponseData> FileAttachments { get; set; }
    }
    /// <summary>
    /// An entry in either list. Id and Size are sent as strings, so a file with a ContentLength of
    /// 2048 appears as "2048".
    /// </summary>
    public class SendPdfAttachmentResponseData
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("size")]
        public string Size { get; set; }
        [JsonProperty("isDownloaded")]
        public bool IsDownloaded { get; set; }
    }
}
