// Binding of syravo/support/SupportSettingsProvider: named by RequestListModule_ModelFactory but defined nowhere in the first commit;
// written from its callers in the generator's style, with only the members they use.
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[Register ("syravo/support/SupportSettingsProvider", "", "Syravo.Support.ISupportSettingsProviderInvoker")]
	public interface ISupportSettingsProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
