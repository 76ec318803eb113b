/*
 * Managed peer for a registered Java class, letting .NET code call that class's static engine()
 * method. Member lookups go through a static JniPeerMembers keyed by the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {

	[global::Android.Runtime.Register ("syravo/chat/ChatEngine", DoNotGenerateAcw=true)]
	public class ChatEngine : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatEngine", typeof (ChatEngine));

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
		/// Wraps an existing Java instance; what happens to the handle follows transfer.
		/// </summary>
		protected ChatEngine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("engine", "()Lsyravo/messaging/Engine;", "")]
		public static unsafe global::Syravo.Messaging.IEngine Engine ()
		{
			const string __id = "engine.()Lsyravo/messaging/Engine;";
			// The call takes no arguments; TransferLocalRef hands the returned local reference to
			// the wrapper, so it is not freed here.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IEngine> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
