/*
 * Gives C# a wrapper type for a Java class so its instances can be held and passed around. No Java
 * methods are bound on it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Request {

	[global::Android.Runtime.Register ("syravo/support/request/RequestViewConversationsEnabled", DoNotGenerateAcw=true)]
	public class RequestViewConversationsEnabled : global::Java.Lang.Object {
		/// <summary>
		/// The class name here must match the Java class exactly, because lookups of the class and
		/// its members go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/request/RequestViewConversationsEnabled", typeof (RequestViewConversationsEnabled));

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

		protected RequestViewConversationsEnabled (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
