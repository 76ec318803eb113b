/*
 * Binds a Java enum as a sealed subclass of Java.Lang.Enum. No constants or methods of the enum
 * are exposed here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[global::Android.Runtime.Register ("syravo/support/RequestStatus", DoNotGenerateAcw=true)]
	public sealed class RequestStatus : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/RequestStatus", typeof (RequestStatus));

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

		/// <summary>
		/// Because this is internal, only this assembly can wrap a Java enum constant in this type.
		/// Because the class is sealed, it has no managed subclasses.
		/// </summary>
		internal RequestStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
