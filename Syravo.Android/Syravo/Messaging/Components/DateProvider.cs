/*
 * Managed peer for a Java class in the messaging components package, with no methods bound. A
 * static JniPeerMembers ties it to its Java class name; class_ref and ThresholdClass expose the
 * class handle. The protected constructor wraps an existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging.Components {

	[global::Android.Runtime.Register ("syravo/messaging/components/DateProvider", DoNotGenerateAcw=true)]
	public class DateProvider : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/components/DateProvider", typeof (DateProvider));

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

		protected DateProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
