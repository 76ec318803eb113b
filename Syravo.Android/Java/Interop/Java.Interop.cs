/*
 * Keeps a table that maps Java class names in one package to the names of the managed types that
 * bind them, and answers lookups for a given Java class name.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	internal partial class __TypeRegistrations {
		/// <summary>
		/// Each entry is a Java class name and a managed type name joined by a colon, and $ marks a
		/// nested Java class.
		/// </summary>
		static string[] package_syravo_support_requestlist_mappings;
		static Type lookup_syravo_support_requestlist_package (string klass)
		{
			// The table is filled only on the first call, and later calls reuse the same array.
			if (package_syravo_support_requestlist_mappings == null) {
				package_syravo_support_requestlist_mappings = new string[] {
					"syravo/support/requestlist/RequestInfoDataSource$Disk:Syravo.Support.Requestlist.RequestInfoDataSourceDisk",
					"syravo/support/requestlist/RequestInfoDataSource$LocalDataSource:Syravo.Support.Requestlist.RequestInfoDataSourceLocalDataSource",
					"syravo/support/requestlist/RequestInfoDataSource$Network:Syravo.Support.Requestlist.RequestInfoDataSourceNetwork",
					"syravo/support/requestlist/RequestInfoDataSource$RemoteDataSource:Syravo.Support.Requestlist.RequestInfoDataSourceRemoteDataSource",
					"syravo/support/requestlist/RequestInfoDataSource$Repository:Syravo.Support.Requestlist.RequestInfoDataSourceRepository",
				};
			}
			// Lookup receives the whole table together with the requested Java class name.
			return Lookup (package_syravo_support_requestlist_mappings, klass);
		}
	}
}
