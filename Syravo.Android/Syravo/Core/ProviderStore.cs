using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: ProviderStore
	/// </summary>
	[Register("syravo/core/ProviderStore", "", "Syravo.Core.IProviderStoreInvoker")]
	public interface IProviderStore : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: pushRegistrationProvider
		/// </summary>
		[Register("pushRegistrationProvider", "()Lsyravo/core/PushRegistrationProvider;", "GetPushRegistrationProviderHandler:Syravo.Core.IProviderStoreInvoker, IxleLio.Android.Support")]
		global::Syravo.Core.IPushRegistrationProvider PushRegistrationProvider();

		/// <summary>
		/// Method: userProvider
		/// </summary>
		[Register("userProvider", "()Lsyravo/core/UserProvider;", "GetUserProviderHandler:Syravo.Core.IProviderStoreInvoker, IxleLio.Android.Support")]
		global::Syravo.Core.IUserProvider UserProvider();
	}
}
