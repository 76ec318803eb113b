// Stand-in for the outside library SQLite.Net-PCL (SQLite.Net.Interop), written from its callers:
// StateContainerPersistenceAdapterSqlLite (Platform property, open flags) and MainActivity.
using System;

namespace SQLite.Net.Interop
{
	/// <summary>The native platform a connection runs on; sqlite-net-pcl finds its own, so this only marks it.</summary>
	public interface ISQLitePlatform
	{
	}

	/// <summary>Open flags, with sqlite's own values (those of sqlite-net-pcl's SQLiteOpenFlags).</summary>
	[Flags]
	public enum SQLiteOpenFlags
	{
		ReadWrite = 0x2,
		Create = 0x4,
		NoMutex = 0x8000,
		SharedCache = 0x20000,
	}
}

namespace SQLite.Net.Platform.ApeXamarinAndroid
{
	/// <summary>The Android platform MainActivity hands to StateContainerPersistenceAdapterSqlLite.</summary>
	public class SQLitePlatformApeAndroid : SQLite.Net.Interop.ISQLitePlatform
	{
	}
}
