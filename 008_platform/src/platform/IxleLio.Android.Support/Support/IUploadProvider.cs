// Binding of syravo/support/UploadProvider: named by Support's IProviderStore and its invoker but defined nowhere in the first commit;
// written from its callers in the generator's style, with only the members they use.
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[Register ("syravo/support/UploadProvider", "", "Syravo.Support.IUploadProviderInvoker")]
	public interface IUploadProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
