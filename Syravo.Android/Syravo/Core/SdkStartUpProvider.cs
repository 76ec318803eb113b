/*
 * Abstract managed peer for a Java class whose one bound member is the startup callback. The
 * static JniPeerMembers links the type to its Java class. Subclasses implement OnStartUp, which
 * the Register attribute ties to the Java method onStartUp.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[global::Android.Runtime.Register ("syravo/core/SdkStartUpProvider", DoNotGenerateAcw=true)]
	public abstract class SdkStartUpProvider : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/SdkStartUpProvider", typeof (SdkStartUpProvider));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected SdkStartUpProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The JNI signature takes an Android Context and returns void.
		/// </summary>
		[Register ("onStartUp", "(Landroid/content/Context;)V", "")]
		protected abstract void OnStartUp (global::Android.Content.Context context);
	}
}
