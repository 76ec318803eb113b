/*
 * Models a form's sections as nested JSON entities: a section holds field values, a field can hold
 * rows, and each row holds column fields. Sections and rows match an incoming JToken by their own
 * number property, section_id or row_number. Fields match by field_id through the base class.
 * Section fields add inline image and file attachment containers. Clear empties these containers.
 * CopyFrom takes them over from the source, and keeps any typed blob file that the incoming
 * version lacks.
 */
using System.Linq;
using VelteVik.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelteVik.Data.Storage.Model
{
	public class FormSection : Entity, IMatchesJToken
	{
		[JsonProperty("section_id")]
		public int SectionId { get; set; }

		[JsonProperty("collapsed")]
		public bool Collapsed { get; set; }

		[JsonProperty("field_values")]
		[JsonAlwaysEmit]
		public EntityContainer<FormSectionField> Fields { get; set; } = new EntityContainer<FormSectionField>();
		public bool MatchesJToken(Newtonsoft.Json.Linq.JToken jToken)
		{
			// A token without a section_id property never matches.
			return (jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "section_id")?.Value?.Value<int>()).Equals(SectionId);
		}
	}

	public class FormSectionFieldBase : FormFieldBase
	{
		[JsonProperty("inline_image_associations")]
		public EntityContainer<InlineImageAssociation> InlineImageAssociations { get; set; } = new EntityContainer<InlineImageAssociation>();

		[JsonProperty("file_attachment_associations")]
		public EntityContainer<FileAttachmentAssociation> FileAttachmentAssociations { get; set; } = new EntityContainer<FileAttachmentAssociation>();

		public override void Clear()
		{
			base.Clear();
			// The containers are settable, so they may be null here.
			InlineImageAssociations?.Clear();
			FileAttachmentAssociations?.Clear();
		}

		public override void CopyFrom(FormFieldBase copyFrom)
		{
			base.CopyFrom(copyFrom);

			// Save us being in a bad state where we have no way to upload the binary file, but the new version doesn't know about it either.
			if (!(copyFrom is FormSectionFieldBase))
				return;
			var section = (FormSectionFieldBase)copyFrom;
			// This field takes over the source's container objects themselves, not copies, after
			// their files are patched.
			InlineImageAssociations = FixNewAssociationFiles(InlineImageAssociations, section.InlineImageAssociations);
			FileAttachmentAssociations = FixNewAssociationFiles(FileAttachmentAssociations, section.FileAttachmentAssociations);
		}

		private EntityContainer<T> FixNewAssociationFiles<T>(EntityContainer<T> currentAssociations,
			EntityContainer<T> incomingAssociations) where T : BlobAssociation
		{
			incomingAssociations.Values.ToList().ForEach(incoming =>
			{
				// Associations are paired by Uuid; an incoming association with no current match
				// is left unchanged.
				var currentMatchingAssociation = currentAssociations.Values.FirstOrDefault(x => x.Uuid == incoming.Uuid);

				// Only when the current BlobFile has a Type and the incoming one has no Type, or
				// no file at all, does the incoming association get the current BlobFile; in every
				// other case it keeps its own.
				if (currentMatchingAssociation != null &&
					(currentMatchingAssociation.BlobFile?.Type != null && incoming.BlobFile?.Type == null))
				{
					incoming.BlobFile = currentMatchingAssociation.BlobFile;
				}
			});

			return incomingAssociations;
		}
	}

	public class FormSectionField : FormSectionFieldBase
	{
		[JsonProperty("field_value_rows")]
		public EntityContainer<FormSectionFieldRow> FieldValueRows { get; set; } = new EntityContainer<FormSectionFieldRow>();
	}

	public class FormSectionFieldRow : Entity, IMatchesJToken
	{
		[JsonProperty("row_number")]
		public int RowNumber { get; set; }
		[JsonProperty("column_values")]
		public EntityContainer<FormSectionFieldRowField> ColumnValues { get; set; } = new EntityContainer<FormSectionFieldRowField>();
		public bool MatchesJToken(Newtonsoft.Json.Linq.JToken jToken)
		{
			// Rows are matched by row_number, so two rows with the same number match the same
			// token.
			return (jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "row_number")?.Value?.Value<int>()).Equals(RowNumber);
		}
	}

	/// <summary>
	/// Adds nothing to the base class; this is the field type held in each row's ColumnValues.
	/// </summary>
	public class FormSectionFieldRowField : FormSectionFieldBase
	{
	}
}
