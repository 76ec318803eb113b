/*
 * Binds a Java interface with no methods. Java objects implementing it are wrapped through the
 * named invoker type.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[Register ("syravo/support/HelpCenterProvider", "", "Syravo.Support.IHelpCenterProviderInvoker")]
	public interface IHelpCenterProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
