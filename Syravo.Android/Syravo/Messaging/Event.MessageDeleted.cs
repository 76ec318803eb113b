/*
 * Binds Event$MessageDeleted, an Event carrying the deleted message as a MessagingItem.Query. The
 * Message property reads it through the Java getMessage getter, and n_GetMessage lets Java reach a
 * C# override. The constructor builds the Java event from the message and a timestamp.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MessageDeleted']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$MessageDeleted", DoNotGenerateAcw=true)]
		public partial class MessageDeleted : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$MessageDeleted; its IDs are keyed on getMessage and the
			/// constructor signature.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$MessageDeleted", typeof (MessageDeleted));

			/// <summary>
			/// Hides the base handle with the handle of this nested class.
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
			/// Wraps an existing Java MessageDeleted without calling a Java constructor.
			/// </summary>
			protected MessageDeleted (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getMessage;
#pragma warning disable 0169
			/// <summary>
			/// Creates the getMessage delegate once; the name matches the Register attribute on
			/// Message.
			/// </summary>
			static Delegate GetGetMessageHandler ()
			{
				if (cb_getMessage == null)
					cb_getMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMessage);
				return cb_getMessage;
			}

			/// <summary>
			/// Bridge for Java calls to getMessage on an overriding subclass. The Query is returned
			/// as a new local reference, or a null reference for null.
			/// </summary>
			static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.MessageDeleted __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.MessageDeleted> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Message);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MessageDeleted']/method[@name='getMessage' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.MessagingItem.Query Message {
				[Register ("getMessage", "()Lsyravo/messaging/MessagingItem$Query;", "GetGetMessageHandler")]
				get {
					const string __id = "getMessage.()Lsyravo/messaging/MessagingItem$Query;";
					// Although the getter is named getMessage, its return type in the signature is
					// MessagingItem$Query, and that is what is wrapped here.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MessageDeleted']/constructor[@name='Event.MessageDeleted' and count(parameter)=2 and parameter[1][@type='syravo.messaging.MessagingItem.Query'] and parameter[2][@type='java.util.Date']]"
			[Register (".ctor", "(Lsyravo/messaging/MessagingItem$Query;Ljava/util/Date;)V", "")]
			public unsafe MessageDeleted (global::Syravo.Messaging.MessagingItem.Query message, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation for a peer that is already bound.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The message's existing handle is passed, or a null reference when it is
					// null.
					__args [0] = new JniArgumentValue ((message == null) ? IntPtr.Zero : ((global::Java.Lang.Object) message).Handle);
					__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/MessagingItem$Query;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/MessagingItem$Query;Ljava/util/Date;)V", this, __args);
				} finally {
					// Keeps message and timestamp alive until creation completes.
					global::System.GC.KeepAlive (message);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
