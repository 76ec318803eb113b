/*
 * Binds Event$CopyQueryClick, an Event that carries a MessagingItem.Query. The Query property
 * reads it through the Java getter, and n_GetQuery lets Java reach a C# override. The constructor
 * builds the Java event from the query and a timestamp.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.CopyQueryClick']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$CopyQueryClick", DoNotGenerateAcw=true)]
		public partial class CopyQueryClick : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$CopyQueryClick; lookups key on the getQuery and constructor
			/// signature strings below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$CopyQueryClick", typeof (CopyQueryClick));

			/// <summary>
			/// Hides the inherited class_ref so it yields this nested class's handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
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
			/// Wraps a Java CopyQueryClick that already exists; no Java constructor runs.
			/// </summary>
			protected CopyQueryClick (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getQuery;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on first use and keeps it in the static field so it is not
			/// collected while Java holds it.
			/// </summary>
			static Delegate GetGetQueryHandler ()
			{
				if (cb_getQuery == null)
					cb_getQuery = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetQuery);
				return cb_getQuery;
			}

			/// <summary>
			/// Java's route into a C# override of getQuery. It returns the override's query as a
			/// new local reference, or a null reference when the value is null.
			/// </summary>
			static IntPtr n_GetQuery (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.CopyQueryClick __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.CopyQueryClick> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Query);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.CopyQueryClick']/method[@name='getQuery' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.MessagingItem.Query Query {
				[Register ("getQuery", "()Lsyravo/messaging/MessagingItem$Query;", "GetGetQueryHandler")]
				get {
					const string __id = "getQuery.()Lsyravo/messaging/MessagingItem$Query;";
					// The return type in the signature must stay MessagingItem$Query for the
					// method ID lookup to succeed.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.CopyQueryClick']/constructor[@name='Event.CopyQueryClick' and count(parameter)=2 and parameter[1][@type='syravo.messaging.MessagingItem.Query'] and parameter[2][@type='java.util.Date']]"
			[Register (".ctor", "(Lsyravo/messaging/MessagingItem$Query;Ljava/util/Date;)V", "")]
			public unsafe CopyQueryClick (global::Syravo.Messaging.MessagingItem.Query query, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A peer already bound to a Java object skips construction.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Passes the query's existing handle, or a null reference for a null query; no
					// local reference is created here.
					__args [0] = new JniArgumentValue ((query == null) ? IntPtr.Zero : ((global::Java.Lang.Object) query).Handle);
					__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/MessagingItem$Query;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/MessagingItem$Query;Ljava/util/Date;)V", this, __args);
				} finally {
					// Holds query and timestamp alive until the Java object exists.
					global::System.GC.KeepAlive (query);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
