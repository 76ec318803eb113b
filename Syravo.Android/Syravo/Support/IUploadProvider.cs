/*
 * Binds a Java interface with no methods so its implementations can be held in C# as IJavaObject
 * peers.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[Register ("syravo/support/UploadProvider", "", "Syravo.Support.IUploadProviderInvoker")]
	public interface IUploadProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {
	}
}
