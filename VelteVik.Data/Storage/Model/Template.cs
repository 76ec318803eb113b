/*
 * Template holds a template's type, version flags, sections and reporting fields, each mapped to a
 * JSON key by attribute. Helper members derive three things from that data: the class of items a
 * template produces, a flat walk over all fields and table columns, and a lookup of cell
 * dependencies. TemplateLazyEntityRootBind handles copying between instances and database rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class Template : LazyEntityRoot<Template, DbTemplate>
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("template_type")]
        public TemplateType TemplateType { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("published_version")]
        public int PublishedVersion { get; set; }

        [JsonProperty("draft_template_id")]
        public int? DraftTemplateId { get; set; }

        [JsonProperty("active")]
        public bool IsActive { get; set; }

        [JsonProperty("lock_by_approval")]
        public bool LockByApproval { get; set; }

        [JsonProperty("prevent_duplication")]
        public bool PreventDuplication { get; set; }

        /// <summary>
        /// Nullable, so missing, false and true are three distinct states, and FormImagesEnabled
        /// folds the first two together.
        /// </summary>
        [JsonProperty("disable_form_image_associations")]
        public bool? FormImagesDisabled { get; set; }

        [JsonProperty("capabilities")]
        public List<string> Capabilities { get; set; }

        [JsonProperty("cell_dependencies")]
        [JsonConverter(typeof(ObjectJsonConverter))]
        public Dictionary<string, List<string>> CellDependencies { get; set; }

        [JsonProperty("template_file")]
        public TemplateFile TemplateFile { get; set; }

        /// <summary>
        /// Sections and ReportingFields start as empty containers, so a new Template can be walked
        /// by GetAllFieldsAndColumns without a null check.
        /// </summary>
        [JsonProperty("sections")]
        public EntityContainer<TemplateSection> Sections { get; set; } = new EntityContainer<TemplateSection>();

        [JsonProperty("template_reporting_fields")]
        public EntityContainer<TemplateReportingField> ReportingFields { get; set; } = new EntityContainer<TemplateReportingField>();

        /// <summary>
        /// True unless FormImagesDisabled is exactly true; null and false both enable images.
        /// </summary>
        [JsonIgnore]
        public bool FormImagesEnabled => FormImagesDisabled != true;

        /// <summary>
        /// Gets the class of the items made from this template (action, memo or form), or null for other template types.
        /// </summary>
        [JsonIgnore]
        public Type BaseFormClassType => TemplateTypeToFormClassType(TemplateType);

        /// <summary>
        /// Maps each template type to its item class. The three memo types share Memo, so MEMO_RFI
        /// and MEMO_GENERAL give the same result, and any type not listed returns null.
        /// </summary>
        public static Type TemplateTypeToFormClassType(TemplateType templateType)
        {
            switch (templateType)
            {
                case TemplateType.ACTION:
                    return typeof(ApeAction);
                case TemplateType.FORM:
                    return typeof(Form);
                case TemplateType.MEMO_GENERAL:
                case TemplateType.MEMO_ISSUE:
                case TemplateType.MEMO_RFI:
                    return typeof(Memo);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets every field of every section, each followed by the columns of its table.
        /// </summary>
        public IEnumerable<TemplateSectionFieldBase> GetAllFieldsAndColumns()
        {
            // Sections come in container order and fields in section order, flattened by
            // SelectMany before the walk.
            foreach (var field in Sections.GetItems().SelectMany(section => section.Fields.GetItems()))
            {
                yield return field;

                // A field without a table yields only itself.
                foreach (var column in field.Table?.Columns.GetItems() ?? Enumerable.Empty<TemplateSectionFieldColumn>())
                {
                    yield return column;
                }
            }
        }

        /// <summary>
        /// Gets <see cref="CellDependencies"/> as a lookup from a cell's uuid to the uuids listed for it.
        /// </summary>
        public ILookup<string, string> CellDependenciesLookup()
        {
            // A null CellDependencies gives an empty lookup. For {"a": ["b", "c"], "d": []} the
            // result maps a to b and c. Key d has no entries, so lookup["d"] is an empty sequence,
            // as for any unknown key.
            return (CellDependencies ?? new Dictionary<string, List<string>>())
                .SelectMany(item => item.Value, (item, uuid) => new { item.Key, uuid })
                .ToLookup(item => item.Key, item => item.uuid);
        }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.Template;
        }

        protected override LazyEntityRootBindBase<Template, DbTemplate> GetLazyEntityRootBinder()
        {
            return TemplateLazyEntityRootBind.Instance;
        }
    }
}
