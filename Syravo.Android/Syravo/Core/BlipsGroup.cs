/*
 * Sealed binding of a Java enum that exposes no values or members. JniPeerMembers links it to its
 * Java class; class_ref and ThresholdClass give that class handle. It is built only by wrapping a
 * handle through its internal constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[global::Android.Runtime.Register ("syravo/core/BlipsGroup", DoNotGenerateAcw=true)]
	public sealed class BlipsGroup : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/BlipsGroup", typeof (BlipsGroup));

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

		internal BlipsGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
