/*
 * Serializes a standard project list record, including its timestamps, GUID, lock version and
 * transaction id lists. The created_at and updated_at values go through the TIsoDateTimeConverter
 * that GetJsonConverter returns, and the other fields are written directly. IsDeleted,
 * TransactionIds, UnsubmittedId and UnsubmittedTransactionIds keep PascalCase keys while the rest
 * are snake_case, and the read side must use the same spellings.
 */
using VelteVik.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
  public class StandardProjectListJsonSerializer : BaseJsonSerializer<StandardProjectList>
  {
	public override void SerializeToWriter(JsonWriter writer, StandardProjectList @object)
	{
	  writer.WriteStartObject();
	  writer.WritePropertyName("created_at");
	  // The converter is called with a null JsonSerializer, so it must not depend on one.
	  this.GetJsonConverter(typeof (TIsoDateTimeConverter)).WriteJson(writer, (object) @object.CreatedAt, (JsonSerializer) null);
	  writer.WritePropertyName("dotnet_guid");
	  // The GUID is written under the dotnet_guid key and parsed back from a string when read.
	  writer.WriteValue(@object.Guid);
	  writer.WritePropertyName("id");
	  writer.WriteValue(@object.Id);
	  // This key keeps its PascalCase spelling, matching the read branch.
	  writer.WritePropertyName("IsDeleted");
	  writer.WriteValue(@object.IsDeleted);
	  writer.WritePropertyName("lock_version");
	  writer.WriteValue(@object.LockVersion);
	  if (@object.Managed.HasValue)
	  {
		writer.WritePropertyName("managed");
		writer.WriteValue(@object.Managed);
	  }
	  if (@object.Name != null)
	  {
		writer.WritePropertyName("name");
		writer.WriteValue(@object.Name);
	  }
	  if (@object.TransactionIds != null)
	  {
		writer.WritePropertyName("TransactionIds");
		// Integer ids are written as JSON numbers in list order.
		this.SerializeContainerToWriter<int>(writer, @object.TransactionIds, (writer2, item) => writer2.WriteValue(item));
	  }
	  if (@object.UnsubmittedId.HasValue)
	  {
		writer.WritePropertyName("UnsubmittedId");
		writer.WriteValue(@object.UnsubmittedId);
	  }
	  if (@object.UnsubmittedTransactionIds != null)
	  {
		writer.WritePropertyName("UnsubmittedTransactionIds");
		this.SerializeContainerToWriter<int>(writer, @object.UnsubmittedTransactionIds, (writer2, item) => writer2.WriteValue(item));
	  }
	  writer.WritePropertyName("updated_at");
	  this.GetJsonConverter(typeof (TIsoDateTimeConverter)).WriteJson(writer, (object) @object.UpdatedAt, (JsonSerializer) null);
	  writer.WriteEndObject();
	}

	protected override void HandleProperty(StandardProjectList target, JsonReader reader, string propertyName)
	{
	  string str1;
	  if ((str1 = propertyName) != null)
	  {
		if (str1 == "created_at")
		{
		  // The first Read moves onto the date token so the converter reads from it, and the
		  // second Read steps past it.
		  reader.Read();
		  target.CreatedAt = (DateTimeOffset) this.GetJsonConverter(typeof (TIsoDateTimeConverter)).ReadJson(reader, typeof (DateTimeOffset), (object) null, (JsonSerializer) null);
		  reader.Read();
		  return;
		}
		if (str1 == "dotnet_guid")
		{
		  // Guid.Parse throws on null or malformed text, so a missing or invalid GUID stops
		  // deserialization.
		  target.Guid = Guid.Parse(reader.ReadAsString());
		  return;
		}
		if (str1 == "id")
		{
		  target.Id = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str1 == "IsDeleted")
		{
		  // A null flag reads as false.
		  target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
		  return;
		}
		if (str1 == "lock_version")
		{
		  target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
		  return;
		}
		if (str1 == "managed")
		{
		  // Managed stays nullable, so a JSON null keeps it null.
		  target.Managed = reader.ReadAsBoolean();
		  return;
		}
		if (str1 == "name")
		{
		  target.Name = reader.ReadAsString();
		  return;
		}
		if (str1 == "TransactionIds")
		{
		  target.TransactionIds = target.TransactionIds ?? new List<int>();
		  // Only Integer tokens are converted. Any other token adds 0, so ["7", 8] reads as [0,
		  // 8]. Convert.ToInt32 throws OverflowException on values outside the int range.
		  HandleContainer(reader, readerState => target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : 0));
		  return;
		}
		if (str1 == "UnsubmittedId")
		{
		  target.UnsubmittedId = reader.ReadAsInt32();
		  return;
		}
		if (str1 == "UnsubmittedTransactionIds")
		{
		  target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new List<int>();
		  HandleContainer(reader, readerState => target.UnsubmittedTransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : 0));
		  return;
		}
		if (str1 == "updated_at")
		{
		  reader.Read();
		  target.UpdatedAt = (DateTimeOffset) this.GetJsonConverter(typeof (TIsoDateTimeConverter)).ReadJson(reader, typeof (DateTimeOffset), (object) null, (JsonSerializer) null);
		  reader.Read();
		  return;
		}
	  }
	  // Unrecognised keys advance the reader one token and set nothing.
	  reader.Read();
	}

	/// <summary>
	/// A single static instance is shared by all callers.
	/// </summary>
	public static StandardProjectListJsonSerializer Instance
	{
	  get;
	} = new StandardProjectListJsonSerializer();

	public StandardProjectListJsonSerializer()
	{
	}
  }
}
