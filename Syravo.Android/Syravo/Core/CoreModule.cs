/*
 * Managed peer of a Java class with no bound members. A static JniPeerMembers maps the type to its
 * Java class name; both class_ref and ThresholdClass return the handle of that class. The
 * protected constructor adopts an existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	[global::Android.Runtime.Register ("syravo/core/CoreModule", DoNotGenerateAcw=true)]
	public class CoreModule : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/CoreModule", typeof (CoreModule));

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

		protected CoreModule (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
