/*
 * Managed binding of a Java interface with no members; its Register attribute names the invoker
 * type.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {

	[Register ("syravo/chat/ProfileProvider", "", "Syravo.Chat.IProfileProviderInvoker")]
	public interface IProfileProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
