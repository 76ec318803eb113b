/*
 * Managed peer for a Java class that has no members bound here. JniPeerMembers is keyed by the
 * Java class name; class_ref and ThresholdClass return its class handle. The protected constructor
 * wraps a handle passed in from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[global::Android.Runtime.Register ("syravo/core/PageView", DoNotGenerateAcw=true)]
	public class PageView : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/PageView", typeof (PageView));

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

		protected PageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
