/*
 * Converts TemplateSection objects to and from JSON objects with snake_case keys. Writing emits
 * the keys in alphabetical order. It always writes collapsed, created_at, id, order, section_type,
 * updated_at and uuid, and leaves out fields, name and the two gate keys when they are null.
 * Reading sends each key through one switch, so input order does not matter. The fields collection
 * goes to TemplateSectionFieldJsonSerializer, which in turn uses the table and column serializers,
 * so one call covers a whole nested section.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
	public class TemplateSectionJsonSerializer : BaseJsonSerializer<TemplateSection>
	{
		public static TemplateSectionJsonSerializer Instance { get; } = new TemplateSectionJsonSerializer();
		
		public override void SerializeToWriter(JsonWriter writer, TemplateSection @object)
		{
			writer.WriteStartObject();
			writer.WritePropertyName("collapsed");
			writer.WriteValue(@object.Collapsed);
			writer.WritePropertyName("created_at");
			// The timestamp goes through the same converter that the created_at and updated_at
			// cases use to read it, so the written text parses back.
			GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
			if (@object.Fields != null)
			{
				writer.WritePropertyName("fields");
				SerializeEntityContainerToWriter(writer, @object.Fields, TemplateSectionFieldJsonSerializer.Instance);
			}
			if (@object.GateConditionFieldUuid != null)
			{
				writer.WritePropertyName("gate_condition_field_uuid");
				writer.WriteValue((string)@object.GateConditionFieldUuid);
			}
			if (@object.GateLockedReason != null)
			{
				writer.WritePropertyName("gate_locked_reason");
				writer.WriteValue((string)@object.GateLockedReason);
			}
			writer.WritePropertyName("id");
			writer.WriteValue(@object.Id);
			if (@object.Name != null)
			{
				writer.WritePropertyName("name");
				writer.WriteValue((string)@object.Name);
			}
			writer.WritePropertyName("order");
			writer.WriteValue(@object.Order);
			writer.WritePropertyName("section_type");
			// The enum is stored as its integer value, and HandleProperty accepts that number
			// again when reading.
			writer.WriteValue((int)@object.SectionType);
			writer.WritePropertyName("updated_at");
			GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
			writer.WritePropertyName("uuid");
			writer.WriteValue(@object.Uuid);
			writer.WriteEndObject();
		}
		
		/// <summary>
		/// Called once for each property name. Each case reads that property's value. For the
		/// non-nullable members, GetValueOrDefault turns a JSON null into false or 0 instead of
		/// failing.
		/// </summary>
		protected override void HandleProperty(TemplateSection target, JsonReader reader, string propertyName)
		{
			switch (propertyName)
			{
				case "collapsed":
					target.Collapsed = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				case "created_at":
					// Step onto the value token so the converter sees it, then Read once more
					// after the converter to move past it.
					reader.Read();
					target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				case "fields":
					// Items are added to whatever Fields collection the target already holds; this
					// case does not create one.
					HandleEntityContainer(target.Fields, reader, TemplateSectionFieldJsonSerializer.Instance);
					reader.Read();
					break;
				case "gate_condition_field_uuid":
					target.GateConditionFieldUuid = reader.ReadAsString();
					break;
				case "gate_locked_reason":
					target.GateLockedReason = reader.ReadAsString();
					break;
				case "id":
					target.Id = reader.ReadAsInt32().GetValueOrDefault();
					break;
				case "name":
					target.Name = reader.ReadAsString();
					break;
				case "order":
					target.Order = reader.ReadAsInt32().GetValueOrDefault();
					break;
				case "section_type":
					// In the string branch, Enum.Parse takes either a member name or a numeric
					// string such as "2", so both forms map to the same value. An unrecognised
					// name throws.
					target.SectionType = reader.TokenType == JsonToken.Integer ? (TemplateSection.SectionTypes)reader.ReadAsInt32().GetValueOrDefault() : (TemplateSection.SectionTypes)Enum.Parse(typeof(TemplateSection.SectionTypes), reader.ReadAsString());
					break;
				case "updated_at":
					reader.Read();
					target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				case "uuid":
					// Guid.Parse throws on a null or malformed uuid, which aborts reading the
					// section.
					target.Uuid = Guid.Parse(reader.ReadAsString());
					break;
				default:
					// Unknown keys advance the reader by one token and set nothing.
					reader.Read();
					break;
			}
		}
	}
}
