/*
 * Wraps a Java class as a Java.Lang.Object so its instances can pass between Java and C#. It
 * exposes nothing beyond the peer members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Request {

	[global::Android.Runtime.Register ("syravo/support/request/RequestViewConversationsDisabled", DoNotGenerateAcw=true)]
	public class RequestViewConversationsDisabled : global::Java.Lang.Object {
		/// <summary>
		/// Static and per type: every instance resolves JNI calls through this one table, which is
		/// bound to the Java class by its JNI name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/request/RequestViewConversationsDisabled", typeof (RequestViewConversationsDisabled));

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

		protected RequestViewConversationsDisabled (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
