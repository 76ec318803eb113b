/*
 * Binds the Java class syravo/messaging/Event to C# through JNI; every event type in the files
 * that follow is nested in it and derives from it. Each event has a type string and a
 * java.util.Date timestamp, and the four string constants mirror Java string fields. A property
 * read goes from C# through the method IDs cached in _members to the Java getter, and the static
 * n_ callbacks carry Java calls back into C# overrides of those getters. The constructor creates
 * the Java object and attaches it to this peer in a fixed order: start, SetHandle, finish.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;
using Java.Util.Concurrent;

namespace Syravo.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']"
	[global::Android.Runtime.Register ("syravo/messaging/Event", DoNotGenerateAcw=true)]
	public abstract partial class Event : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']/field[@name='ACTIVITY_RESULT_RECEIVED']"
		[Register ("ACTIVITY_RESULT_RECEIVED")]
		public const string ActivityResultReceived = (string) "activity_result_received";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']/field[@name='MESSAGE_COPIED']"
		[Register ("MESSAGE_COPIED")]
		public const string MessageCopied = (string) "message_copied";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']/field[@name='RETRY_SEND_ATTACHMENT_CLICKED']"
		[Register ("RETRY_SEND_ATTACHMENT_CLICKED")]
		public const string RetrySendAttachmentClicked = (string) "retry_send_attachment_clicked";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']/field[@name='TRANSFER_OPTION_CLICKED']"
		[Register ("TRANSFER_OPTION_CLICKED")]
		public const string TransferOptionClicked = (string) "transfer_option_clicked";

		/// <summary>
		/// Caches the JNI class reference and the method IDs, keyed by the "name.signature" strings
		/// used below. Every member of Event resolves through it, so the class path must match the
		/// Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event", typeof (Event));

		/// <summary>
		/// Raw JNI handle of the Java Event class, for other code in the assembly; each nested
		/// event type hides it with its own.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both thresholds name this binding's own Java class and managed type. The runtime uses
		/// them to tell a plain Event peer apart from a C# subclass of it.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists without running any Java constructor; transfer
		/// states whether this wrapper takes over the given reference.
		/// </summary>
		protected Event (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Ljava/lang/String;Ljava/util/Date;)V", "")]
		public unsafe Event (string type, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the peer is already bound to a Java object, for example because construction
			// started on the Java side, no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// NewString makes a new java.lang.String as a local JNI reference; the finally block
			// frees it whatever happens.
			IntPtr native_type = JNIEnv.NewString (type);
			try {
				// Slots follow the signature order (String, Date). A null timestamp is passed to
				// Java as a null reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_type);
				__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
				// StartCreateInstance gives the reference for the new object, looked up for
				// this.GetType() so that a C# subclass maps to its own Java class. SetHandle binds
				// that reference to this peer and takes over the local reference.
				// FinishCreateInstance must come after it, with the same signature and arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/util/Date;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/util/Date;)V", this, __args);
			} finally {
				// Runs even when creation throws, so the string reference is never left behind.
				JNIEnv.DeleteLocalRef (native_type);
				// Keeps timestamp's wrapper reachable up to here, so the handle placed in __args
				// stays valid for the whole JNI call.
				global::System.GC.KeepAlive (timestamp);
			}
		}

		/// <summary>
		/// The marshalling delegate is held in a static field so it stays alive as long as Java may
		/// call through it.
		/// </summary>
		static Delegate cb_getTimestamp;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of Register on Timestamp. The runtime looks it up by that
		/// name when a C# subclass overrides Timestamp, which is why the 0169 warning is switched
		/// off around it.
		/// </summary>
		static Delegate GetGetTimestampHandler ()
		{
			if (cb_getTimestamp == null)
				cb_getTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTimestamp);
			return cb_getTimestamp;
		}

		/// <summary>
		/// Java's entry into a C# override of getTimestamp. It finds the peer for native__this
		/// without taking over that reference, reads the property, and returns a new local
		/// reference, or a null one when the value is null.
		/// </summary>
		static IntPtr n_GetTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.Event __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Timestamp);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']/method[@name='getTimestamp' and count(parameter)=0]"
		public virtual unsafe global::Java.Util.Date Timestamp {
			[Register ("getTimestamp", "()Ljava/util/Date;", "GetGetTimestampHandler")]
			get {
				const string __id = "getTimestamp.()Ljava/util/Date;";
				// TransferLocalRef lets the returned Date wrapper own and release the local
				// reference; a null Java result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getType;
#pragma warning disable 0169
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetType);
			return cb_getType;
		}

		static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.Event __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The C# string is turned into a new java.lang.String local reference, which JNI then
			// hands to the Java caller.
			return JNIEnv.NewString (__this.Type);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']/method[@name='getType' and count(parameter)=0]"
		public virtual unsafe string Type {
			[Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler")]
			get {
				const string __id = "getType.()Ljava/lang/String;";
				// GetString converts the returned java.lang.String into a C# string and releases
				// its local reference.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
