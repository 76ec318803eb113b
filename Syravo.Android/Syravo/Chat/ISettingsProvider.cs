/*
 * Memberless binding of a Java interface, registered together with the invoker type that wraps
 * Java instances.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {

	[Register ("syravo/chat/SettingsProvider", "", "Syravo.Chat.ISettingsProviderInvoker")]
	public interface ISettingsProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
