/*
 * Converts ApproverType to and from JSON with hand-written key names. SerializeToWriter writes the
 * flag, dates, ids and lock version every time, writes the name, uuid and id lists only when they
 * are non-null, and writes UnsubmittedId only when it has a value. HandleProperty maps the same
 * keys back onto an existing object. Dates pass through the TIsoDateTimeConverter in both
 * directions.
 */
namespace VelteVik.Data.Storage.Model
{
	using VelteVik.Common;
	using VelteVik.Data.Storage.DbModel;
	public class ApproverTypeJsonSerializer : BaseJsonSerializer<ApproverType>
	{
		public static ApproverTypeJsonSerializer Instance { get; } = new ApproverTypeJsonSerializer();
		/// <summary>
		/// Each is var test matches any value, so Active, the dates, Guid, Id, IsDeleted and
		/// LockVersion are always written, even when false or zero.
		/// </summary>
		public override void SerializeToWriter(Newtonsoft.Json.JsonWriter writer, ApproverType @object)
		{
			writer.WriteStartObject();
			if (@object.Active is var ActiveValue)
			{
				writer.WritePropertyName("active");
				writer.WriteValue(ActiveValue);
			}
			if (@object.CreatedAt is var CreatedAtValue)
			{
				writer.WritePropertyName("created_at");
				GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, CreatedAtValue, null);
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
			if (@object.IsDeleted is var IsDeletedValue)
			{
				writer.WritePropertyName("IsDeleted");
				writer.WriteValue(IsDeletedValue);
			}
			if (@object.LockVersion is var LockVersionValue)
			{
				writer.WritePropertyName("lock_version");
				writer.WriteValue(LockVersionValue);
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
			// UnsubmittedId is left out entirely when null rather than written as a JSON null.
			// Reading keeps it nullable, so the absence round-trips.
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
			// Uuid is a separate string key from the Guid written under dotnet_guid, and both are
			// serialized when present.
			if (@object.Uuid != null)
			{
				writer.WritePropertyName("uuid");
				writer.WriteValue(@object.Uuid);
			}
			writer.WriteEndObject();
		}
		/// <summary>
		/// Keys must match those in SerializeToWriter exactly, including the PascalCase IsDeleted,
		/// TransactionIds and UnsubmittedId next to the snake_case ones.
		/// </summary>
		protected override void HandleProperty(ApproverType target, Newtonsoft.Json.JsonReader reader, string propertyName)
		{
			switch (propertyName)
			{
				case "active":
				{
					// A JSON null reads as false.
					target.Active = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				}
				case "created_at":
				{
					// Moves onto the value before the converter reads it, then advances once more
					// past it.
					reader.Read();
					target.CreatedAt = (System.DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(System.DateTimeOffset), null, null);
					reader.Read();
					break;
				}
				case "dotnet_guid":
				{
					// Throws when the string is null or not a valid Guid, since the constructor
					// receives it unchecked.
					target.Guid = new System.Guid(reader.ReadAsString());
					break;
				}
				case "id":
				{
					target.Id = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "IsDeleted":
				{
					target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
					break;
				}
				case "lock_version":
				{
					target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
					break;
				}
				case "name":
				{
					target.Name = reader.ReadAsString();
					break;
				}
				case "TransactionIds":
				{
					// Existing ids are kept and new ones appended. An element that is not an
					// integer is stored as 0, so [7, null] reads as 7, 0.
					target.TransactionIds = target.TransactionIds ?? new System.Collections.Generic.List<int>();
					HandleContainer(reader, (readerState) => target.TransactionIds.Add(readerState.TokenType == Newtonsoft.Json.JsonToken.Integer ? System.Convert.ToInt32(readerState.Value) : default(int)));
					break;
				}
				case "UnsubmittedId":
				{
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
				case "uuid":
				{
					target.Uuid = reader.ReadAsString();
					break;
				}
				default:
				{
					// Unknown keys advance the reader one token and set nothing.
					reader.Read();
					break;
				}
			}
		}
	}
}
