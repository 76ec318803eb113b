/*
 * Binds a Java session storage interface with one clear call and three getters, a nested key-value
 * storage and two directories, each surfaced as a read-only property.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: SessionStorage
	/// </summary>
	[Register("syravo/core/SessionStorage", "", "Syravo.Core.ISessionStorageInvoker")]
	public interface ISessionStorage : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: getAdditionalSdkStorage
		/// </summary>
		global::Syravo.Core.IBaseStorage AdditionalSdkStorage {
			// Returns the IBaseStorage binding, so its values are read and written through that
			// type's get, put and remove.
			[Register("getAdditionalSdkStorage", "()Lsyravo/core/BaseStorage;", "GetGetAdditionalSdkStorageHandler:Syravo.Core.ISessionStorageInvoker, IxleLio.Android.Support")]
			get;
		}

		/// <summary>
		/// Method: clear
		/// </summary>
		[Register("clear", "()V", "GetClearHandler:Syravo.Core.ISessionStorageInvoker, IxleLio.Android.Support")]
		void Clear();
		/// <summary>
		/// Method: getSyravoCacheDir
		/// </summary>
		global::Java.IO.File SyravoCacheDir {
			// The Java method takes no arguments and returns a java.io.File, which is wrapped as
			// Java.IO.File.
			[Register("getSyravoCacheDir", "()Ljava/io/File;", "GetGetSyravoCacheDirHandler:Syravo.Core.ISessionStorageInvoker, IxleLio.Android.Support")]
			get;
		}

		/// <summary>
		/// Method: getSyravoDataDir
		/// </summary>
		global::Java.IO.File SyravoDataDir {
			// This getter has the same shape as the cache directory getter but binds a separate
			// Java method.
			[Register("getSyravoDataDir", "()Ljava/io/File;", "GetGetSyravoDataDirHandler:Syravo.Core.ISessionStorageInvoker, IxleLio.Android.Support")]
			get;
		}

	}
}
