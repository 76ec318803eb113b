/*
 * Links a string key and a project id to an attachment row id, kept in an indexed column.
 */
using SQLite.Net.Attributes;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbAttachmentReference {
		[PrimaryKey]
		public string Id { get; set; }

		public int ProjectId { get; set; }

		[Indexed]
		public int DbAttachmentId { get; set; }
	}
}
#pragma warning restore 1591
