/*
 * Binds the Java class syravo/support/request/RequestActivity as an AppCompat activity. One cached
 * JNI peer table serves its class lookups, and its Java counterpart is built by a two-step create
 * sequence.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Request
{
	[Register ("syravo/support/request/RequestActivity", DoNotGenerateAcw = true)]
	public class RequestActivity : AndroidX.AppCompat.App.AppCompatActivity
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/request/RequestActivity", typeof (RequestActivity));

		internal static nint class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected RequestActivity (nint javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe RequestActivity ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";

			// A nonzero handle means a Java instance is already attached to this peer, so no
			// second one is created.
			if (Handle != IntPtr.Zero)
				return;

			var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), null);
			// TransferLocalRef gives the peer ownership of the new local reference. This must come
			// before FinishCreateInstance so the Java object is tied to this peer before
			// construction ends.
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (signature, this, null);
		}
	}
}
