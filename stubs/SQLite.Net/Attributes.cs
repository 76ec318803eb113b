// Stand-in for the outside library SQLite.Net-PCL (SQLite.Net.Attributes), written from VelteVik.Data's
// Db* tables: each attribute is sqlite-net-pcl's own, under the name the project's files import.
// sqlite-net-pcl knows PrimaryKey and AutoIncrement only by its exact types, so SQLiteConnection
// (SQLiteConnection.cs) maps the Id keys marked with these two itself.
namespace SQLite.Net.Attributes
{
	public class PrimaryKeyAttribute : global::SQLite.PrimaryKeyAttribute
	{
	}

	public class AutoIncrementAttribute : global::SQLite.AutoIncrementAttribute
	{
	}

	public class IndexedAttribute : global::SQLite.IndexedAttribute
	{
	}

	public class IgnoreAttribute : global::SQLite.IgnoreAttribute
	{
	}

	public class MaxLengthAttribute : global::SQLite.MaxLengthAttribute
	{
		public MaxLengthAttribute(int length)
			: base(length)
		{
		}
	}
}
