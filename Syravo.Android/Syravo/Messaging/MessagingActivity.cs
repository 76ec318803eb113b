/*
 * Wraps a Java AppCompat activity class so C# can hold its instances and call its static builder
 * method. All member lookups go through the one static _members table, which maps the JNI class
 * name to this managed type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	[global::Android.Runtime.Register ("syravo/messaging/MessagingActivity", DoNotGenerateAcw=true)]
	public class MessagingActivity : global::AndroidX.AppCompat.App.AppCompatActivity {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingActivity", typeof (MessagingActivity));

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

		protected MessagingActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("builder", "()Lsyravo/messaging/MessagingConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Messaging.MessagingConfiguration.Builder Builder ()
		{
			const string __id = "builder.()Lsyravo/messaging/MessagingConfiguration$Builder;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// The Java call returns a local reference. TransferLocalRef hands it to the returned
			// wrapper, which then owns and releases it, so this method needs no DeleteLocalRef.
			return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
