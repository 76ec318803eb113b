/*
 * Converts Company to and from JSON by hand. SerializeToWriter writes dates, ids and flags every
 * time, writes the name, email patterns and id lists only when they are non-null, and writes
 * UnsubmittedId only when it has a value. Email patterns are delegated to the CompanyEmailPattern
 * serializer singleton. HandleProperty reverses this key by key onto an existing Company.
 */
namespace VelteVik.Data.Storage.Model
{
	using VelteVik.Common;
	using VelteVik.Data.Storage.DbModel;
	public class CompanyJsonSerializer : BaseJsonSerializer<Company>
	{
		public static CompanyJsonSerializer Instance { get; } = new CompanyJsonSerializer();
		public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, Company @object)
		{
			writer.WriteStartObject();
			if (@object.CreatedAt is var CreatedAtValue)
			{
				writer.WritePropertyName("created_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, CreatedAtValue, null);
			}
			if (@object.EmailPatterns != null)
			{
				writer.WritePropertyName("email_patterns");
				// Nested email patterns are written by their own serializer, so their key names
				// live there.
				SerializeEntityContainerToWriter<CompanyEmailPattern>(writer, @object.EmailPatterns, CompanyEmailPatternJsonSerializer.Instance);
			}
			if (@object.Guid is var GuidValue)
			{
				writer.WritePropertyName("dotnet_guid");
				writer.WriteValue(GuidValue);
			}
			if (@object.Id is var IdValue)
			{
				writer.WritePropertyName("id");
				writer.WriteValue(IdValue);
			}
			// IsActive goes out under the key active, and HandleProperty maps active back to
			// IsActive, so the two names must change together.
			if (@object.IsActive is var IsActiveValue)
			{
				writer.WritePropertyName("active");
				writer.WriteValue(IsActiveValue);
			}
			if (@object.IsDeleted is var IsDeletedValue)
			{
				writer.WritePropertyName("IsDeleted");
				writer.WriteValue(IsDeletedValue);
			}
			if (@object.Name != null)
			{
				writer.WritePropertyName("name");
				writer.WriteValue(@object.Name);
			}
			if (@object.TransactionIds != null)
			{
				writer.WritePropertyName("TransactionIds");
				SerializeContainerToWriter<int>(writer, @object.TransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			// Left out when null instead of written as a JSON null.
			if (@object.UnsubmittedId is var UnsubmittedIdValue)
			{
				if (UnsubmittedIdValue.HasValue == true)
				{
					writer.WritePropertyName("UnsubmittedId");
					writer.WriteValue(UnsubmittedIdValue);
				}
			}
			if (@object.UnsubmittedTransactionIds != null)
			{
				writer.WritePropertyName("UnsubmittedTransactionIds");
				SerializeContainerToWriter<int>(writer, @object.UnsubmittedTransactionIds, (writer2, item) =>
				{
					writer2.WriteValue(item);
				});
			}
			if (@object.UpdatedAt is var UpdatedAtValue)
			{
				writer.WritePropertyName("updated_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, UpdatedAtValue, null);
			}
			writer.WriteEndObject();
		}
		/// <summary>
		/// Each case expects the reader on the property name. ReadAs calls advance onto the value,
		/// while the converter and container cases step there with an explicit Read and then read
		/// once more.
		/// </summary>
		protected override void HandleProperty(Company target, Newtonsoft.Json.JsonReader reader, string propertyName)
		{
			switch (propertyName)
			{
				case "created_at":
				{
					reader.Read();
					target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;
				}
				case "email_patterns":
				{
					// Fills the EmailPatterns container the target already holds; nothing here
					// creates one.
					HandleEntityContainer<CompanyEmailPattern>(target.EmailPatterns, reader, CompanyEmailPatternJsonSerializer.Instance);
					reader.Read();
					break;
				}
				case "dotnet_guid":
				{
					// The Guid constructor throws if the value is null or malformed.
					target.Guid = new System.Guid(reader.ReadAsString());
					break;
				}
				case "id":
				{
					// A JSON null id becomes 0 through GetValueOrDefault.
					target.Id = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "active":
				{
					target.IsActive = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				}
				case "IsDeleted":
				{
					target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				}
				case "name":
				{
					target.Name = reader.ReadAsString();
					break;
				}
				case "TransactionIds":
				{
					// Appends to any ids already present. Elements that are not integers become 0;
					// for example, [4, 2.5] gives 4, 0.
					target.TransactionIds = target.TransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, (readerState) => target.TransactionIds.Add(readerState.TokenType == Newtonsoft.Json.JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int)));
					break;
				}
				case "UnsubmittedId":
				{
					// Stays nullable, so a null here is skipped again on the next write.
					target.UnsubmittedId = reader.ReadAsInt32();
					break;
				}
				case "UnsubmittedTransactionIds":
				{
					target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, (readerState) => target.UnsubmittedTransactionIds.Add(readerState.TokenType == Newtonsoft.Json.JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int)));
					break;
				}
				case "updated_at":
				{
					reader.Read();
					target.UpdatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;
				}
				default:
				{
					// Unknown keys advance the reader one token and are otherwise ignored.
					reader.Read();
					break;
				}
			}
		}
	}
}
