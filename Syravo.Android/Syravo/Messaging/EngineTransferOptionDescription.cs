/*
 * Managed peer for a Java nested class, named with '$' in JNI form, that the engine's
 * TransferOptionDescription property returns. No members are bound. JniPeerMembers supplies the
 * class handle used by class_ref and ThresholdClass. The protected constructor wraps a handle
 * passed from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	[global::Android.Runtime.Register ("syravo/messaging/Engine$TransferOptionDescription", DoNotGenerateAcw=true)]
	public class EngineTransferOptionDescription : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Engine$TransferOptionDescription", typeof (EngineTransferOptionDescription));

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

		protected EngineTransferOptionDescription (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
