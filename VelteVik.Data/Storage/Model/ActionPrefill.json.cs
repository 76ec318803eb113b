/*
 * Writes an ActionPrefill as a flat JSON object with snake_case keys and reads such objects back
 * one property at a time. All five properties are strings. SerializeToWriter leaves out any that
 * are null, so an object with nothing set becomes {}. HandleProperty assigns whatever ReadAsString
 * returns, null included.
 */
using System.Runtime.CompilerServices;
using VelteVik.Common;
using Newtonsoft.Json;
namespace VelteVik.Data.Storage.Model
{
	using Newtonsoft.Json.Linq;

	public class ActionPrefillJsonSerializer : BaseJsonSerializer<ActionPrefill>
	{
		public static ActionPrefillJsonSerializer Instance { get; } = new ActionPrefillJsonSerializer();
		public override void SerializeToWriter(JsonWriter writer, ActionPrefill @object)
		{
			writer.WriteStartObject();
			if (@object.ActionRequired != null)
			{
				writer.WritePropertyName("action_required");
				writer.WriteValue(@object.ActionRequired);
			}
			if (@object.ActionType != null)
			{
				writer.WritePropertyName("action_type");
				writer.WriteValue(@object.ActionType);
			}
			if (@object.Description != null)
			{
				writer.WritePropertyName("description");
				writer.WriteValue(@object.Description);
			}
			if (@object.ExternalReference != null)
			{
				writer.WritePropertyName("external_reference");
				writer.WriteValue(@object.ExternalReference);
			}
			if (@object.ShortDescription != null)
			{
				writer.WritePropertyName("short_description");
				writer.WriteValue(@object.ShortDescription);
			}
			writer.WriteEndObject();
		}
		/// <summary>
		/// Each ReadAsString call advances to the next token and returns it as a string, so every
		/// case expects the reader to sit on the property name. Unknown names only move the reader
		/// one token and set nothing.
		/// </summary>
		protected override void HandleProperty(ActionPrefill target, JsonReader reader, string propertyName)
		{
			switch (propertyName)
			{
				case "action_required":
				{
					target.ActionRequired = reader.ReadAsString();
					break;
				}
				case "action_type":
				{
					target.ActionType = reader.ReadAsString();
					break;
				}
				case "description":
				{
					target.Description = reader.ReadAsString();
					break;
				}
				case "external_reference":
				{
					target.ExternalReference = reader.ReadAsString();
					break;
				}
				case "short_description":
				{
					target.ShortDescription = reader.ReadAsString();
					break;
				}
				default:
				{
					reader.Read();
					break;
				}
			}
		}
	}
}
