/*
 * Memberless managed view of a Java interface, registered along with its invoker type.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[Register ("syravo/core/UserProvider", "", "Syravo.Core.IUserProviderInvoker")]
	public interface IUserProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
