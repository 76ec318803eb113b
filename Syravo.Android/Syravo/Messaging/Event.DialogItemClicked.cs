/*
 * Binds Event$DialogItemClicked, an Event describing a dialog click. It exposes a
 * DialogContent.Config, a positive flag, a string payload and a previous Config. It has no public
 * constructor; instances come from the nested Builder. The Builder takes timestamp, config and
 * isPositive up front, lets SetPayload and SetPreviousConfig be chained, and returns the Java
 * event from Build. Every getter and builder method has an n_ callback so Java can reach C#
 * overrides.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$DialogItemClicked", DoNotGenerateAcw=true)]
		public partial class DialogItemClicked : global::Syravo.Messaging.Event {
			/// <summary>
			/// Member cache for Event$DialogItemClicked; the nested Builder keeps its own separate
			/// cache for its Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$DialogItemClicked", typeof (DialogItemClicked));

			/// <summary>
			/// Hides Event.class_ref with the handle of Event$DialogItemClicked.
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
			/// The only constructor of this class. It wraps an existing Java DialogItemClicked,
			/// such as the one Build returns, without running Java code.
			/// </summary>
			protected DialogItemClicked (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getConfig;
#pragma warning disable 0169
			/// <summary>
			/// Caches the getConfig delegate after its first creation; found by name through the
			/// Register attribute on Config.
			/// </summary>
			static Delegate GetGetConfigHandler ()
			{
				if (cb_getConfig == null)
					cb_getConfig = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetConfig);
				return cb_getConfig;
			}

			/// <summary>
			/// Bridge for Java calls to getConfig on an overriding subclass; the override's Config
			/// is returned as a new local reference.
			/// </summary>
			static IntPtr n_GetConfig (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.DialogItemClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Config);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked']/method[@name='getConfig' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.DialogContent.Config Config {
				[Register ("getConfig", "()Lsyravo/messaging/DialogContent$Config;", "GetGetConfigHandler")]
				get {
					const string __id = "getConfig.()Lsyravo/messaging/DialogContent$Config;";
					// Wraps the returned Config and takes over its local reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Config>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			static Delegate cb_isPositive;
#pragma warning disable 0169
			/// <summary>
			/// isPositive returns a Java boolean, so its callback uses the _JniMarshal_PP_Z shape
			/// and passes a C# bool straight back.
			/// </summary>
			static Delegate GetIsPositiveHandler ()
			{
				if (cb_isPositive == null)
					cb_isPositive = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsPositive);
				return cb_isPositive;
			}

			static bool n_IsPositive (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.DialogItemClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// A bool needs no reference handling; the override's value is returned as is.
				return __this.IsPositive;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked']/method[@name='isPositive' and count(parameter)=0]"
			public virtual unsafe bool IsPositive {
				[Register ("isPositive", "()Z", "GetIsPositiveHandler")]
				get {
					const string __id = "isPositive.()Z";
					// InvokeVirtualBooleanMethod yields the Java boolean as a C# bool.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				}
			}

			static Delegate cb_getPayload;
#pragma warning disable 0169
			/// <summary>
			/// Caches the delegate for getPayload, named in the Register attribute on Payload.
			/// </summary>
			static Delegate GetGetPayloadHandler ()
			{
				if (cb_getPayload == null)
					cb_getPayload = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPayload);
				return cb_getPayload;
			}

			static IntPtr n_GetPayload (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.DialogItemClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Payload is a C# string, so the bridge makes a new java.lang.String local
				// reference for Java.
				return JNIEnv.NewString (__this.Payload);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked']/method[@name='getPayload' and count(parameter)=0]"
			public virtual unsafe string Payload {
				[Register ("getPayload", "()Ljava/lang/String;", "GetGetPayloadHandler")]
				get {
					const string __id = "getPayload.()Ljava/lang/String;";
					// Converts the returned Java string and releases its local reference.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			static Delegate cb_getPreviousConfig;
#pragma warning disable 0169
			/// <summary>
			/// Caches the delegate for getPreviousConfig.
			/// </summary>
			static Delegate GetGetPreviousConfigHandler ()
			{
				if (cb_getPreviousConfig == null)
					cb_getPreviousConfig = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPreviousConfig);
				return cb_getPreviousConfig;
			}

			static IntPtr n_GetPreviousConfig (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.DialogItemClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the override's previous Config to Java as a new local reference, or a
				// null reference for null.
				return JNIEnv.ToLocalJniHandle (__this.PreviousConfig);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked']/method[@name='getPreviousConfig' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.DialogContent.Config PreviousConfig {
				[Register ("getPreviousConfig", "()Lsyravo/messaging/DialogContent$Config;", "GetGetPreviousConfigHandler")]
				get {
					const string __id = "getPreviousConfig.()Lsyravo/messaging/DialogContent$Config;";
					// Config and PreviousConfig share a type but not a method ID. Swapping the
					// __id strings would swap the two values without any error.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Config>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked.Builder']"
			[global::Android.Runtime.Register ("syravo/messaging/Event$DialogItemClicked$Builder", DoNotGenerateAcw=true)]
			public partial class Builder : global::Java.Lang.Object {

				/// <summary>
				/// Member cache for the Java class Event$DialogItemClicked$Builder; every builder
				/// call resolves through it.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$DialogItemClicked$Builder", typeof (Builder));

				/// <summary>
				/// JNI class handle of the Builder's Java class.
				/// </summary>
				internal static IntPtr class_ref {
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
				/// Wraps an existing Java Builder, for example the one a setter returns.
				/// </summary>
				protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				static Delegate cb_build;
#pragma warning disable 0169
				/// <summary>
				/// Caches the build delegate, named in the Register attribute on Build.
				/// </summary>
				static Delegate GetBuildHandler ()
				{
					if (cb_build == null)
						cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
					return cb_build;
				}

				/// <summary>
				/// Lets Java call a C# override of Build. The event it returns goes back as a new
				/// local reference.
				/// </summary>
				static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
				{
					global::Syravo.Messaging.Event.DialogItemClicked.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
					return JNIEnv.ToLocalJniHandle (__this.Build ());
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked.Builder']/method[@name='build' and count(parameter)=0]"
				[Register ("build", "()Lsyravo/messaging/Event$DialogItemClicked;", "GetBuildHandler")]
				public virtual unsafe global::Syravo.Messaging.Event.DialogItemClicked Build ()
				{
					const string __id = "build.()Lsyravo/messaging/Event$DialogItemClicked;";
					// Asks the Java builder for the finished event and wraps it as a
					// DialogItemClicked, taking over the local reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}

				/// <summary>
				/// The field and handler names carry the JNI parameter type, matching the handler
				/// string in the Register attribute on SetPayload.
				/// </summary>
				static Delegate cb_setPayload_Ljava_lang_String_;
#pragma warning disable 0169
				static Delegate GetSetPayload_Ljava_lang_String_Handler ()
				{
					if (cb_setPayload_Ljava_lang_String_ == null)
						cb_setPayload_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetPayload_Ljava_lang_String_);
					return cb_setPayload_Ljava_lang_String_;
				}

				/// <summary>
				/// Bridge for Java calls to setPayload on an overriding Builder subclass.
				/// </summary>
				static IntPtr n_SetPayload_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_payload)
				{
					global::Syravo.Messaging.Event.DialogItemClicked.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
					// The incoming string belongs to the JNI call, so it is read with
					// DoNotTransfer and not freed here.
					string payload = JNIEnv.GetString (native_payload, JniHandleOwnership.DoNotTransfer);
					// The Builder returned by the override goes back to Java as a new local
					// reference.
					return JNIEnv.ToLocalJniHandle (__this.SetPayload (payload));
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked.Builder']/method[@name='setPayload' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[Register ("setPayload", "(Ljava/lang/String;)Lsyravo/messaging/Event$DialogItemClicked$Builder;", "GetSetPayload_Ljava_lang_String_Handler")]
				public virtual unsafe global::Syravo.Messaging.Event.DialogItemClicked.Builder SetPayload (string payload)
				{
					// The payload becomes a new java.lang.String local reference, which the
					// finally block deletes after the call.
					IntPtr native_payload = JNIEnv.NewString (payload);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_payload);
						const string __id = "setPayload.(Ljava/lang/String;)Lsyravo/messaging/Event$DialogItemClicked$Builder;";
						// The Java setter returns a Builder, which is wrapped so calls can be
						// chained, as in new Builder(ts, config,
						// true).SetPayload(p).SetPreviousConfig(c).Build().
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						// Frees the string reference even if the Java call throws.
						JNIEnv.DeleteLocalRef (native_payload);
					}
				}

				static Delegate cb_setPreviousConfig_Lsyravo_messaging_DialogContent_Config_;
#pragma warning disable 0169
				/// <summary>
				/// Caches the delegate for setPreviousConfig; the long names encode the
				/// DialogContent$Config parameter type.
				/// </summary>
				static Delegate GetSetPreviousConfig_Lsyravo_messaging_DialogContent_Config_Handler ()
				{
					if (cb_setPreviousConfig_Lsyravo_messaging_DialogContent_Config_ == null)
						cb_setPreviousConfig_Lsyravo_messaging_DialogContent_Config_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetPreviousConfig_Lsyravo_messaging_DialogContent_Config_);
					return cb_setPreviousConfig_Lsyravo_messaging_DialogContent_Config_;
				}

				/// <summary>
				/// Bridge for Java calls to setPreviousConfig on an overriding Builder subclass.
				/// </summary>
				static IntPtr n_SetPreviousConfig_Lsyravo_messaging_DialogContent_Config_ (IntPtr jnienv, IntPtr native__this, IntPtr native_previousConfig)
				{
					global::Syravo.Messaging.Event.DialogItemClicked.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
					// previousConfig arrives as a JNI argument reference, so its wrapper is
					// obtained without taking ownership.
					global::Syravo.Messaging.DialogContent.Config previousConfig = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Config> (native_previousConfig, JniHandleOwnership.DoNotTransfer);
					// The override's returned Builder is handed back as a new local reference.
					return JNIEnv.ToLocalJniHandle (__this.SetPreviousConfig (previousConfig));
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked.Builder']/method[@name='setPreviousConfig' and count(parameter)=1 and parameter[1][@type='syravo.messaging.DialogContent.Config']]"
				[Register ("setPreviousConfig", "(Lsyravo/messaging/DialogContent$Config;)Lsyravo/messaging/Event$DialogItemClicked$Builder;", "GetSetPreviousConfig_Lsyravo_messaging_DialogContent_Config_Handler")]
				public virtual unsafe global::Syravo.Messaging.Event.DialogItemClicked.Builder SetPreviousConfig (global::Syravo.Messaging.DialogContent.Config previousConfig)
				{
					// Unlike SetPayload, nothing is created for the argument here. The existing
					// handle is passed, or a null reference when previousConfig is null.
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue ((previousConfig == null) ? IntPtr.Zero : ((global::Java.Lang.Object) previousConfig).Handle);
						const string __id = "setPreviousConfig.(Lsyravo/messaging/DialogContent$Config;)Lsyravo/messaging/Event$DialogItemClicked$Builder;";
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						// Wraps the Builder the Java setter returns, taking over its local
						// reference.
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.DialogItemClicked.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						// Keeps previousConfig alive so its handle stays valid during the call.
						global::System.GC.KeepAlive (previousConfig);
					}
				}

				// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.DialogItemClicked.Builder']/constructor[@name='Event.DialogItemClicked.Builder' and count(parameter)=3 and parameter[1][@type='java.util.Date'] and parameter[2][@type='syravo.messaging.DialogContent.Config'] and parameter[3][@type='boolean']]"
				[Register (".ctor", "(Ljava/util/Date;Lsyravo/messaging/DialogContent$Config;Z)V", "")]
				public unsafe Builder (global::Java.Util.Date timestamp, global::Syravo.Messaging.DialogContent.Config config, bool isPositive) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					// Skips creation when this Builder is already bound to a Java object.
					if (Handle != IntPtr.Zero)
						return;

					try {
						// Three slots in signature order (Date, Config, boolean); isPositive is
						// stored by value.
						JniArgumentValue* __args = stackalloc JniArgumentValue [3];
						__args [0] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
						__args [1] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
						__args [2] = new JniArgumentValue (isPositive);
						var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Lsyravo/messaging/DialogContent$Config;Z)V", this.GetType (), __args);
						SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
						_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Lsyravo/messaging/DialogContent$Config;Z)V", this, __args);
					} finally {
						// Keeps the two object arguments reachable until construction is done.
						global::System.GC.KeepAlive (timestamp);
						global::System.GC.KeepAlive (config);
					}
				}

			}

		}
	}
}
