using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	/// <summary>
	/// Interface: SupportSdkComponent
	/// </summary>
	[Register("syravo/support/SupportSdkComponent", "", "Syravo.Support.ISupportSdkComponentInvoker")]
	public interface ISupportSdkComponent : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: helpCenterProvider
		/// </summary>
		[Register("helpCenterProvider", "()Lsyravo/support/HelpCenterProvider;", "GetHelpCenterProviderHandler:Syravo.Support.ISupportSdkComponentInvoker, IxleLio.Android.Support")]
		global::Syravo.Support.IHelpCenterProvider HelpCenterProvider();
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/DeepLinkingBroadcastReceiver;)V", "GetInject_Lsyravo_support_DeepLinkingBroadcastReceiver_Handler:Syravo.Support.ISupportSdkComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.DeepLinkingBroadcastReceiver p0);
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/guide/HelpCenterActivity;)V", "GetInject_Lsyravo_support_guide_HelpCenterActivity_Handler:Syravo.Support.ISupportSdkComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.Guide.HelpCenterActivity p0);
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/guide/HelpCenterFragment;)V", "GetInject_Lsyravo_support_guide_HelpCenterFragment_Handler:Syravo.Support.ISupportSdkComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.Guide.HelpCenterFragment p0);
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/guide/ViewArticleActivity;)V", "GetInject_Lsyravo_support_guide_ViewArticleActivity_Handler:Syravo.Support.ISupportSdkComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.Guide.ViewArticleActivity p0);
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/SdkDependencyProvider;)V", "GetInject_Lsyravo_support_SdkDependencyProvider_Handler:Syravo.Support.ISupportSdkComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.SdkDependencyProvider p0);
		/// <summary>
		/// Method: plus
		/// </summary>
		[Register("plus", "(Lsyravo/support/request/RequestModule;)Lsyravo/support/request/RequestComponent;", "GetPlus_Lsyravo_support_request_RequestModule_Handler:Syravo.Support.ISupportSdkComponentInvoker, IxleLio.Android.Support")]
		global::Syravo.Support.Request.IRequestComponent Plus(global::Syravo.Support.Request.RequestModule p0);

		/// <summary>
		/// Method: plus
		/// </summary>
		[Register("plus", "(Lsyravo/support/requestlist/RequestListModule;)Lsyravo/support/requestlist/RequestListComponent;", "GetPlus_Lsyravo_support_requestlist_RequestListModule_Handler:Syravo.Support.ISupportSdkComponentInvoker, IxleLio.Android.Support")]
		global::Syravo.Support.Requestlist.IRequestListComponent Plus(global::Syravo.Support.Requestlist.RequestListModule p0);
	}
}
