/*
 * Binds Event$ResponseOptionClicked, an Event recording which MessagingItem.Option was clicked
 * within a MessagingItem.OptionsResponse. The two getters read these objects through separate Java
 * method IDs, and each has an n_ callback so Java can reach C# overrides. The constructor takes
 * the response, then the clicked option, then the timestamp, matching the Java signature.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ResponseOptionClicked']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$ResponseOptionClicked", DoNotGenerateAcw=true)]
		public partial class ResponseOptionClicked : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$ResponseOptionClicked, shared by both getters and the
			/// constructor.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$ResponseOptionClicked", typeof (ResponseOptionClicked));

			/// <summary>
			/// Hides the base handle with the handle of Event$ResponseOptionClicked.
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
			/// Wraps an existing Java ResponseOptionClicked; no Java constructor runs.
			/// </summary>
			protected ResponseOptionClicked (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getClickedOption;
#pragma warning disable 0169
			/// <summary>
			/// Caches the getClickedOption delegate, named in the Register attribute on
			/// ClickedOption.
			/// </summary>
			static Delegate GetGetClickedOptionHandler ()
			{
				if (cb_getClickedOption == null)
					cb_getClickedOption = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetClickedOption);
				return cb_getClickedOption;
			}

			/// <summary>
			/// Bridge for Java calls to getClickedOption on an overriding subclass. The Option is
			/// returned as a new local reference, or a null reference for null.
			/// </summary>
			static IntPtr n_GetClickedOption (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.ResponseOptionClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.ResponseOptionClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.ClickedOption);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ResponseOptionClicked']/method[@name='getClickedOption' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.MessagingItem.Option ClickedOption {
				[Register ("getClickedOption", "()Lsyravo/messaging/MessagingItem$Option;", "GetGetClickedOptionHandler")]
				get {
					const string __id = "getClickedOption.()Lsyravo/messaging/MessagingItem$Option;";
					// Wraps the returned Option, taking over its local reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Option>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			static Delegate cb_getOptionsResponse;
#pragma warning disable 0169
			/// <summary>
			/// Caches the getOptionsResponse delegate for OptionsResponse.
			/// </summary>
			static Delegate GetGetOptionsResponseHandler ()
			{
				if (cb_getOptionsResponse == null)
					cb_getOptionsResponse = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetOptionsResponse);
				return cb_getOptionsResponse;
			}

			/// <summary>
			/// Returns an override's OptionsResponse to Java as a new local reference.
			/// </summary>
			static IntPtr n_GetOptionsResponse (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.ResponseOptionClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.ResponseOptionClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.OptionsResponse);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ResponseOptionClicked']/method[@name='getOptionsResponse' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.MessagingItem.OptionsResponse OptionsResponse {
				[Register ("getOptionsResponse", "()Lsyravo/messaging/MessagingItem$OptionsResponse;", "GetGetOptionsResponseHandler")]
				get {
					const string __id = "getOptionsResponse.()Lsyravo/messaging/MessagingItem$OptionsResponse;";
					// A separate method ID from ClickedOption; the return types in the two
					// signatures differ, so mixing up the __id strings would fail the lookup.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.OptionsResponse>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ResponseOptionClicked']/constructor[@name='Event.ResponseOptionClicked' and count(parameter)=3 and parameter[1][@type='syravo.messaging.MessagingItem.OptionsResponse'] and parameter[2][@type='syravo.messaging.MessagingItem.Option'] and parameter[3][@type='java.util.Date']]"
			[Register (".ctor", "(Lsyravo/messaging/MessagingItem$OptionsResponse;Lsyravo/messaging/MessagingItem$Option;Ljava/util/Date;)V", "")]
			public unsafe ResponseOptionClicked (global::Syravo.Messaging.MessagingItem.OptionsResponse optionsResponse, global::Syravo.Messaging.MessagingItem.Option clickedOption, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when the peer is already bound.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Three slots in order (OptionsResponse, Option, Date). Putting the option
					// before the response would not match the signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((optionsResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) optionsResponse).Handle);
					__args [1] = new JniArgumentValue ((clickedOption == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clickedOption).Handle);
					__args [2] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/MessagingItem$OptionsResponse;Lsyravo/messaging/MessagingItem$Option;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/MessagingItem$OptionsResponse;Lsyravo/messaging/MessagingItem$Option;Ljava/util/Date;)V", this, __args);
				} finally {
					// Keeps all three wrappers alive so their handles stay valid during creation.
					global::System.GC.KeepAlive (optionsResponse);
					global::System.GC.KeepAlive (clickedOption);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
