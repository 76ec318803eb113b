/*
 * Holds the settings shared by template fields and table columns: uuid, linked list, template and
 * reporting field ids, limits, formulas and action prefills, each under its snake_case JSON name.
 * Nullable ids and limits stay null when unset. Two helpers turn the uuid and the inherited
 * Details into the forms other code reads.
 */
using System;
using System.Collections.Generic;
using VelteVik.Common;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// The members template fields and table columns share.
    /// </summary>
    public abstract class TemplateSectionFieldBase : FieldBase
    {
        [JsonProperty("uuid")]
        public Guid Uuid { get; set; }

        /// <summary>
        /// Read and written through ObjectJsonConverter instead of the default object mapping.
        /// </summary>
        [JsonProperty("action_prefills")]
        [JsonConverter(typeof(ObjectJsonConverter))]
        public ActionPrefill ActionPrefills { get; set; }

        [JsonProperty("answers")]
        public List<string> Answers { get; set; }

        [JsonProperty("approver_type_id")]
        public int? ApproverTypeId { get; set; }

        [JsonProperty("auto_popup_action_on")]
        public string AutoPopupActionOn { get; set; }

        /// <summary>
        /// A string property handled by RawJsonConverter rather than as an ordinary JSON string.
        /// </summary>
        [JsonProperty("compiled_formula")]
        [JsonConverter(typeof(RawJsonConverter))]
        public string CompiledFormula { get; set; }

        [JsonProperty("custom_filter_label_id")]
        public int? CustomFilterLabelId { get; set; }

        /// <summary>
        /// Starts empty, so a field without associations still has a container to add to.
        /// </summary>
        [JsonProperty("diagram_associations")]
        public EntityContainer<DiagramAssociation> DiagramAssociations { get; set; } = new EntityContainer<DiagramAssociation>();

        [JsonProperty("draft_action_template_id")]
        public int? DraftActionTemplateId { get; set; }

        [JsonProperty("file_attachment_limit")]
        public int? FileAttachmentLimit { get; set; }

        [JsonProperty("inline_image_limit")]
        public int? InlineImageLimit { get; set; }

        [JsonProperty("linked_draft_template_id")]
        public int? LinkedDraftTemplateId { get; set; }

        [JsonProperty("merge_field_override")]
        public string MergeFieldOverride { get; set; }

        [JsonProperty("organisation_list_id")]
        public int? OrganisationListId { get; set; }

        [JsonProperty("parse_tree")]
        public string ParseTree { get; set; }

        [JsonProperty("permitted_answers")]
        public string PermittedAnswers { get; set; }

        [JsonProperty("sample_value_override")]
        public string SampleValueOverride { get; set; }

        [JsonProperty("show_timestamp")]
        public bool? ShowTimestamp { get; set; }

        [JsonProperty("standard_project_list_id")]
        public int? StandardProjectListId { get; set; }

        [JsonProperty("template_reporting_field_id")]
        public int? TemplateReportingFieldId { get; set; }

        [JsonProperty("timepicker_interval")]
        public int? TimepickerInterval { get; set; }

        /// <summary>
        /// The uuid in the form the template's cell dependencies use as keys.
        /// </summary>
        public string UuidAsString()
        {
            // Guid.ToString gives the 36-character hyphenated lowercase form, so keys only match
            // when they are stored in that same form.
            return Uuid.ToString();
        }

        /// <summary>
        /// Details holding a JSON array (one entry per table row), as an array.
        /// </summary>
        public string[] DetailsAsArray()
        {
            // Details must be a JSON array of strings: "[\"a\",\"b\"]" gives two entries and the
            // literal null gives null. A null Details, or text that is not such an array, throws.
            return JsonConvert.DeserializeObject<string[]>(Details);
        }
    }
}
