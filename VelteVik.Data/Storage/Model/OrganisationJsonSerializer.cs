/*
 * Converts an Organisation to and from a JSON object using Newtonsoft.Json. Its settings are flat:
 * booleans, ints, strings, timestamps and two int id lists, with no nested entity collections.
 * SerializeToWriter always writes value-type members and skips null strings, null lists and a null
 * UnsubmittedId. HandleProperty switches on the JSON key and sets the matching member of an
 * existing Organisation. Timestamps go through the converter from GetJsonConverter. Enum-free
 * members make every case a direct ReadAs* conversion apart from the date and list cases.
 */
using Newtonsoft.Json;
using System;
using VelteVik.Data.Storage.Model;
using System.Collections.Generic;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
	public class OrganisationJsonSerializer : BaseJsonSerializer<Organisation>
	{
		/// <summary>
		/// Writes one JSON object; keys are mostly snake_case, and HandleProperty must match the
		/// same strings.
		/// </summary>
		public override void SerializeToWriter(JsonWriter writer, Organisation @object)
		{
			writer.WriteStartObject();
{
  var contextObject = @object.ApiAvailable;
  writer.WritePropertyName(@"api_available");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.ApiEnabled;
  writer.WritePropertyName(@"api_enabled");
  writer.WriteValue(contextObject);
}
// ApiKey is written as a plain string whenever it is non-null.
if (@object.ApiKey != null)
{
  writer.WritePropertyName(@"api_key");
  
  writer.WriteValue(@object.ApiKey);
}
{
  var contextObject = @object.CreatedAt;
  writer.WritePropertyName(@"created_at");
  // Both timestamps are written through the converter with no JsonSerializer supplied.
  GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, contextObject, null);
}
{
  var contextObject = @object.CustomFiltersEnabled;
  writer.WritePropertyName(@"custom_filters_enabled");
  writer.WriteValue(contextObject);
}
{
  // Written as a raw int; reading applies GetValueOrDefault, so a JSON null comes back as 0.
  var contextObject = @object.DefaultClientPollingInterval;
  writer.WritePropertyName(@"default_client_polling_interval");
  writer.WriteValue(contextObject);
}
if (@object.EmailContentTemplate != null)
{
  writer.WritePropertyName(@"email_content_template");
  
  writer.WriteValue(@object.EmailContentTemplate);
}
if (@object.EmailSubjectTemplate != null)
{
  writer.WritePropertyName(@"email_subject_template");
  
  writer.WriteValue(@object.EmailSubjectTemplate);
}
{
  var contextObject = @object.Guid;
  writer.WritePropertyName(@"dotnet_guid");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.Id;
  writer.WritePropertyName(@"id");
  writer.WriteValue(contextObject);
}
{
  // The image settings are plain ints with no range checks in either direction; a value such as
  // 150 is written and read back unchanged.
  var contextObject = @object.ImageCompressionPercentage;
  writer.WritePropertyName(@"image_compression_percentage");
  writer.WriteValue(contextObject);
}
{
  // PascalCase key, matched exactly by the "IsDeleted" case below.
  var contextObject = @object.IsDeleted;
  writer.WritePropertyName(@"IsDeleted");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.LockCompanies;
  writer.WritePropertyName(@"lock_companies");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.LockVersion;
  writer.WritePropertyName(@"lock_version");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.MaxImageDimension;
  writer.WritePropertyName(@"max_image_dimension");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.MaxImagesPerForm;
  writer.WritePropertyName(@"max_images_per_form");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.MemosDisabled;
  writer.WritePropertyName(@"memos_disabled");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.MinImageDimension;
  writer.WritePropertyName(@"min_image_dimension");
  writer.WriteValue(contextObject);
}
if (@object.Name != null)
{
  writer.WritePropertyName(@"name");
  
  writer.WriteValue(@object.Name);
}
if (@object.PdfFileNameTemplate != null)
{
  writer.WritePropertyName(@"pdf_file_name_template");
  
  writer.WriteValue(@object.PdfFileNameTemplate);
}
{
  var contextObject = @object.PreventDuplication;
  writer.WritePropertyName(@"prevent_duplication");
  writer.WriteValue(contextObject);
}
{
  var contextObject = @object.SiteAssistantEnabled;
  writer.WritePropertyName(@"site_assistant_enabled");
  writer.WriteValue(contextObject);
}
if (@object.TimeZone != null)
{
  writer.WritePropertyName(@"time_zone");
  
  writer.WriteValue(@object.TimeZone);
}
// Each id is written as a bare array element; the reader turns non-integer elements into 0.
if (@object.TransactionIds != null)
{
  writer.WritePropertyName(@"TransactionIds");
  this.SerializeContainerToWriter(writer, @object.TransactionIds, (writer2, item) =>
    {
      writer2.WriteValue(item);
    });
}
// Nullable, so it is omitted when null and read back with ReadAsInt32 without a default.
if (@object.UnsubmittedId != null)
{
  writer.WritePropertyName(@"UnsubmittedId");
  writer.WriteValue(@object.UnsubmittedId);
}
if (@object.UnsubmittedTransactionIds != null)
{
  writer.WritePropertyName(@"UnsubmittedTransactionIds");
  this.SerializeContainerToWriter(writer, @object.UnsubmittedTransactionIds, (writer2, item) =>
    {
      writer2.WriteValue(item);
    });
}
{
  var contextObject = @object.UpdatedAt;
  writer.WritePropertyName(@"updated_at");
  GetJsonConverter(typeof(TIsoDateTimeConverter)).WriteJson(writer, contextObject, null);
}
			writer.WriteEndObject();
		}

		/// <summary>
		/// Each case assumes the reader is on the property name, because every ReadAs* call
		/// advances to the next token before converting it.
		/// </summary>
		protected override void HandleProperty(Organisation target, JsonReader reader, string propertyName)
		{
			switch(propertyName)
			{
				case "api_available":
          // ReadAsBoolean yields null for a JSON null, and GetValueOrDefault then stores false.
          target.ApiAvailable = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "api_enabled":
          target.ApiEnabled = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "api_key":
          
          target.ApiKey = reader.ReadAsString();
          break;
        case "created_at":
          // Steps onto the value for the converter to read in place, then steps past it. The
          // unboxing cast needs a non-null result.
          reader.Read();
          target.CreatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
        case "custom_filters_enabled":
          target.CustomFiltersEnabled = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "default_client_polling_interval":
          target.DefaultClientPollingInterval = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "email_content_template":
          
          target.EmailContentTemplate = reader.ReadAsString();
          break;
        case "email_subject_template":
          
          target.EmailSubjectTemplate = reader.ReadAsString();
          break;
        case "dotnet_guid":
          // Throws on a null or malformed GUID string.
          target.Guid = Guid.Parse(reader.ReadAsString());
          break;
        case "id":
          target.Id = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "image_compression_percentage":
          target.ImageCompressionPercentage = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "IsDeleted":
          target.IsDeleted = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "lock_companies":
          target.LockCompanies = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "lock_version":
          target.LockVersion = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "max_image_dimension":
          target.MaxImageDimension = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "max_images_per_form":
          target.MaxImagesPerForm = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "memos_disabled":
          target.MemosDisabled = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "min_image_dimension":
          target.MinImageDimension = reader.ReadAsInt32().GetValueOrDefault();
          break;
        case "name":
          
          target.Name = reader.ReadAsString();
          break;
        case "pdf_file_name_template":
          
          target.PdfFileNameTemplate = reader.ReadAsString();
          break;
        case "prevent_duplication":
          target.PreventDuplication = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "site_assistant_enabled":
          target.SiteAssistantEnabled = reader.ReadAsBoolean().GetValueOrDefault();
          break;
        case "time_zone":
          
          target.TimeZone = reader.ReadAsString();
          break;
        case "TransactionIds":
          // Keeps any existing list and appends to it, so repeated reads into the same target
          // accumulate ids.
          target.TransactionIds = target.TransactionIds ?? new List<int>();
          HandleContainer(reader, readerState =>
            {
              // Non-integer elements are stored as 0; for example [7, null] becomes [7, 0].
              target.TransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
            });
          break;
        case "UnsubmittedId":
          // Stays null when the JSON value is null.
          target.UnsubmittedId = reader.ReadAsInt32();
          break;
        case "UnsubmittedTransactionIds":
          target.UnsubmittedTransactionIds = target.UnsubmittedTransactionIds ?? new List<int>();
          HandleContainer(reader, readerState =>
            {
              target.UnsubmittedTransactionIds.Add(readerState.TokenType == JsonToken.Integer ? Convert.ToInt32(readerState.Value) : default(int));
            });
          break;
        case "updated_at":
          reader.Read();
          target.UpdatedAt = (DateTimeOffset)GetJsonConverter(typeof(TIsoDateTimeConverter)).ReadJson(reader, typeof(DateTimeOffset), null, null);
          reader.Read();
          break;
				// Any other key moves the reader on by one token.
				default:
					reader.Read();
					break;
			}
		}

		/// <summary>
		/// Single shared instance; the class holds no state of its own.
		/// </summary>
		public static OrganisationJsonSerializer Instance { get; } = new OrganisationJsonSerializer();
	}
}
