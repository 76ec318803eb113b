/*
 * Wraps existing Java syravo/messaging/MessagingItem objects from a JNI handle and its ownership
 * mode, answering member lookups and dispatch-type checks from one static peer-member table bound
 * to that Java class.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Syravo.Messaging {
	[global::Android.Runtime.RegisterAttribute ("syravo/messaging/MessagingItem", DoNotGenerateAcw=true)]
	internal class MessagingItemInvoker : MessagingItem {
		public MessagingItemInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingItem", typeof (MessagingItemInvoker));
	}
}
