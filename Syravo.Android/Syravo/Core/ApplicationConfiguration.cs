/*
 * Managed peer for a Java class that exposes nothing beyond what wrapping needs. The static
 * JniPeerMembers ties the type to its Java class name; class_ref and ThresholdClass both return
 * that class's handle. The protected constructor wraps an existing Java object, with handle
 * ownership given by transfer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[global::Android.Runtime.Register ("syravo/core/ApplicationConfiguration", DoNotGenerateAcw=true)]
	public class ApplicationConfiguration : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/ApplicationConfiguration", typeof (ApplicationConfiguration));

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

		protected ApplicationConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
