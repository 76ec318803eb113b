/*
 * Holds organisation-wide settings such as image limits, feature switches, a polling interval and
 * text templates for email subjects, email bodies and PDF file names, and expands those templates
 * for one form. Each of the three public Process methods passes one stored template to
 * ProcessTemplate. ProcessTemplate looks up the form's published template, WBS item and owner in
 * the project state and replaces %{Key} placeholders with the values it finds. The PDF variant
 * also runs the result through ToSafeFileName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
    public class Organisation : EntityRoot
    {

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("time_zone")]
        public string TimeZone { get; set; }

        /// <summary>
        /// Both image dimension bounds default to 1024 and the compression percentage defaults to
        /// 90.
        /// </summary>
        [JsonProperty("min_image_dimension")]
        public int MinImageDimension { get; set; } = 1024;
        [JsonProperty("max_image_dimension")]
        public int MaxImageDimension { get; set; } = 1024;
        [JsonProperty("image_compression_percentage")]
        public int ImageCompressionPercentage { get; set; } = 90;

        [JsonProperty("email_subject_template")]
        public string EmailSubjectTemplate { get; set; }

        [JsonProperty("email_content_template")]
        public string EmailContentTemplate { get; set; }

        [JsonProperty("pdf_file_name_template")]
        public string PdfFileNameTemplate { get; set; }

        [JsonProperty("default_client_polling_interval")]
        public int DefaultClientPollingInterval { get; set; }

        /// <summary>
        /// JsonIgnore keeps this setting out of JSON. It defaults to 20971520 bytes, which is 20 ×
        /// 1024 × 1024.
        /// </summary>
        [JsonIgnore]
        public int MaxAttachmentSizeBytes { get; set; } = 20971520;

        [JsonProperty("max_images_per_form")]
        public int MaxImagesPerForm { get; set; }

        [JsonProperty("api_available")]
        public bool ApiAvailable { get; set; }

        [JsonProperty("api_enabled")]
        public bool ApiEnabled { get; set; }

        [JsonProperty("site_assistant_enabled")]
        public bool SiteAssistantEnabled { get; set; }

        [JsonProperty("api_key")]
        public string ApiKey { get; set; }

        [JsonProperty("lock_companies")]
        public bool LockCompanies { get; set; }

        [JsonProperty("memos_disabled")]
        public bool MemosDisabled { get; set; }

        [JsonProperty("custom_filters_enabled")]
        public bool CustomFiltersEnabled { get; set; }

        [JsonProperty("prevent_duplication")]
        public bool PreventDuplication { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.Organisation;
        }

        public string ProcessEmailSubjectTemplate(User currentUser, IProjectStateContainer project, IFormBase form)
        {
            return this.ProcessTemplate(this.EmailSubjectTemplate, currentUser, project, form);
        }

        public string ProcessEmailContentTemplate(User currentUser, IProjectStateContainer project, IFormBase form)
        {
            return this.ProcessTemplate(this.EmailContentTemplate, currentUser, project, form);
        }

        public string ProcessPdfFileNameTemplate(User currentUser, IProjectStateContainer project, IFormBase form)
        {
            // Only the file name variant passes the expanded text through ToSafeFileName; the
            // email variants return it as is.
            return this.ProcessTemplate(this.PdfFileNameTemplate, currentUser, project, form).ToSafeFileName();
        }

        protected string ProcessTemplate(string templateString, User currentUser, IProjectStateContainer project, IFormBase form)
        {
            // A null, empty or whitespace-only template comes back unchanged, with null turned
            // into an empty string, and no project lookups are made.
            if (string.IsNullOrWhiteSpace(templateString))
            {
                return templateString ?? string.Empty;
            }

            // Each lookup can return null. The dictionary below then uses a fallback such as "0",
            // "NoWBS", "NoName" or "???" where one is given, and null everywhere else.
            var template = project.CoreStateContainer.GetLatestPublishedTemplate(form?.TemplateId);
            var wbs = project.WorkBreakdownStructureItems.GetById(form?.WbsItemId);
            var owner = project.CoreStateContainer.Users.GetById(form?.OwnedByUserId);
            // The form type label comes from the DisplayAttribute on the form's runtime class, and
            // "???" is used when the class has none.
            var formType = form.GetType().GetTypeInfo().GetCustomAttributes().OfType<DisplayAttribute>().FirstOrDefault();
            var substitutions = new Dictionary<string, string>
            {
                {"ProjectNumber", project.Project.JobNumber},
                {"ProjectName", project.Project.Name},
                {"TemplateName", template?.Name},
                {"SequenceNumber", form?.SequenceNumber.ToString()},
                {"DateRaised", form?.DateRaised.ToString("dd MMM yyyy")},
                {"WBSNumber", wbs?.Number ?? "0"},
                {"WBSName", wbs?.Name ?? "NoWBS"},
                {"Name", form?.Name ?? "NoName"},
                {"OwnerName", owner?.Name},
                {"UniqueId", form?.Id.ToString()},
                {"FormType", formType?.Name ?? "???"},
                {"CurrentUserName", currentUser?.Name},
            };

            // Example: "%{ProjectNumber}-%{SequenceNumber}" with job number J1 and sequence 7
            // gives "J1-7". A null value removes its placeholder, because string.Replace treats a
            // null replacement as empty. Placeholders whose keys are not in the dictionary stay as
            // written.
            substitutions.ToList().ForEach(item =>
            {
                templateString = templateString.Replace("%{" + item.Key + "}", item.Value);
            });

            return templateString;
        }
    }
}
