/*
 * Managed peer for a Java class; this binding exposes no fields or methods of it. The static
 * JniPeerMembers supplies the class handle that class_ref and ThresholdClass return. The protected
 * constructor wraps a Java object handed over with the given ownership transfer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[global::Android.Runtime.Register ("syravo/core/CustomNetworkConfig", DoNotGenerateAcw=true)]
	public class CustomNetworkConfig : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/CustomNetworkConfig", typeof (CustomNetworkConfig));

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

		protected CustomNetworkConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
