/*
 * An action form whose ActionType and Description are copied from its own field values after each
 * applied transaction. On TransactionApplied the form first refreshes WBS details and custom
 * filter values. It then finds which template fields hold the type and description, and reads
 * their values into the two server-managed properties. Those field ids are looked up once per
 * template id and kept in a static map that every instance shares. Re-keying puts the status back
 * to Draft before the base reset runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    [Display("Action")]
    public class ApeAction : FormBase<ApeAction, DbAction>, IHandleTransactionApplied
    {
        /// <summary>
        /// Maps a template id to (type field id, description field id), with -1 for a field the
        /// template lacks. Only templates that were found get cached, so a missing template is
        /// searched again on every call.
        /// </summary>
        private static Dictionary<int, Tuple<int, int>> TemplateIdToTypeFieldId = new Dictionary<int, Tuple<int, int>>();

        [JsonProperty("company_id")]
        public EntityReference CompanyId { get; set; }

        [JsonProperty("status")]
        public ApeActionStatus Status { get; set; }

        [JsonIgnore]
        public override string StatusText => Status.ToDisplayString();

        [JsonIgnore]
        public override bool IsDraft => Status == ApeActionStatus.Draft;

        [ServerManaged]
        public string ActionType { get; set; }

        [ServerManaged]
        public string Description { get; set; }

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.ApeAction;
        }

        protected override void ReKeyOverride()
        {
            Status = ApeActionStatus.Draft;
            base.ReKeyOverride();
        }

        protected override LazyEntityRootBindBase<ApeAction, DbAction> GetLazyEntityRootBinder()
        {
            return ApeActionLazyEntityRootBind.Instance;
        }

        void IHandleTransactionApplied.TransactionApplied(StateContainerBase state)
        {
            CopyWbsDetailsToForm(state);
            UpdateCustomFilterValues(state);

            Tuple<int, int> fieldIds;
            if (!TemplateIdToTypeFieldId.TryGetValue(TemplateId, out fieldIds))
            {
                var template = (state as ProjectStateContainer)?.CoreStateContainer?.GetTemplates()?
                    .FirstOrDefault(item => item.Id == TemplateId);

                if (template != null)
                {
                    template.Materialize();
                    // The template's sections are read between Materialize and Dematerialize,
                    // taking the first field of each kind across all sections.
                    var typeField = template.Sections.GetItems().SelectMany(item => item.Fields.GetItems()).FirstOrDefault(item => item.FieldType == FieldBase.FieldTypes.FT_TYPE);
                    var descriptionField = template.Sections.GetItems().SelectMany(item => item.Fields.GetItems()).FirstOrDefault(item => item.FieldType == FieldBase.FieldTypes.FT_DESCRIPTION);
                    template.Dematerialize();

                    TemplateIdToTypeFieldId[TemplateId] = fieldIds = Tuple.Create(typeField?.Id ?? -1, descriptionField?.Id ?? -1);
                }
            }

            // When the template is neither cached nor found, fieldIds is still null here, and (-1,
            // -1) lets both lookups below run without a null check.
            fieldIds = fieldIds ?? Tuple.Create(-1, -1);

            ActionType = GetFieldValue(field => field.FieldId == fieldIds.Item1);
            Description = GetFieldValue(field => field.FieldId == fieldIds.Item2);
        }
    }
}
