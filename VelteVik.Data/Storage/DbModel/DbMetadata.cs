/*
 * Holds one string value for each string key in a SQLite table.
 */
using SQLite.Net.Attributes;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbMetadata {
		[PrimaryKey]
		public string Id { get; set; }

		public string Value { get; set; }
	}
}
#pragma warning restore 1591
