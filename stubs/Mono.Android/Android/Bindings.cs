// Stand-in for the AndroidX types only the Syravo bindings (006-008) name (no Android SDK here):
// base types and the constructors the bindings call.
using System;
using Android.Runtime;

namespace AndroidX.Lifecycle {

	[Register ("androidx/lifecycle/ViewModel", DoNotGenerateAcw=true)]
	public abstract class ViewModel : Java.Lang.Object {
		protected ViewModel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	[Register ("androidx/lifecycle/LiveData", DoNotGenerateAcw=true)]
	public abstract class LiveData : Java.Lang.Object {
		protected LiveData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

namespace AndroidX.CoordinatorLayout.Widget {

	[Register ("androidx/coordinatorlayout/widget/CoordinatorLayout", DoNotGenerateAcw=true)]
	public class CoordinatorLayout : Android.Views.ViewGroup {
		protected CoordinatorLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
