// Stand-in for the Android framework types the Syravo bindings (006-008) name that the app does not
// use (no Android SDK here). The Android UI stand-in (Android/*, AndroidX/*) holds the full types the
// bindings share with the app (Context, Activity, Intent, Bundle, View, ...), with the
// (IntPtr, JniHandleOwnership) constructors and [Register] names the bindings reach.
using System;
using Android.Runtime;

namespace Android.OS {

	[Register ("android/os/Handler", DoNotGenerateAcw=true)]
	public class Handler : Java.Lang.Object {
		protected Handler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
