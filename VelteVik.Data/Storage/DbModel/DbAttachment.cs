/*
 * Stores attachment bytes in a SQLite row whose integer key is assigned automatically on insert.
 */
using SQLite.Net.Attributes;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbAttachment {
		[PrimaryKey]
		[AutoIncrement]
		public int Id { get; set; }

		[MaxLength(1000000000)]
		public byte[] AttachmentData { get; set; }
	}
}
#pragma warning restore 1591
