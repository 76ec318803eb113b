/*
 * Registers two Java package prefixes with TypeManager, each paired with a converter from a Java
 * class name in that package to a managed Type. The messaging converter builds its
 * "javaName:managedName" table on first use and resolves names through Lookup.
 */
using System;
using Android.Runtime;

namespace Java.Interop {

	internal partial class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
				new [] { "syravo/messaging", "syravo/support/requestlist" },
				new Converter<string, Type> [] { lookup_syravo_messaging_package, lookup_syravo_support_requestlist_package }
			);
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var type  = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null)
			  return null;
			// With throwOnError false, an unloadable managed name gives null, the same result as a
			// Java name missing from the table.
			return System.Type.GetType (type, throwOnError: false);
		}

		static System.Type  lookup_syravo_messaging_package (string klass)
		{
			if (package_syravo_messaging_mappings == null) {
				package_syravo_messaging_mappings = new string [] {
					"syravo/messaging/Engine$TransferOptionDescription:Syravo.Messaging.EngineTransferOptionDescription",
				};
			}
			return Lookup (package_syravo_messaging_mappings, klass);
		}
		static string[] package_syravo_messaging_mappings;
	}
}
