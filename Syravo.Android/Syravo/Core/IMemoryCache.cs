using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: MemoryCache
	/// </summary>
	[Register("syravo/core/MemoryCache", "", "Syravo.Core.IMemoryCacheInvoker")]
	public interface IMemoryCache : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: clear
		/// </summary>
		[Register("clear", "()V", "GetClearHandler:Syravo.Core.IMemoryCacheInvoker, IxleLio.Android.Support")]
		void Clear();
		/// <summary>
		/// Method: contains
		/// </summary>
		[Register("contains", "(Ljava/lang/String;)Z", "GetContains_Ljava_lang_String_Handler:Syravo.Core.IMemoryCacheInvoker, IxleLio.Android.Support")]
		bool Contains(string p0);
		/// <summary>
		/// Method: get
		/// </summary>
		[Register("get", "(Ljava/lang/String;)Ljava/lang/Object;", "GetGet_Ljava_lang_String_Handler:Syravo.Core.IMemoryCacheInvoker, IxleLio.Android.Support"), JavaTypeParameters(new string[]{"T"})]
		global::Java.Lang.Object Get(string p0);
		/// <summary>
		/// Method: getOrDefault
		/// </summary>
		[Register("getOrDefault", "(Ljava/lang/String;Ljava/lang/Object;)Ljava/lang/Object;", "GetGetOrDefault_Ljava_lang_String_Ljava_lang_Object_Handler:Syravo.Core.IMemoryCacheInvoker, IxleLio.Android.Support"), JavaTypeParameters(new string[]{"T"})]
		global::Java.Lang.Object GetOrDefault(string p0, global::Java.Lang.Object p1);
		/// <summary>
		/// Method: put
		/// </summary>
		[Register("put", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetPut_Ljava_lang_String_Ljava_lang_Object_Handler:Syravo.Core.IMemoryCacheInvoker, IxleLio.Android.Support")]
		void Put(string p0, global::Java.Lang.Object p1);
		/// <summary>
		/// Method: remove
		/// </summary>
		[Register("remove", "(Ljava/lang/String;)V", "GetRemove_Ljava_lang_String_Handler:Syravo.Core.IMemoryCacheInvoker, IxleLio.Android.Support")]
		void Remove(string p0);
	}
}
