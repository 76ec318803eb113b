/*
 * Converts each entry of a table's columns collection to and from JSON. Its keys are those of
 * TemplateSectionFieldJsonSerializer plus an optional calculate_total and without table, so in
 * this format a column cannot carry a nested table. Keys are written alphabetically. Members
 * written without a null check always appear, optional ones are omitted when null, and reading
 * accepts keys in any order through one switch. TemplateSectionFieldTableJsonSerializer calls this
 * class for every column it writes or reads.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
	public class TemplateSectionFieldColumnJsonSerializer : BaseJsonSerializer<TemplateSectionFieldColumn>
	{
		/// <summary>
		/// Shared instance that the table serializer uses for each column.
		/// </summary>
		public static TemplateSectionFieldColumnJsonSerializer Instance { get; } = new TemplateSectionFieldColumnJsonSerializer();
		
		public override void SerializeToWriter(JsonWriter writer, TemplateSectionFieldColumn @object)
		{
			writer.WriteStartObject();
			if (@object.ActionPrefills != null)
			{
				writer.WritePropertyName("action_prefills");
				// The prefill object is handed to ObjectJsonConverter, and the action_prefills
				// case reads it back as an ActionPrefill through the same converter.
				GetJsonConverter(typeof(ObjectJsonConverter)).WriteJson(writer, @object.ActionPrefills, null);
			}
			if (@object.Answers != null)
			{
				writer.WritePropertyName("answers");
				// Answers go out one WriteValue per item. An empty list is still written, because
				// only a null list is skipped.
				SerializeContainerToWriter(writer, @object.Answers, (writer2, item) => { writer2.WriteValue(item); });
			}
			if (@object.ApproverTypeId != null)
			{
				writer.WritePropertyName("approver_type_id");
				writer.WriteValue((int)@object.ApproverTypeId);
			}
			if (@object.AutoPopupActionOn != null)
			{
				writer.WritePropertyName("auto_popup_action_on");
				writer.WriteValue((string)@object.AutoPopupActionOn);
			}
			// calculate_total appears only for columns, and only when it has a value.
			if (@object.CalculateTotal != null)
			{
				writer.WritePropertyName("calculate_total");
				writer.WriteValue((bool)@object.CalculateTotal);
			}
			if (@object.CompiledFormula != null)
			{
				writer.WritePropertyName("compiled_formula");
				// The formula's JSON shape is decided by RawJsonConverter, which the
				// compiled_formula case also uses to read it back.
				GetJsonConverter(typeof(RawJsonConverter)).WriteJson(writer, @object.CompiledFormula, null);
			}
			writer.WritePropertyName("control_type");
			// The enum goes out as an int, and HandleProperty reads back either that number or the
			// member name.
			writer.WriteValue((int)@object.ControlType);
			writer.WritePropertyName("created_at");
			// created_at and updated_at share one converter with the reader side, so their text
			// round-trips.
			GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);
			if (@object.CustomFilterLabelId != null)
			{
				writer.WritePropertyName("custom_filter_label_id");
				writer.WriteValue((int)@object.CustomFilterLabelId);
			}
			if (@object.Details != null)
			{
				writer.WritePropertyName("details");
				writer.WriteValue((string)@object.Details);
			}
			if (@object.DiagramAssociations != null)
			{
				writer.WritePropertyName("diagram_associations");
				// Diagram associations are written by DiagramAssociationJsonSerializer, the same
				// one the field serializer uses.
				SerializeEntityContainerToWriter(writer, @object.DiagramAssociations, DiagramAssociationJsonSerializer.Instance);
			}
			if (@object.DisplayName != null)
			{
				writer.WritePropertyName("display_name");
				writer.WriteValue((string)@object.DisplayName);
			}
			if (@object.DraftActionTemplateId != null)
			{
				writer.WritePropertyName("draft_action_template_id");
				writer.WriteValue((int)@object.DraftActionTemplateId);
			}
			writer.WritePropertyName("field_type");
			writer.WriteValue((int)@object.FieldType);
			if (@object.FileAttachmentLimit != null)
			{
				writer.WritePropertyName("file_attachment_limit");
				writer.WriteValue((int)@object.FileAttachmentLimit);
			}
			writer.WritePropertyName("hidden");
			writer.WriteValue(@object.Hidden);
			writer.WritePropertyName("id");
			writer.WriteValue(@object.Id);
			if (@object.InlineImageLimit != null)
			{
				writer.WritePropertyName("inline_image_limit");
				writer.WriteValue((int)@object.InlineImageLimit);
			}
			if (@object.LinkedDraftTemplateId != null)
			{
				writer.WritePropertyName("linked_draft_template_id");
				writer.WriteValue((int)@object.LinkedDraftTemplateId);
			}
			writer.WritePropertyName("mandatory");
			writer.WriteValue(@object.Mandatory);
			if (@object.MergeFieldOverride != null)
			{
				writer.WritePropertyName("merge_field_override");
				writer.WriteValue((string)@object.MergeFieldOverride);
			}
			writer.WritePropertyName("order");
			writer.WriteValue(@object.Order);
			if (@object.OrganisationListId != null)
			{
				writer.WritePropertyName("organisation_list_id");
				writer.WriteValue((int)@object.OrganisationListId);
			}
			if (@object.ParseTree != null)
			{
				writer.WritePropertyName("parse_tree");
				writer.WriteValue((string)@object.ParseTree);
			}
			if (@object.PermittedAnswers != null)
			{
				writer.WritePropertyName("permitted_answers");
				writer.WriteValue((string)@object.PermittedAnswers);
			}
			writer.WritePropertyName("read_only");
			writer.WriteValue(@object.ReadOnly);
			if (@object.SampleValueOverride != null)
			{
				writer.WritePropertyName("sample_value_override");
				writer.WriteValue((string)@object.SampleValueOverride);
			}
			if (@object.ShowTimestamp != null)
			{
				writer.WritePropertyName("show_timestamp");
				writer.WriteValue((bool)@object.ShowTimestamp);
			}
			if (@object.StandardProjectListId != null)
			{
				writer.WritePropertyName("standard_project_list_id");
				writer.WriteValue((int)@object.StandardProjectListId);
			}
			if (@object.TemplateReportingFieldId != null)
			{
				writer.WritePropertyName("template_reporting_field_id");
				writer.WriteValue((int)@object.TemplateReportingFieldId);
			}
			if (@object.TimepickerInterval != null)
			{
				writer.WritePropertyName("timepicker_interval");
				writer.WriteValue((int)@object.TimepickerInterval);
			}
			writer.WritePropertyName("updated_at");
			GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);
			writer.WritePropertyName("uuid");
			writer.WriteValue(@object.Uuid);
			writer.WriteEndObject();
		}
		
		/// <summary>
		/// Handles one key at a time. JSON null becomes 0 or false for required members, while
		/// optional members keep the null from the ReadAs call, which matches the writer omitting
		/// them.
		/// </summary>
		protected override void HandleProperty(TemplateSectionFieldColumn target, JsonReader reader, string propertyName)
		{
			switch (propertyName)
			{
				case "action_prefills":
					// Reading an ActionPrefill needs the reader on the value first; the second
					// Read steps past it once the converter is done.
					reader.Read();
					target.ActionPrefills = (ActionPrefill)GetJsonConverter(typeof(ObjectJsonConverter)).ReadJson(reader, typeof(ActionPrefill), null, null);
					reader.Read();
					break;
				case "answers":
					// The answers list is created on first use and extended by later answers keys,
					// not replaced.
					if (target.Answers == null)
						target.Answers = new List<string>();
					// Items that are not strings become null entries through the as-cast rather
					// than raising an error.
					HandleContainer(reader, (readerState) => { target.Answers.Add(readerState.Value as string); });
					break;
				case "approver_type_id":
					target.ApproverTypeId = reader.ReadAsInt32();
					break;
				case "auto_popup_action_on":
					target.AutoPopupActionOn = reader.ReadAsString();
					break;
				case "calculate_total":
					// Kept nullable, so a column without a total setting reads back as null and is
					// left out when written again.
					target.CalculateTotal = reader.ReadAsBoolean();
					break;
				case "compiled_formula":
					reader.Read();
					target.CompiledFormula = (string)GetJsonConverter(typeof(RawJsonConverter)).ReadJson(reader, typeof(string), null, null);
					reader.Read();
					break;
				case "control_type":
					// Enum.Parse in the string branch takes a member name or a numeric string, so
					// "3" and the name of member 3 give the same result. Unknown names throw.
					target.ControlType = reader.TokenType == JsonToken.Integer ? (FieldBase.ControlTypes)reader.ReadAsInt32().GetValueOrDefault() : (FieldBase.ControlTypes)Enum.Parse(typeof(FieldBase.ControlTypes), reader.ReadAsString());
					break;
				case "created_at":
					reader.Read();
					// Step onto the timestamp token for the converter, then move past it
					// afterwards.
					target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				case "custom_filter_label_id":
					target.CustomFilterLabelId = reader.ReadAsInt32();
					break;
				case "details":
					target.Details = reader.ReadAsString();
					break;
				case "diagram_associations":
					// Associations are added to the collection the column already holds; none is
					// created here.
					HandleEntityContainer(target.DiagramAssociations, reader, DiagramAssociationJsonSerializer.Instance);
					reader.Read();
					break;
				case "display_name":
					target.DisplayName = reader.ReadAsString();
					break;
				case "draft_action_template_id":
					target.DraftActionTemplateId = reader.ReadAsInt32();
					break;
				case "field_type":
					// Field type follows the same integer-or-name parsing as control type.
					target.FieldType = reader.TokenType == JsonToken.Integer ? (FieldBase.FieldTypes)reader.ReadAsInt32().GetValueOrDefault() : (FieldBase.FieldTypes)Enum.Parse(typeof(FieldBase.FieldTypes), reader.ReadAsString());
					break;
				case "file_attachment_limit":
					target.FileAttachmentLimit = reader.ReadAsInt32();
					break;
				case "hidden":
					target.Hidden = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				case "id":
					target.Id = reader.ReadAsInt32().GetValueOrDefault();
					break;
				case "inline_image_limit":
					target.InlineImageLimit = reader.ReadAsInt32();
					break;
				case "linked_draft_template_id":
					target.LinkedDraftTemplateId = reader.ReadAsInt32();
					break;
				case "mandatory":
					target.Mandatory = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				case "merge_field_override":
					target.MergeFieldOverride = reader.ReadAsString();
					break;
				case "order":
					target.Order = reader.ReadAsInt32().GetValueOrDefault();
					break;
				case "organisation_list_id":
					target.OrganisationListId = reader.ReadAsInt32();
					break;
				case "parse_tree":
					target.ParseTree = reader.ReadAsString();
					break;
				case "permitted_answers":
					target.PermittedAnswers = reader.ReadAsString();
					break;
				case "read_only":
					target.ReadOnly = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				case "sample_value_override":
					target.SampleValueOverride = reader.ReadAsString();
					break;
				case "show_timestamp":
					// Unlike hidden or mandatory, show_timestamp keeps a JSON null instead of
					// turning it into false.
					target.ShowTimestamp = reader.ReadAsBoolean();
					break;
				case "standard_project_list_id":
					target.StandardProjectListId = reader.ReadAsInt32();
					break;
				case "template_reporting_field_id":
					target.TemplateReportingFieldId = reader.ReadAsInt32();
					break;
				case "timepicker_interval":
					target.TimepickerInterval = reader.ReadAsInt32();
					break;
				case "updated_at":
					reader.Read();
					target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
					reader.Read();
					break;
				case "uuid":
					// Guid.Parse throws on a missing or malformed value, which fails the whole
					// column.
					target.Uuid = Guid.Parse(reader.ReadAsString());
					break;
				default:
					// An unknown key steps the reader forward one token and sets no member.
					reader.Read();
					break;
			}
		}
	}
}
