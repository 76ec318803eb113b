/*
 * Binds a Java class as a plain Java.Lang.Object wrapper; none of its own Java methods can be
 * reached from C#.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[global::Android.Runtime.Register ("syravo/support/DeepLinkingBroadcastReceiver", DoNotGenerateAcw=true)]
	public class DeepLinkingBroadcastReceiver : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class and method lookups for this type. All instances share it, and it is
		/// created once, when the type is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/DeepLinkingBroadcastReceiver", typeof (DeepLinkingBroadcastReceiver));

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

		protected DeepLinkingBroadcastReceiver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
