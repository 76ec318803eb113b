namespace VelteVik.Data.Storage.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VelteVik.Common;
    using VelteVik.Data.Extensions;
    using VelteVik.Data.Storage.DbModel;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public abstract class FormBase<TEntity, TDbEntity> : LazyEntityRoot<TEntity, TDbEntity>, IFormBase
        where TEntity : EntityRoot, new()
        where TDbEntity : DbEntity<TEntity>, new()
    {
        /// <summary>
        /// Needed for deserialization though it isn't used. Deserialization fails without a default constructor.
        /// </summary>
        protected FormBase()
        {
        }

        [JsonProperty("type")]
        [JsonAlwaysEmit]
        public string Type { get; set; }

        [JsonProperty("template_id")]
        public int TemplateId { get; set; }

        [JsonProperty("project_id")]
        [JsonAlwaysEmit]
        public int ProjectId { get; set; }

        [ServerManaged]
        [JsonProperty("sequence_number")]
        public int? SequenceNumber { get; set; }

        [JsonProperty("wbs_item_id")]
        public int? WbsItemId { get; set; }

        [ServerManaged]
        [JsonProperty("wbs_item_number")]
        public string WbsItemNumber { get; set; }

        [ServerManaged]
        [JsonProperty("wbs_project_id")]
        public int? WbsProjectId { get; set; }

        [ServerManaged]
        [JsonProperty("wbs_item_description")]
        public string WbsItemDescription { get; set; }

        [ServerManaged]
        [JsonProperty("created_by_user_id")]
        public int CreatedByUserId { get; set; }

        [JsonProperty("owned_by_user_id")]
        public int OwnedByUserId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("date_raised")]
        public DateTime DateRaised { get; set; }

        /// <summary>
        /// Gets the status text, determined by the current action.
        /// </summary>
        [JsonIgnore]
        public abstract string StatusText { get; }

        [JsonIgnore]
        public bool IsClosed => ClosedReason != ClosedReason.NotClosed || StatusText.ToUpper() == "CLOSED";

        [JsonProperty("client_created_at")]
        [JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset ClientCreatedAt { get; set; }

        [JsonProperty("client_updated_at")]
        [JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset ClientUpdatedAt { get; set; }

        [JsonIgnore]
        public abstract bool IsDraft { get; }

        /// <summary>
        /// Gets the root level field count that show within the done/pending/closed cards
        /// </summary>
        [JsonIgnore]
        public int RootFieldCount
        {
            get
            {
                // Computed once and cached, so later changes to Sections do not change the count.
                // Only top-level section fields are counted, not row columns.
                if (!this._rootFieldCount.HasValue)
                {
                    this._rootFieldCount = this.Sections.Values.Sum(s => s.Fields.Count);
                }

                return this._rootFieldCount.Value;
            }
        }

        /// <summary>
        /// Gets or sets a CustomFilterValue collection stored as JSON in the CustomFilterValuesJson property.
        /// </summary>
        [JsonIgnore]
        public List<CustomFilterValue> CustomFilterValues { get => this.CustomFilterValuesJson.FromJson<List<CustomFilterValue>>(); protected set => this.CustomFilterValuesJson = value.AsJson(); }

        /// <summary>
        /// Gets or sets a JSON representation of <see cref="CustomFilterValues"/>.
        /// </summary>
        [ServerManaged]
        public string CustomFilterValuesJson { get; set; }

        [JsonProperty("closed_reason")]
        public ClosedReason ClosedReason { get; set; } = ClosedReason.NotClosed;

        [JsonProperty("form_sections")]
        public EntityContainer<FormSection> Sections { get; set; } = new EntityContainer<FormSection>();

        [JsonProperty("image_associations")]
        public EntityContainer<ImageAssociation> ImageAssociations { get; set; } = new EntityContainer<ImageAssociation>();

        protected override void ReKeyOverride()
        {
            base.ReKeyOverride();
            // A rekeyed form drops its server-managed SequenceNumber rather than carrying it to
            // the new key.
            SequenceNumber = null;
        }

        /// <summary>
        /// Sets a field value by finding the field matching a predicate.
        /// </summary>
        /// <param name="template">The template containing the field.</param>
        /// <param name="predicate">The predicate which uniquely identifies the field.</param>
        /// <param name="value">The value to set.</param>
        public void SetFieldValue(Template template, Func<TemplateSectionFieldBase, bool> predicate, string value)
        {
            // The first template field matching the predicate wins, so the predicate should match
            // one field.
            var templateField = template.Sections
                                        .GetItems()
                                        .SelectMany(item => item.Fields.GetItems())
                                        .ToList()
                                        .FirstOrDefault(item => predicate(item));

            if (templateField != null)
            {
                // The form field is matched by the template field's ID; nothing is set when either
                // side is missing.
                var field = Sections.GetItems().SelectMany(item => item.Fields.GetItems()).ToList().FirstOrDefault(item => item.FieldId == templateField.Id);

                if (field != null)
                {
                    field.Value = value;

                    // Name-type fields are mirrored into Name so the two stay in step.
                    if (templateField.FieldType == FieldBase.FieldTypes.FT_NAME)
                    {
                        Name = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value of a field using the predicate to find the template field and then finding the form field by its ID.
        /// </summary>
        /// <param name="template">The template containing the field.</param>
        /// <param name="predicate">The predicate used to find the field.</param>
        /// <returns>The value of the field, or null if the field is not found.</returns>
        public string GetFieldValue(Template template, Func<TemplateSectionFieldBase, bool> predicate)
        {
            var templateField = template.Sections
                                        .GetItems()
                                        .SelectMany(item => item.Fields.GetItems())
                                        .ToList()
                                        .FirstOrDefault(item => predicate(item));

            // Name-type fields are read from Name, matching what SetFieldValue writes.
            return templateField == null
                ? null
                : templateField.FieldType == FieldBase.FieldTypes.FT_NAME
                    ? Name
                    : this.GetFieldValue(field => field.FieldId == templateField.Id);
        }

        /// <summary>
        /// Gets the value of a field without going through the template.
        /// </summary>
        /// <param name="predicate">The predicate used to identify the form field.</param>
        /// <returns>The value of the field, or null if the field is not found.</returns>
        public string GetFieldValue(Func<FormSectionField, bool> predicate)
        {
            var field = this.GetField(predicate);

            return field?.Value;
        }

        /// <summary>
        /// Gets a field from the form using the template and then searching for the matching field.
        /// </summary>
        /// <param name="template">The template containing the form field.</param>
        /// <param name="predicate">Identifies the template field.</param>
        /// <returns>The form field matching the template field, or null if not found.</returns>
        public FormSectionField GetField(Template template, Func<TemplateSectionFieldBase, bool> predicate)
        {
            var templateField = template.Sections
                                        .GetItems()
                                        .SelectMany(item => item.Fields.GetItems())
                                        .ToList()
                                        .FirstOrDefault(item => predicate(item));

            return templateField == null
                ? null
                : this.GetField(field => field.FieldId == templateField.Id);
        }

        /// <summary>
        /// Gets a form field using a predicate to search the fields.
        /// </summary>
        /// <param name="predicate">An predicate used to find the form field.</param>
        /// <returns>The field matching the predicate, or null if there is no match.</returns>
        public FormSectionField GetField(Func<FormSectionField, bool> predicate)
        {
            // Searches only top-level section fields, not row column values.
            return this.Sections
                       .GetItems()
                       .SelectMany(item => item.Fields.GetItems())
                       .ToList()
                       .FirstOrDefault(item => predicate(item));
        }

        /// <summary>
        /// Copies the WBS item information into the form (denormalizes it) using the <paramref name="state"/> to find the WBS
        /// field to read from.
        /// </summary>
        /// <param name="state">The core state container is read from to find the template corresponding to the form (by its ID).</param>
        protected void CopyWbsDetailsToForm(StateContainerBase state)
        {
            // Any other container type passes null, so only an already cached field can be found.
            var fieldId = this.GetWbsTemplateField(state as ProjectStateContainer)?.Id;

            this.CopyWbsDetailsToForm(fieldId);
        }

        /// <summary>
        /// Copies the WBS item information into the form (denormalizes it).
        /// </summary>
        /// <param name="fieldId">A form field ID whose JSON value holds the WBS item.</param>
        protected void CopyWbsDetailsToForm(int? fieldId)
        {
            // Without a WBS template field the stored WBS values stay untouched; they are cleared
            // only below.
            if (!fieldId.HasValue)
            {
                return;
            }

            var field = this.GetField(item => item.FieldId == fieldId);
            // A missing field or an empty JsonValue leads to the clearing branch.
            var deserializedField = string.IsNullOrEmpty(field?.JsonValue) ? null : JsonConvert.DeserializeObject(field?.JsonValue);

            // Only a JSON object is read; arrays and scalars also clear the values.
            if(deserializedField is JObject wbsField)
            {
                // A missing project_id keeps the previous WbsProjectId.
                this.WbsProjectId = wbsField.Value<int?>("project_id") ?? this.WbsProjectId;
                this.WbsItemNumber = wbsField.Value<string>("number");
                // For example, number "2.1", name "Piling" and project_number "P7" give "P7.2.1
                // Piling". With number and name both missing the text is a single space.
                this.WbsItemDescription = $"{wbsField.Value<string>("number")} {wbsField.Value<string>("name")}";
                var projectNumber = wbsField.Value<string>("project_number");

                if (!string.IsNullOrWhiteSpace(projectNumber))
                {
                    this.WbsItemDescription = projectNumber + "." + this.WbsItemDescription; 
                }
            }
            else // clear out the values
            {
                this.WbsProjectId = null;
                this.WbsItemDescription = null;
                this.WbsItemNumber = null;
            }
        }

        /// <summary>
        /// Gets the template field for the WBS item field.
        /// </summary>
        /// <param name="state">The state containing the templates in which to search for the field.</param>
        /// <returns>The WBS item field, or null if the template does not contain the field.</returns>
        protected TemplateSectionFieldBase GetWbsTemplateField(ProjectStateContainer state)
        {
            // Static fields of a generic class exist once per closed type, so this cache is shared
            // by every form of that type and keyed only by TemplateId. A template with no WBS
            // field caches null and is never searched again. When the template is not found,
            // nothing is cached and the lookup runs on every call.
            if (!TemplateIdToWBSTemplateField.TryGetValue(this.TemplateId, out var field))
            {
                var template = state?.CoreStateContainer?.GetTemplates()?.FirstOrDefault(item => item.Id == this.TemplateId);

                if (template != null)
                {
                    // Sections are read only while the template is materialized, and it is
                    // dematerialized again straight after.
                    template.Materialize();
                    
                    var templateField = template
                                    .Sections
                                    .GetItems()
                                    .SelectMany(item => item.Fields.GetItems())
                                    .ToList()
                                    .FirstOrDefault(f => f.FieldType == FieldBase.FieldTypes.FT_WBS_ITEM);
                    TemplateIdToWBSTemplateField[this.TemplateId] = field = templateField;

                    // pop it out now to save memory in state
                    template.Dematerialize();
                }
            }

            return field;
        }

        /// <summary>
        /// Holds the WBS template field per template ID, once per closed generic type; null entries
        /// mean the template has no such field.
        /// </summary>
        private static Dictionary<int, TemplateSectionFieldBase> TemplateIdToWBSTemplateField = new Dictionary<int, TemplateSectionFieldBase>();

        private static Dictionary<int, List<CustomFilterInfo>> TemplateIdToCustomFilterInfo = new Dictionary<int, List<CustomFilterInfo>>();

        public IEnumerable<Tuple<TemplateSectionFieldBase, FormFieldBase>> AllFieldsAndColumns(Template template)
        {
            // A lookup allows duplicate IDs and returns an empty sequence for unknown ones, so the
            // template part of a pair is null when the form holds an ID the template lacks.
            var templateFieldLookup = template.GetAllFieldsAndColumns().ToLookup(item => item.Id);
            foreach(var section in this.Sections.GetItems())
            {
                foreach(var field in section.Fields.GetItems())
                {
                    // Each field is yielded before its row columns, in section, row and column
                    // order.
                    yield return Tuple.Create(templateFieldLookup[field.FieldId].FirstOrDefault(), (FormFieldBase)field);
                    
                    foreach(var row in (field.FieldValueRows?.GetItems()) ?? Enumerable.Empty<FormSectionFieldRow>())
                    {
                        foreach(var column in (row.ColumnValues?.GetItems()) ?? Enumerable.Empty<FormSectionFieldRowField>())
                        {
                            yield return Tuple.Create(templateFieldLookup[column.FieldId].FirstOrDefault(), (FormFieldBase)column);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the custom filter values from the formula fields of the form's template.
        /// </summary>
        /// <param name="state">The state containing the templates.</param>
        protected void UpdateCustomFilterValues(StateContainerBase state)
        {
            // Cached per TemplateId like the WBS field. An empty list is cached for templates with
            // no labelled formula fields.
            if (!TemplateIdToCustomFilterInfo.TryGetValue(this.TemplateId, out var customFilterInfos))
            {
                // pop out the templates
                var template = (state as ProjectStateContainer)?.CoreStateContainer?.GetTemplates()?.FirstOrDefault(item => item.Id == this.TemplateId);

                if (template != null)
                {
                    template.Materialize();
                    // Only formula fields that carry a custom filter label contribute values.
                    TemplateIdToCustomFilterInfo[this.TemplateId] = customFilterInfos = template.Sections.GetItems()
                                                                                                     .SelectMany(section => section.Fields.GetItems())
                                                                                                     .Where(field => field.ControlType == FieldBase.ControlTypes.CT_FORMULA && field.CustomFilterLabelId.HasValue)
                                                                                                     .Select(field => new CustomFilterInfo { FieldId = field.Id, LabelId = field.CustomFilterLabelId.Value})
                                                                                                     .ToList();

                    // pop it out now to save memory in state
                    template.Dematerialize();
                }
            }

            // When there is nothing to compute, the existing CustomFilterValues are left as they
            // are, not cleared.
            if (customFilterInfos != null && customFilterInfos.Any())
            {
                // A label whose field is absent from the form gets a null Value.
                var filterValues = customFilterInfos.Select(info => new CustomFilterValue { LabelId = info.LabelId, Value = this.GetFieldValue(field => field.FieldId == info.FieldId) }).ToList();
                this.CustomFilterValues = filterValues;
            }
        }

        private class CustomFilterInfo
        {
            public int FieldId { get; set; }
            public int LabelId { get; set; }
        }

        int? _rootFieldCount;
    }
}
