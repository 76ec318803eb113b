using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: RetryAction
	/// </summary>
	[Register("syravo/core/RetryAction", "", "Syravo.Core.IRetryActionInvoker")]
	public interface IRetryAction : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: onRetry
		/// </summary>
		[Register("onRetry", "()V", "GetOnRetryHandler:Syravo.Core.IRetryActionInvoker, IxleLio.Android.Support")]
		void OnRetry();
	}
}
