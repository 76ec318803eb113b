// Binding of syravo/core/UserProvider: named by Core's IProviderStore but defined nowhere in the first commit;
// written from its callers in the generator's style, with only the members they use.
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[Register ("syravo/core/UserProvider", "", "Syravo.Core.IUserProviderInvoker")]
	public interface IUserProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
