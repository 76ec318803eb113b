/*
 * Stores a Template as a SQLite row, copying its Type string, name, TemplateType, published
 * version, active flag and draft template id into columns while the base DbEntity keeps the whole
 * template as compressed JSON. InternalInitFromEntity runs last in the base InitFromEntity, and
 * GetEntity restores the template via TemplateJsonSerializer.
 */
using System;

using VelteVik.Data.Storage.Model;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbTemplate : DbEntity<Template> {
		public string Type { get; set; }

		public string Name { get; set; }

		public TemplateType TemplateType { get; set; }

		public int PublishedVersion { get; set; }

		public bool IsActive { get; set; }

		public int? DraftTemplateId { get; set; }

		public DbTemplate() { }

		public DbTemplate(Template template) : base(template) { }

		protected override void InternalInitFromEntity(Template template) {
			Type = template.Type;

			Name = template.Name;

			TemplateType = template.TemplateType;

			PublishedVersion = template.PublishedVersion;

			IsActive = template.IsActive;

			DraftTemplateId = template.DraftTemplateId;
		}

		public override BaseJsonSerializer<Template> GetSerializer() {
			return TemplateJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591
