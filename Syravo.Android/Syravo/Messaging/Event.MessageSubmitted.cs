/*
 * Binds Event$MessageSubmitted, an Event carrying submitted text. The constructor takes it as
 * message and sends it to Java as a java.lang.String, and the TextInput property reads it back
 * through getTextInput. n_GetTextInput lets Java reach a C# override of TextInput.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MessageSubmitted']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$MessageSubmitted", DoNotGenerateAcw=true)]
		public partial class MessageSubmitted : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$MessageSubmitted, holding the getTextInput and constructor
			/// IDs.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$MessageSubmitted", typeof (MessageSubmitted));

			/// <summary>
			/// Hides the base handle with the handle of Event$MessageSubmitted.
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
			/// Wraps an existing Java MessageSubmitted without running a Java constructor.
			/// </summary>
			protected MessageSubmitted (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getTextInput;
#pragma warning disable 0169
			/// <summary>
			/// Creates the getTextInput delegate once and reuses it.
			/// </summary>
			static Delegate GetGetTextInputHandler ()
			{
				if (cb_getTextInput == null)
					cb_getTextInput = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTextInput);
				return cb_getTextInput;
			}

			/// <summary>
			/// Converts the override's C# string into a new java.lang.String local reference for
			/// Java.
			/// </summary>
			static IntPtr n_GetTextInput (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.MessageSubmitted __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.MessageSubmitted> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.TextInput);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MessageSubmitted']/method[@name='getTextInput' and count(parameter)=0]"
			public virtual unsafe string TextInput {
				[Register ("getTextInput", "()Ljava/lang/String;", "GetGetTextInputHandler")]
				get {
					const string __id = "getTextInput.()Ljava/lang/String;";
					// GetString turns the Java string into a C# string and releases its local
					// reference.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MessageSubmitted']/constructor[@name='Event.MessageSubmitted' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Date']]"
			[Register (".ctor", "(Ljava/lang/String;Ljava/util/Date;)V", "")]
			public unsafe MessageSubmitted (string message, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A peer already bound to Java returns early.
				if (Handle != IntPtr.Zero)
					return;

			// Unlike object arguments, the text must first become a new Java string reference,
			// which the finally block deletes.
			IntPtr native_message = JNIEnv.NewString (message);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_message);
					__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/util/Date;)V", this, __args);
				} finally {
			// Frees the string reference even if creation throws; only timestamp needs keeping
			// alive after it.
			JNIEnv.DeleteLocalRef (native_message);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
