// Binding of syravo/support/HelpCenterProvider: named by Support's IProviderStore, its invoker, ISupportSdkComponent and IHelpCenterProviderInvoker but defined nowhere in the first commit;
// written from its callers in the generator's style, with only the members they use.
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[Register ("syravo/support/HelpCenterProvider", "", "Syravo.Support.IHelpCenterProviderInvoker")]
	public interface IHelpCenterProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
