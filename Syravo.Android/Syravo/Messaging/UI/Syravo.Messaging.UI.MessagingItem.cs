/*
 * Wraps a Java class so C# code can hold and pass its instances. Beyond the peer plumbing, it
 * exposes no Java members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging.UI {

	[global::Android.Runtime.Register ("syravo/messaging/ui/MessagingItem", DoNotGenerateAcw=true)]
	public class MessagingItem : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ui/MessagingItem", typeof (MessagingItem));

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
		/// The runtime uses this to wrap an existing Java object. The transfer argument says
		/// whether the wrapper takes over the JNI reference or leaves it with the caller.
		/// </summary>
		protected MessagingItem (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
