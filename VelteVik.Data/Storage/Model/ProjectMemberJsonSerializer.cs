/*
 * Converts a ProjectMember to and from a JSON object. SerializeToWriter always writes the scalar
 * fields and the two timestamps. It writes the id lists and UnsubmittedId only when they are set.
 * HandleProperty receives one property name per call and fills the matching member of a target
 * object. Each name written out has a case with the same spelling, which lets the output be read
 * back. Timestamps pass through TIsoDateTimeConverter in both directions, and PermissionLevel is
 * written as an integer.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class ProjectMemberJsonSerializer: BaseJsonSerializer<ProjectMember>
    {
        /// <summary>
        /// Shared instance. The class declares no fields of its own, so one object can serve every
        /// call.
        /// </summary>
        public static ProjectMemberJsonSerializer Instance { get; } = new ProjectMemberJsonSerializer();

        /// <summary>
        /// Opens and closes exactly one JSON object on the supplied writer. The output can
        /// therefore stand alone or sit as one element inside a larger value.
        /// </summary>
        public override void SerializeToWriter(JsonWriter writer, ProjectMember @object)
        {
            writer.WriteStartObject();
			
			// A null list leaves the property out. An empty list is not null, so it is still
			// written.
			if (@object.ApproverTypeIds != null)
			{
				writer.WritePropertyName("approver_type_ids");
				SerializeContainerToWriter(writer, @object.ApproverTypeIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}

			writer.WritePropertyName("can_approve");
			writer.WriteValue(@object.CanApprove);

			writer.WritePropertyName("created_at");
			// CreatedAt uses the same converter type that HandleProperty uses to parse created_at,
			// which keeps the written and parsed forms matched.
			GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).WriteJson(writer, @object.CreatedAt, null);

			writer.WritePropertyName("dotnet_guid");
			writer.WriteValue(@object.Guid);

			writer.WritePropertyName("id");
			writer.WriteValue(@object.Id);

			writer.WritePropertyName("IsDeleted");
			writer.WriteValue(@object.IsDeleted);

			writer.WritePropertyName("lock_version");
			writer.WriteValue(@object.LockVersion);

			writer.WritePropertyName("permission_level");
			// The enum is written as its integer value. Stored data therefore depends on each
			// member's number, not its name.
			writer.WriteValue((int)@object.PermissionLevel);

			writer.WritePropertyName("project_id");
			writer.WriteValue(@object.ProjectId);
			
			if (@object.TransactionIds != null)
			{
				writer.WritePropertyName("TransactionIds");
				SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			
			// Written only when set. When the property is absent on reading, the target's
			// UnsubmittedId is left as it was.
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

			writer.WritePropertyName("user_id");
			writer.WriteValue(@object.UserId);
			
			writer.WriteEndObject();
		}

        /// <summary>
        /// Called with the reader on a property name. Each case advances the reader onto the value
        /// and stores it. Names compare case-sensitively, so "IsDeleted" and "is_deleted" are
        /// different properties.
        /// </summary>
        protected override void HandleProperty(ProjectMember target, JsonReader reader, string propertyName)
        {
            switch (propertyName)
            {
				case "approver_type_ids":
					// An existing list is reused, so new values are appended. Reading [1,2] into a
					// target that already holds [5] gives [5,1,2].
					target.ApproverTypeIds = target.ApproverTypeIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						// A non-integer element becomes 0 instead of failing. For example, [4,
						// "x", 7] is stored as [4, 0, 7].
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.ApproverTypeIds.Add(item);
					});
					break;

				case "can_approve":
					// A JSON null becomes false through the ?? fallback.
					target.CanApprove = reader.ReadAsBoolean() ?? default(bool);
					break;

				case "created_at":
					reader.Read();
					// The first Read moves from the property name onto the date token before the
					// converter parses it. A second Read follows. A null converter result makes
					// the cast to DateTimeOffset throw.
					target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(global::VelteVik.Common.TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;

				case "dotnet_guid":
					// Guid.Parse throws on a null or malformed string, so a bad guid aborts the
					// read instead of defaulting.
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

				case "permission_level":
					// The branch is chosen from the reader's current token, which is checked
					// before the reader moves to the value. The name branch is case-sensitive and
					// throws on an unknown member name.
					target.PermissionLevel = reader.TokenType == JsonToken.Integer 
						? (global::VelteVik.Data.Storage.Model.PermissionLevel) reader.ReadAsInt32().GetValueOrDefault() 
						: (global::VelteVik.Data.Storage.Model.PermissionLevel) System.Enum.Parse(typeof(global::VelteVik.Data.Storage.Model.PermissionLevel), reader.ReadAsString(), false);
					break;

				case "project_id":
					target.ProjectId = reader.ReadAsInt32() ?? default(int);
					break;
				
				case "TransactionIds":
					target.TransactionIds = target.TransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, readerState =>
					{
						var item = readerState.TokenType == JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int);
						target.TransactionIds.Add(item);
					});
					break;
				
				case "UnsubmittedId":
					// Kept nullable, so a JSON null clears UnsubmittedId instead of becoming 0.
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

				case "user_id":
					target.UserId = reader.ReadAsInt32() ?? default(int);
					break;
				
                default:
                    // An unknown name advances the reader by one token, onto that property's
                    // value.
                    reader.Read();
                    break;
            }
        }
    }
}
