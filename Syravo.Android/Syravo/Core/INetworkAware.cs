using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: NetworkAware
	/// </summary>
	[Register("syravo/core/NetworkAware", "", "Syravo.Core.INetworkAwareInvoker")]
	public interface INetworkAware : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: onNetworkAvailable
		/// </summary>
		[Register("onNetworkAvailable", "()V", "GetOnNetworkAvailableHandler:Syravo.Core.INetworkAwareInvoker, IxleLio.Android.Support")]
		void OnNetworkAvailable();
		/// <summary>
		/// Method: onNetworkUnavailable
		/// </summary>
		[Register("onNetworkUnavailable", "()V", "GetOnNetworkUnavailableHandler:Syravo.Core.INetworkAwareInvoker, IxleLio.Android.Support")]
		void OnNetworkUnavailable();
	}
}
