/*
 * Managed binding of a Java interface with no members; instances come through its registered
 * invoker.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[Register ("syravo/core/Identity", "", "Syravo.Core.IIdentityInvoker")]
	public interface IIdentity : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
