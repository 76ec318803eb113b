using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: BaseStorage
	/// </summary>
	[Register("syravo/core/BaseStorage", "", "Syravo.Core.IBaseStorageInvoker")]
	public interface IBaseStorage : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: clear
		/// </summary>
		[Register("clear", "()V", "GetClearHandler:Syravo.Core.IBaseStorageInvoker, IxleLio.Android.Support")]
		void Clear();
		/// <summary>
		/// Method: get
		/// </summary>
		[Register("get", "(Ljava/lang/String;)Ljava/lang/String;", "GetGet_Ljava_lang_String_Handler:Syravo.Core.IBaseStorageInvoker, IxleLio.Android.Support")]
		string Get(string p0);
		/// <summary>
		/// Method: get
		/// </summary>
		[Register("get", "(Ljava/lang/String;Ljava/lang/Class;)Ljava/lang/Object;", "GetGet_Ljava_lang_String_Ljava_lang_Class_Handler:Syravo.Core.IBaseStorageInvoker, IxleLio.Android.Support"), JavaTypeParameters(new string[]{"E"})]
		global::Java.Lang.Object Get(string p0, global::Java.Lang.Class p1);
		/// <summary>
		/// Method: put
		/// </summary>
		[Register("put", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetPut_Ljava_lang_String_Ljava_lang_Object_Handler:Syravo.Core.IBaseStorageInvoker, IxleLio.Android.Support")]
		void Put(string p0, global::Java.Lang.Object p1);
		/// <summary>
		/// Method: put
		/// </summary>
		[Register("put", "(Ljava/lang/String;Ljava/lang/String;)V", "GetPut_Ljava_lang_String_Ljava_lang_String_Handler:Syravo.Core.IBaseStorageInvoker, IxleLio.Android.Support")]
		void Put(string p0, string p1);
		/// <summary>
		/// Method: remove
		/// </summary>
		[Register("remove", "(Ljava/lang/String;)V", "GetRemove_Ljava_lang_String_Handler:Syravo.Core.IBaseStorageInvoker, IxleLio.Android.Support")]
		void Remove(string p0);
	}
}
