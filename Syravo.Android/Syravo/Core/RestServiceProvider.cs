using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: RestServiceProvider
	/// </summary>
	[Register("syravo/core/RestServiceProvider", "", "Syravo.Core.IRestServiceProviderInvoker")]
	public interface IRestServiceProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: createRestService
		/// </summary>
		[Register("createRestService", "(Ljava/lang/Class;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/Object;", "GetCreateRestService_Ljava_lang_Class_Ljava_lang_String_Ljava_lang_String_Handler:Syravo.Core.IRestServiceProviderInvoker, IxleLio.Android.Support"), JavaTypeParameters(new string[]{"E"})]
		global::Java.Lang.Object CreateRestService(global::Java.Lang.Class p0, string p1, string p2);
		/// <summary>
		/// Method: createRestService
		/// </summary>
		[Register("createRestService", "(Ljava/lang/Class;Ljava/lang/String;Ljava/lang/String;Lsyravo/core/CustomNetworkConfig;)Ljava/lang/Object;", "GetCreateRestService_Ljava_lang_Class_Ljava_lang_String_Ljava_lang_String_Lsyravo_core_CustomNetworkConfig_Handler:Syravo.Core.IRestServiceProviderInvoker, IxleLio.Android.Support"), JavaTypeParameters(new string[]{"E"})]
		global::Java.Lang.Object CreateRestService(global::Java.Lang.Class p0, string p1, string p2, global::Syravo.Core.CustomNetworkConfig p3);
	}
}
