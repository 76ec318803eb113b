/*
 * Wraps a Java fragment class so C# can hold its instances as AndroidX fragments. It adds no Java
 * methods of its own.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Guide {

	[global::Android.Runtime.Register ("syravo/support/guide/HelpCenterFragment", DoNotGenerateAcw=true)]
	public class HelpCenterFragment : global::AndroidX.Fragment.App.Fragment {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/guide/HelpCenterFragment", typeof (HelpCenterFragment));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returning this type's own JNI class lets the runtime tell a direct instance from a
		/// managed subclass when it dispatches inherited virtual calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected HelpCenterFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
