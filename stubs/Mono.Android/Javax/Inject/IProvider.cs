// Stand-in for the javax.inject binding (no Android runtime here).
using Android.Runtime;
using Java.Interop;

namespace Javax.Inject {

	[Register ("javax/inject/Provider", "", "Javax.Inject.IProviderInvoker")]
	public interface IProvider : IJavaObject, IJavaPeerable {
		Java.Lang.Object Get ();
	}
}
