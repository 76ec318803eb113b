/*
 * Holds the stored value of one form field for JSON exchange: a plain Value, a raw JSON value,
 * selected ids, a signature file and a linked base form reference. Value is written out only when
 * JsonValue is empty. The two link properties share their setter logic, so they stay equal. Clear
 * and CopyFrom are virtual, so subclasses can reset or copy their own data after the base fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteVik.Data.Storage.Model
{
	public abstract class FormFieldBase : Entity, IMatchesJToken
	{
		[JsonProperty("field_id")]
		public int FieldId { get; set; }

		[JsonProperty("value")]
		[JsonConditionalEmit("ShouldEmitValue")]
		public string Value { get; set; }

		/// <summary>
		/// This is the method named in the JsonConditionalEmit attribute on Value; a null or empty
		/// JsonValue means the plain Value is emitted.
		/// </summary>
		public bool ShouldEmitValue(JsonConditionalEmitAttribute.Context context)
		{
			return string.IsNullOrEmpty(JsonValue);
		}

		[JsonIgnore]
		[ServerManaged]
		public List<int> ValueIds
		{
			// The list is created lazily, so reads never return null, even after the property is
			// set to null.
			get { return _valueIds ?? (_valueIds = new List<int>()); }
			set
			{
				if (value == null)
					_valueIds = null;
				else
					_valueIds = new List<int>(value);
			}
		}

		[JsonProperty("formula_result_type")]
		public int? FormulaResultType { get; set; }

		[JsonProperty("signature_file")]
		public File SignatureFile { get; set; }

		private List<int> _valueIds;
		private EntityReference _actionId;
		[Obsolete("Use LinkedBaseFormId Instead")]
		[JsonProperty("action_id")]
		public EntityReference ActionId
		{
			get { return _actionId; }
			set { _linkedBaseFormId = _actionId = value; }
		}

		private EntityReference _linkedBaseFormId;
		[JsonProperty("linked_base_form_id")]
		public EntityReference LinkedBaseFormId
		{
			// Both setters write both backing fields, so this getter and ActionId return the same
			// reference.
			get { return _linkedBaseFormId ?? ActionId; }
			set { _linkedBaseFormId = _actionId = value; }
		}

		[JsonProperty("user_id")]
		public int? UserId { get; set; }

		[JsonProperty("json_value")]
		[JsonConverter(typeof(RawJsonConverter))]
		public string JsonValue { get; set; }

		public bool MatchesJToken(Newtonsoft.Json.Linq.JToken jToken)
		{
			// A token without a field_id property gives null, which never equals FieldId, so that
			// token doesn't match.
			return (jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "field_id")?.Value?.Value<int>()).Equals(FieldId);
		}

		public virtual void Clear()
		{
			Value = null;
			JsonValue = null;
			LinkedBaseFormId = null;
			UserId = null;
			ValueIds = null;
		}

		protected override void ReKeyOverride()
		{
			base.ReKeyOverride();
			// A rekeyed copy drops its signature file reference.
			SignatureFile = null;
		}

		public virtual void CopyFrom(FormFieldBase copyFrom)
		{
			Value = copyFrom.Value;
			JsonValue = copyFrom.JsonValue;
			LinkedBaseFormId = copyFrom.LinkedBaseFormId;
			UserId = copyFrom.UserId;
			// The setter copies the list, so the two fields don't share one.
			ValueIds = copyFrom.ValueIds;

			// Keep the file object if we have one uploaded but the new one doesn't, so we don't get stuck in a state where we have no up to date method
			// for knowing that we need to upload the file.
			if(copyFrom.SignatureFile?.Type != null || SignatureFile?.Type == null)
				SignatureFile = copyFrom.SignatureFile;
		}
	}
}
