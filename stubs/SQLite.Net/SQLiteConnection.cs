// Stand-in for the outside library SQLite.Net-PCL (SQLite.Net.SQLiteConnection), written from
// VelteVik.Data's callers (StateContainerPersistenceAdapterSqlLite, SQLiteMigrationBase, Extensions):
// the connection of the served sqlite-net-pcl, opened without a platform, whose table mappings take the
// Id key marked [PrimaryKey] / [AutoIncrement] (SQLite.Net.Attributes) as primary key / autoincrement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace SQLite.Net
{
	// Inside the namespace, so that these names are not taken from sqlite-net-pcl's namespace SQLite around it.
	using SQLite.Net.Attributes;
	using SQLite.Net.Interop;

	public class SQLiteConnection : global::SQLite.SQLiteConnection
	{
		private readonly HashSet<Type> _mapped = new HashSet<Type>();

		public SQLiteConnection(ISQLitePlatform platform, string databasePath, SQLiteOpenFlags openFlags)
			: base(databasePath, (global::SQLite.SQLiteOpenFlags)openFlags)
		{
		}

		/// <summary>
		/// Seeds this connection's mapping of the type before sqlite-net-pcl maps it on its own: the
		/// project's attributes sit on the property named Id, which sqlite-net-pcl's implicit key takes.
		/// </summary>
		private void Map(Type type)
		{
			if (type == null || !_mapped.Add(type))
			{
				return;
			}

			var flags = global::SQLite.CreateFlags.None;
			var id = type.GetRuntimeProperty("Id");
			if (id != null && id.GetCustomAttribute<PrimaryKeyAttribute>(true) != null)
			{
				flags |= global::SQLite.CreateFlags.ImplicitPK;
				if (id.GetCustomAttribute<AutoIncrementAttribute>(true) != null)
				{
					flags |= global::SQLite.CreateFlags.AutoIncPK;
				}
			}

			GetMapping(type, flags);
		}

		private void MapAll(IEnumerable objects)
		{
			foreach (var obj in objects)
			{
				Map(obj?.GetType());
			}
		}

		public new global::SQLite.CreateTableResult CreateTable<T>(global::SQLite.CreateFlags createFlags = global::SQLite.CreateFlags.None) where T : new()
		{
			Map(typeof(T));
			return base.CreateTable<T>(createFlags);
		}

		public new global::SQLite.TableQuery<T> Table<T>() where T : new()
		{
			Map(typeof(T));
			return base.Table<T>();
		}

		public new List<T> Query<T>(string query, params object[] args) where T : new()
		{
			Map(typeof(T));
			return base.Query<T>(query, args);
		}

		public new int Insert(object obj)
		{
			Map(obj?.GetType());
			return base.Insert(obj);
		}

		public new int InsertOrReplace(object obj)
		{
			Map(obj?.GetType());
			return base.InsertOrReplace(obj);
		}

		/// <summary>Inserts the row unless its key (or a unique column) is already there.</summary>
		public int InsertOrIgnore(object obj)
		{
			Map(obj?.GetType());
			return base.Insert(obj, "OR IGNORE");
		}

		public new int Update(object obj)
		{
			Map(obj?.GetType());
			return base.Update(obj);
		}

		public new int InsertAll(IEnumerable objects, bool runInTransaction = true)
		{
			MapAll(objects);
			return base.InsertAll(objects, runInTransaction);
		}

		public new int UpdateAll(IEnumerable objects, bool runInTransaction = true)
		{
			MapAll(objects);
			return base.UpdateAll(objects, runInTransaction);
		}

		public new int Delete<T>(object primaryKey)
		{
			Map(typeof(T));
			return base.Delete<T>(primaryKey);
		}
	}
}
