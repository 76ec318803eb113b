/*
 * Binds the Java class syravo/support/request/RequestModule as a plain Java object with a cached
 * JNI peer table. It exposes no methods and no public constructor, so managed instances come only
 * from wrapping existing Java references through the protected constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Request
{
	[Register ("syravo/support/request/RequestModule", DoNotGenerateAcw = true)]
	public class RequestModule : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/request/RequestModule", typeof (RequestModule));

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

		protected RequestModule (nint javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
