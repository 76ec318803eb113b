/*
 * Lets C# hold Java objects of this interface type. It declares no methods, only the peer and
 * disposal contract.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[Register ("syravo/support/SupportSettingsProvider", "", "Syravo.Support.ISupportSettingsProviderInvoker")]
	public interface ISupportSettingsProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
