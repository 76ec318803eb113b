using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	/// <summary>
	/// Interface: ProviderStore
	/// </summary>
	[Register("syravo/support/ProviderStore", "", "Syravo.Support.IProviderStoreInvoker")]
	public interface IProviderStore : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: helpCenterProvider
		/// </summary>
		[Register("helpCenterProvider", "()Lsyravo/support/HelpCenterProvider;", "GetHelpCenterProviderHandler:Syravo.Support.IProviderStoreInvoker, IxleLio.Android.Support")]
		global::Syravo.Support.IHelpCenterProvider HelpCenterProvider();

		/// <summary>
		/// Method: requestProvider
		/// </summary>
		[Register("requestProvider", "()Lsyravo/support/RequestProvider;", "GetRequestProviderHandler:Syravo.Support.IProviderStoreInvoker, IxleLio.Android.Support")]
		global::Syravo.Support.IRequestProvider RequestProvider();

		/// <summary>
		/// Method: uploadProvider
		/// </summary>
		[Register("uploadProvider", "()Lsyravo/support/UploadProvider;", "GetUploadProviderHandler:Syravo.Support.IProviderStoreInvoker, IxleLio.Android.Support")]
		global::Syravo.Support.IUploadProvider UploadProvider();
	}
}
