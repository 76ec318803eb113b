/*
 * Exposes one Java boolean query, whether push registration is in place, as a read-only C#
 * property bound to the Java interface.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: PushRegistrationProvider
	/// </summary>
	[Register("syravo/core/PushRegistrationProvider", "", "Syravo.Core.IPushRegistrationProviderInvoker")]
	public interface IPushRegistrationProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: isRegisteredForPush
		/// </summary>
		bool IsRegisteredForPush {
			// The ()Z signature means the Java method takes no arguments and returns boolean.
			[Register("isRegisteredForPush", "()Z", "GetIsRegisteredForPushHandler:Syravo.Core.IPushRegistrationProviderInvoker, IxleLio.Android.Support")]
			get;
		}
	}
}
