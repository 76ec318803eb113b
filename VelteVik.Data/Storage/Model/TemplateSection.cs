/*
 * An ordered template section holding its fields, section type, collapsed state and gate settings.
 * It supplies Order as an IOrderedEntity.
 */
using System;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class TemplateSection : Entity, IOrderedEntity
    {
        public enum SectionTypes
        {
            ST_REGULAR = 0,
            ST_APPROVAL = 1,

            /// <summary>
            /// Aliases sharing the ST_ values, so either name parses to and compares as the same
            /// section type.
            /// </summary>
            Regular = ST_REGULAR,
            Approval = ST_APPROVAL,
        }

        [JsonProperty("uuid")]
        public Guid Uuid { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }

        [JsonProperty("section_type")]
        public SectionTypes SectionType { get; set; }

        [JsonProperty("collapsed")]
        public bool Collapsed { get; set; }

        [JsonProperty("gate_condition_field_uuid")]
        public string GateConditionFieldUuid { get; set; }

        [JsonProperty("gate_locked_reason")]
        public string GateLockedReason { get; set; }

        /// <summary>
        /// Starts empty, so a section with no fields property still has a container.
        /// </summary>
        [JsonProperty("fields")]
        public EntityContainer<TemplateSectionField> Fields { get; set; } = new EntityContainer<TemplateSectionField>();
    }
}
