// Binding of syravo/core/Identity: named by Syravo.Identity, AnonymousIdentity and the app (MainActivity) but defined nowhere in the first commit;
// written from its callers in the generator's style, with only the members they use.
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[Register ("syravo/core/Identity", "", "Syravo.Core.IIdentityInvoker")]
	public interface IIdentity : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
