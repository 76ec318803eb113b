using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	/// <summary>
	/// Interface: RequestProvider
	/// </summary>
	[Register("syravo/support/RequestProvider", "", "Syravo.Support.IRequestProviderInvoker")]
	public interface IRequestProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: markRequestAsRead
		/// </summary>
		[Register("markRequestAsRead", "(Ljava/lang/String;I)V", "GetMarkRequestAsRead_Ljava_lang_String_IHandler:Syravo.Support.IRequestProviderInvoker, IxleLio.Android.Support")]
		void MarkRequestAsRead(string p0, int p1);
		/// <summary>
		/// Method: markRequestAsUnread
		/// </summary>
		[Register("markRequestAsUnread", "(Ljava/lang/String;)V", "GetMarkRequestAsUnread_Ljava_lang_String_Handler:Syravo.Support.IRequestProviderInvoker, IxleLio.Android.Support")]
		void MarkRequestAsUnread(string p0);
	}
}
