// Binding of syravo/chat/SettingsProvider: named by IProviders and its invoker but defined nowhere in the first commit;
// written from its callers in the generator's style, with only the members they use.
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {

	[Register ("syravo/chat/SettingsProvider", "", "Syravo.Chat.ISettingsProviderInvoker")]
	public interface ISettingsProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
