/*
 * Empty managed binding of a Java interface; the Register attribute names the invoker that wraps
 * its instances.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {

	[Register ("syravo/chat/AccountProvider", "", "Syravo.Chat.IAccountProviderInvoker")]
	public interface IAccountProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
