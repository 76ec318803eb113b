// Binding of syravo/chat/AccountProvider: named by IProviders and its invoker but defined nowhere in the first commit;
// written from its callers in the generator's style, with only the members they use.
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {

	[Register ("syravo/chat/AccountProvider", "", "Syravo.Chat.IAccountProviderInvoker")]
	public interface IAccountProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
