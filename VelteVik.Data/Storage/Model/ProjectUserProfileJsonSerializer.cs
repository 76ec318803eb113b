/*
 * Converts a ProjectUserProfile to and from JSON. SerializeToWriter writes timestamps through
 * TIsoDateTimeConverter and UserType as an integer. It writes each nested template selection
 * through UserProfileTemplateSelectionJsonSerializer. It leaves out the optional string, lists and
 * UnsubmittedId when they are null. HandleProperty reads each name back with the matching reader
 * call or converter.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class ProjectUserProfileJsonSerializer: BaseJsonSerializer<ProjectUserProfile>
    {
        /// <summary>
        /// Shared instance. The class holds no fields, so one object serves all calls.
        /// </summary>
        public static ProjectUserProfileJsonSerializer Instance { get; } = new ProjectUserProfileJsonSerializer();

        public override void SerializeToWriter(JsonWriter writer, ProjectUserProfile @object)
        {
            writer.WriteStartObject();
			
			writer.WritePropertyName("created_at");
			GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);

			writer.WritePropertyName("dotnet_guid");
			writer.WriteValue(@object.Guid);

			writer.WritePropertyName("id");
			writer.WriteValue(@object.Id);

			writer.WritePropertyName("IsDeleted");
			writer.WriteValue(@object.IsDeleted);

			writer.WritePropertyName("lock_version");
			writer.WriteValue(@object.LockVersion);

			writer.WritePropertyName("project_id");
			writer.WriteValue(@object.ProjectId);
			
			if (@object.TemplateSelections != null)
			{
				writer.WritePropertyName("template_selections");
				// Each selection is written by the nested serializer's Instance. A change to that
				// serializer's format therefore changes this output too.
				SerializeEntityContainerToWriter(writer, @object.TemplateSelections, global::VelteVik.Data.Storage.Model.UserProfileTemplateSelectionJsonSerializer.Instance);
			}
			
			if (@object.TransactionIds != null)
			{
				writer.WritePropertyName("TransactionIds");
				SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			
			// Only null is skipped. An empty string is still written under "type".
			if (@object.Type != default(string))
			{
				writer.WritePropertyName("type");
				writer.WriteValue(@object.Type);
			}
			
			if (@object.UnsubmittedId.HasValue)
			{
				writer.WritePropertyName("UnsubmittedId");
				writer.WriteValue(@object.UnsubmittedId);
			}
			
			if (@object.UnsubmittedTransactionIds != null)
			{
				writer.WritePropertyName("UnsubmittedTransactionIds");
				SerializeContainerToWriter(writer, @object.UnsubmittedTransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}

			writer.WritePropertyName("updated_at");
			GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.UpdatedAt, null);

			writer.WritePropertyName("user_type");
			// Written as the integer value of UserType. HandleProperty also accepts a member name.
			writer.WriteValue((int)@object.UserType);
			
			writer.WriteEndObject();
		}

        /// <summary>
        /// Each case consumes the value that follows the current property name. Matching is
        /// case-sensitive, so mixed-case names such as TransactionIds must match SerializeToWriter
        /// exactly.
        /// </summary>
        protected override void HandleProperty(ProjectUserProfile target, JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
				case "created_at":
					// Steps from the name onto the date token before the converter parses it, then
					// reads once more. A null converter result makes the DateTimeOffset cast
					// throw.
					reader.Read();
					target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;

				case "dotnet_guid":
					target.Guid = System.Guid.Parse(reader.ReadAsString());
					break;

				case "id":
					target.Id = reader.ReadAsInt32() ?? default(int);
					break;

				case "IsDeleted":
					target.IsDeleted = reader.ReadAsBoolean() ?? default(bool);
					break;

				case "lock_version":
					target.LockVersion = reader.ReadAsInt32() ?? default(int);
					break;

				case "project_id":
					target.ProjectId = reader.ReadAsInt32() ?? default(int);
					break;
				
				case "template_selections":
					// Unlike the integer lists, no list is created here. Elements go into whatever
					// collection TemplateSelections already holds, each parsed by the nested
					// serializer. One extra Read follows.
					HandleEntityContainer<global::VelteVik.Data.Storage.Model.UserProfileTemplateSelection>(target.TemplateSelections, reader, global::VelteVik.Data.Storage.Model.UserProfileTemplateSelectionJsonSerializer.Instance);
					reader.Read();
					break;
				
				case "TransactionIds":
					// Reuses an existing list, so values read here are appended to any already
					// present.
					target.TransactionIds = target.TransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						// A non-integer element is stored as 0. For example, [9, null] becomes [9,
						// 0].
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.TransactionIds.Add(item);
					});
					break;

				case "type":
					// A JSON null sets Type to null, which SerializeToWriter then leaves out.
					target.Type = reader.ReadAsString();
					break;
				
				case "UnsubmittedId":
					target.UnsubmittedId = reader.ReadAsInt32();
					break;
				
				case "UnsubmittedTransactionIds":
					target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.UnsubmittedTransactionIds.Add(item);
					});
					break;

				case "updated_at":
					reader.Read();
					target.UpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;

				case "user_type":
					// Takes the integer branch only when the current token is an integer.
					// Otherwise it parses a member name case-sensitively, which throws on an
					// unknown name.
					target.UserType = reader.TokenType == JsonToken.Integer 
						? (global::VelteVik.Data.Storage.Model.UserType) reader.ReadAsInt32().GetValueOrDefault() 
						: (global::VelteVik.Data.Storage.Model.UserType) System.Enum.Parse(typeof(global::VelteVik.Data.Storage.Model.UserType), reader.ReadAsString(), false);
					break;
				
                default:
                    // An unknown name moves the reader one token, onto that property's value.
                    reader.Read();
                    break;
            }
        }
    }
}
