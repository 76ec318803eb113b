using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Request
{
	/// <summary>
	/// Interface: RequestComponent
	/// </summary>
	[Register("syravo/support/request/RequestComponent", "", "Syravo.Support.Request.IRequestComponentInvoker")]
	public interface IRequestComponent : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/request/RequestActivity;)V", "GetInject_Lsyravo_support_request_RequestActivity_Handler:Syravo.Support.Request.IRequestComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.Request.RequestActivity p0);
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/request/RequestViewConversationsDisabled;)V", "GetInject_Lsyravo_support_request_RequestViewConversationsDisabled_Handler:Syravo.Support.Request.IRequestComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.Request.RequestViewConversationsDisabled p0);
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/request/RequestViewConversationsEnabled;)V", "GetInject_Lsyravo_support_request_RequestViewConversationsEnabled_Handler:Syravo.Support.Request.IRequestComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.Request.RequestViewConversationsEnabled p0);
	}
}
