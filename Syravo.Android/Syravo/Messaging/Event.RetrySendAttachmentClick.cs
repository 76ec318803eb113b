/*
 * Binds Event$RetrySendAttachmentClick, an Event carrying the MessagingItem.FileQuery whose
 * sending failed. FailedFileQuery reads it through the Java getter, and n_GetFailedFileQuery lets
 * Java reach a C# override. The constructor builds the Java event from that query and a timestamp.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.RetrySendAttachmentClick']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$RetrySendAttachmentClick", DoNotGenerateAcw=true)]
		public partial class RetrySendAttachmentClick : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$RetrySendAttachmentClick; IDs keyed on getFailedFileQuery and
			/// the constructor signature.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$RetrySendAttachmentClick", typeof (RetrySendAttachmentClick));

			/// <summary>
			/// Hides the base handle with that of Event$RetrySendAttachmentClick.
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
			/// Wraps an existing Java RetrySendAttachmentClick without creating one.
			/// </summary>
			protected RetrySendAttachmentClick (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getFailedFileQuery;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate once; its name is the handler string on FailedFileQuery's
			/// Register attribute.
			/// </summary>
			static Delegate GetGetFailedFileQueryHandler ()
			{
				if (cb_getFailedFileQuery == null)
					cb_getFailedFileQuery = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFailedFileQuery);
				return cb_getFailedFileQuery;
			}

			/// <summary>
			/// Java's route into a C# override of getFailedFileQuery. The FileQuery goes back as a
			/// new local reference, or a null reference for null.
			/// </summary>
			static IntPtr n_GetFailedFileQuery (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.RetrySendAttachmentClick __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.RetrySendAttachmentClick> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.FailedFileQuery);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.RetrySendAttachmentClick']/method[@name='getFailedFileQuery' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.MessagingItem.FileQuery FailedFileQuery {
				[Register ("getFailedFileQuery", "()Lsyravo/messaging/MessagingItem$FileQuery;", "GetGetFailedFileQueryHandler")]
				get {
					const string __id = "getFailedFileQuery.()Lsyravo/messaging/MessagingItem$FileQuery;";
					// The signature's return type must stay MessagingItem$FileQuery for the method
					// ID lookup to succeed.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.RetrySendAttachmentClick']/constructor[@name='Event.RetrySendAttachmentClick' and count(parameter)=2 and parameter[1][@type='syravo.messaging.MessagingItem.FileQuery'] and parameter[2][@type='java.util.Date']]"
			[Register (".ctor", "(Lsyravo/messaging/MessagingItem$FileQuery;Ljava/util/Date;)V", "")]
			public unsafe RetrySendAttachmentClick (global::Syravo.Messaging.MessagingItem.FileQuery failedFileQuery, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when the peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Passes failedFileQuery by its existing handle, with null sent as a null
					// reference.
					__args [0] = new JniArgumentValue ((failedFileQuery == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failedFileQuery).Handle);
					__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/MessagingItem$FileQuery;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/MessagingItem$FileQuery;Ljava/util/Date;)V", this, __args);
				} finally {
					// Keeps both arguments reachable until the Java event is created.
					global::System.GC.KeepAlive (failedFileQuery);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
