/*
 * Sealed managed wrapper for a Java enum type with no constants or methods bound. The static
 * JniPeerMembers binds it to the Java class name, whose handle class_ref and ThresholdClass
 * return. Its one internal constructor wraps an existing Java handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[global::Android.Runtime.Register ("syravo/core/AuthenticationType", DoNotGenerateAcw=true)]
	public sealed class AuthenticationType : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/AuthenticationType", typeof (AuthenticationType));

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

		internal AuthenticationType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
