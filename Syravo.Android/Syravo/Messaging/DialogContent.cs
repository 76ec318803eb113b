/*
 * Exposes a Java dialog-content class, its nested builder and its nested enum to managed code
 * through JNI. Each property or method looks up its Java member by name and signature in a static
 * JniPeerMembers table shared per class, invokes it, and turns the returned local reference into a
 * managed string or peer object. Each member also has a cached delegate and a static n_ callback,
 * so Java can reach a managed subclass override of that member. A DialogContent can be obtained by
 * constructing a Builder from a Config, chaining the With calls (each returns a Builder) and
 * ending with Build; GetConfig and PreviousConfig read Config values back.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='DialogContent']"
	[global::Android.Runtime.Register("syravo/messaging/DialogContent", DoNotGenerateAcw=true)]
	public class DialogContent : global::Java.Lang.Object {

		/// <summary>
		/// Returns the JNI class reference resolved by _members; the reference is owned by that
		/// table, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// One member table per class, keyed by the Java class name; it caches method and field IDs
		/// under the name-plus-signature strings used below, so each ID is looked up once and then
		/// reused.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/DialogContent", typeof (DialogContent));
		/// <summary>
		/// The base Java.Lang.Object uses this table for instance calls; returning this class's own
		/// table makes the __id strings below resolve against this Java class and not a parent.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this binding
		/// stands for, which the runtime consults when choosing between virtual and non-virtual
		/// dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override unsafe global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, for example the results
		/// passed through GetObject below; transfer says whether the wrapper takes over the given
		/// reference.
		/// </summary>
		protected DialogContent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holds the delegate built on first request, so later requests get the same instance;
		/// being static keeps it reachable while native code may call through it.
		/// </summary>
		static Delegate cb_getMessage;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on Message, so the runtime finds
		/// it by name when a managed subclass overrides Message and Java needs a native entry
		/// point.
		/// </summary>
		static Delegate GetGetMessageHandler ()
		{
			// Builds the wrapper around n_GetMessage only on first use;
			// JNINativeWrapper.CreateDelegate turns the static method into a delegate suitable as
			// a native callback.
			if (cb_getMessage == null)
				cb_getMessage = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetMessage));
			return cb_getMessage;
		}

		/// <summary>
		/// Java reaches this when it calls getMessage on an object whose managed type overrides
		/// Message: it finds the managed peer for native__this, reads the property and returns a
		/// new Java string.
		/// </summary>
		static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the JNI call frame; the peer must not
			// delete it.
			global::Syravo.Messaging.DialogContent __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// NewString makes a local reference that Java receives as the return value; the JVM
			// frees it when the native call returns.
			return JNIEnv.NewString (__this.Message);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads getMessage from Java on each access; nothing is stored on the managed side, so two
		/// reads give two separate managed strings.
		/// </summary>
		public virtual unsafe string Message {
			[global::Android.Runtime.Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
			get {
				// __id is the Java name plus its JNI signature and is the cache key in _members;
				// it must match the Java method exactly or the lookup fails at run time.
				const string __id = "getMessage.()Ljava/lang/String;";
				try {
					// The null argument array fits a method that takes no parameters;
					// InvokeVirtualObjectMethod checks this object's managed type and uses a
					// non-virtual JNI call for subclasses, so base.Message inside an override
					// reaches Java instead of looping back.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets GetString copy the characters into a managed string
					// and then delete the local reference, so no reference is left behind per
					// call.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for getNegativeText callbacks, built lazily the same way as cb_getMessage.
		/// </summary>
		static Delegate cb_getNegativeText;
#pragma warning disable 0169
		static Delegate GetGetNegativeTextHandler ()
		{
			if (cb_getNegativeText == null)
				cb_getNegativeText = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetNegativeText));
			return cb_getNegativeText;
		}

		static IntPtr n_GetNegativeText (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.DialogContent __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The override's result, not the Java field, is what Java receives here.
			return JNIEnv.NewString (__this.NegativeText);
		}
#pragma warning restore 0169

		public virtual unsafe string NegativeText {
			[global::Android.Runtime.Register ("getNegativeText", "()Ljava/lang/String;", "GetGetNegativeTextHandler")]
			get {
				const string __id = "getNegativeText.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for getPositiveText callbacks; the getter below shares the string-return shape
		/// of Message.
		/// </summary>
		static Delegate cb_getPositiveText;
#pragma warning disable 0169
		static Delegate GetGetPositiveTextHandler ()
		{
			if (cb_getPositiveText == null)
				cb_getPositiveText = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPositiveText));
			return cb_getPositiveText;
		}

		static IntPtr n_GetPositiveText (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.DialogContent __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PositiveText);
		}
#pragma warning restore 0169

		public virtual unsafe string PositiveText {
			[global::Android.Runtime.Register ("getPositiveText", "()Ljava/lang/String;", "GetGetPositiveTextHandler")]
			get {
				const string __id = "getPositiveText.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for getTitle callbacks, created once by GetGetTitleHandler.
		/// </summary>
		static Delegate cb_getTitle;
#pragma warning disable 0169
		static Delegate GetGetTitleHandler ()
		{
			if (cb_getTitle == null)
				cb_getTitle = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTitle));
			return cb_getTitle;
		}

		static IntPtr n_GetTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.DialogContent __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Title);
		}
#pragma warning restore 0169

		public virtual unsafe string Title {
			[global::Android.Runtime.Register ("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler")]
			get {
				const string __id = "getTitle.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Uses the same _JniMarshal_PP_L shape as the string getters because a Config is also
		/// returned to Java as an object reference.
		/// </summary>
		static Delegate cb_getConfig;
#pragma warning disable 0169
		static Delegate GetGetConfigHandler ()
		{
			if (cb_getConfig == null)
				cb_getConfig = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetConfig));
			return cb_getConfig;
		}

		static IntPtr n_GetConfig (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.DialogContent __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle returns a new local reference to the Java object behind the Config
			// the override returned.
			return JNIEnv.ToLocalJniHandle (__this.GetConfig ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Asks the Java object for its Config; the returned enum constant is a shared Java object,
		/// not a copy.
		/// </summary>
		[global::Android.Runtime.Register ("getConfig", "()Lsyravo/messaging/DialogContent$Config;", "GetGetConfigHandler")]
		public virtual unsafe global::Syravo.Messaging.DialogContent.Config GetConfig ()
		{
			const string __id = "getConfig.()Lsyravo/messaging/DialogContent$Config;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject returns the managed peer for the Java constant, creating one through
				// Config's internal constructor when none is registered; TransferLocalRef hands
				// the local reference to that call.
				return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_previousConfig;
#pragma warning disable 0169
		static Delegate GetPreviousConfigHandler ()
		{
			if (cb_previousConfig == null)
				cb_previousConfig = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_PreviousConfig));
			return cb_previousConfig;
		}

		static IntPtr n_PreviousConfig (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.DialogContent __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.PreviousConfig ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Same call shape as GetConfig but against the Java previousConfig method.
		/// </summary>
		[global::Android.Runtime.Register ("previousConfig", "()Lsyravo/messaging/DialogContent$Config;", "GetPreviousConfigHandler")]
		public virtual unsafe global::Syravo.Messaging.DialogContent.Config PreviousConfig ()
		{
			const string __id = "previousConfig.()Lsyravo/messaging/DialogContent$Config;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// This is the binding for the member class Syravo.Messaging.DialogContent.Builder
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='DialogContent.Builder']"
		[global::Android.Runtime.Register ("syravo/messaging/DialogContent$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Builder wraps the Java nested builder class with its own member table; every With
			/// method calls Java and returns the Builder Java hands back, and Build produces the
			/// DialogContent.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/DialogContent$Builder", typeof (global::Syravo.Messaging.DialogContent.Builder));
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override unsafe global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Runtime wrapping constructor, as on DialogContent.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='DialogContent.Builder']/constructor[@name='DialogContent.Builder' and count(parameter)=1 and parameter[1][@type='syravo.messaging.DialogContent.Config']]"
			[Register (".ctor", "(Lsyravo/messaging/DialogContent$Config;)V", "")]
			public unsafe Builder (global::Syravo.Messaging.DialogContent.Config config) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A subclass instance created from the Java side already has a handle when this
				// runs; returning early keeps a second Java object from being made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// stackalloc keeps the one-element argument array on the stack for the length
					// of this call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null config becomes a null Java reference; otherwise the config's existing
					// handle is passed as is, with no new reference made.
					__args [0] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
					// GetType() makes a managed subclass get its own Java class allocated instead
					// of the plain builder; the Java constructor has not run yet.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/DialogContent$Config;)V", GetType (), __args);
					// SetHandle comes before FinishCreateInstance so the peer is registered when
					// the Java constructor runs and any callback into managed code can find this
					// object.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor with the same signature and arguments that started
					// the creation.
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/DialogContent$Config;)V", this, __args);
				} finally {
					// Keeps config reachable until the JNI calls finish, because only its raw
					// handle went into __args.
					GC.KeepAlive (config);
				}
			}

			/// <summary>
			/// Delegate for build callbacks, created lazily in GetBuildHandler.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Build));
				return cb_build;
			}

			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.DialogContent.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Builder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Each call invokes Java build and wraps whatever DialogContent it returns.
			/// </summary>
			[global::Android.Runtime.Register ("build", "()Lsyravo/messaging/DialogContent;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Messaging.DialogContent Build ()
			{
				const string __id = "build.()Lsyravo/messaging/DialogContent;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Uses _JniMarshal_PPL_L, the shape that adds one object argument, here the Java
			/// string.
			/// </summary>
			static Delegate cb_withMessage_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithMessage_Ljava_lang_String_Handler ()
			{
				if (cb_withMessage_Ljava_lang_String_ == null)
					cb_withMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_WithMessage_Ljava_lang_String_));
				return cb_withMessage_Ljava_lang_String_;
			}

			static IntPtr n_WithMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
			{
				global::Syravo.Messaging.DialogContent.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Builder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				// Copies the caller's Java string into a managed string without taking ownership
				// of the caller's reference.
				string message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
				// Java receives the Builder the override returns, as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithMessage (message));
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("withMessage", "(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Builder;", "GetWithMessage_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Messaging.DialogContent.Builder WithMessage (string message)
			{
				// NewString makes a local reference that the finally block deletes, so none is
				// left behind even when the Java call throws.
				IntPtr native_message = JNIEnv.NewString (message);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_message);
					const string __id = "withMessage.(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Builder;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The Java method returns a Builder, so chained calls should continue on the
					// returned value.
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the argument reference only after Java has returned.
					JNIEnv.DeleteLocalRef (native_message);
				}
			}

			/// <summary>
			/// Delegate for withNegativeText callbacks, following the same string-argument shape as
			/// withMessage.
			/// </summary>
			static Delegate cb_withNegativeText_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithNegativeText_Ljava_lang_String_Handler ()
			{
				if (cb_withNegativeText_Ljava_lang_String_ == null)
					cb_withNegativeText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_WithNegativeText_Ljava_lang_String_));
				return cb_withNegativeText_Ljava_lang_String_;
			}

			static IntPtr n_WithNegativeText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_negativeText)
			{
				global::Syravo.Messaging.DialogContent.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Builder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				// Borrowed reference from the caller; the managed string is a copy.
				string negativeText = JNIEnv.GetString (native_negativeText, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithNegativeText (negativeText));
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("withNegativeText", "(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Builder;", "GetWithNegativeText_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Messaging.DialogContent.Builder WithNegativeText (string negativeText)
			{
				// Local reference released in the finally block below.
				IntPtr native_negativeText = JNIEnv.NewString (negativeText);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_negativeText);
					const string __id = "withNegativeText.(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Builder;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_negativeText);
				}
			}

			/// <summary>
			/// Delegate for withPositiveText callbacks.
			/// </summary>
			static Delegate cb_withPositiveText_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithPositiveText_Ljava_lang_String_Handler ()
			{
				if (cb_withPositiveText_Ljava_lang_String_ == null)
					cb_withPositiveText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_WithPositiveText_Ljava_lang_String_));
				return cb_withPositiveText_Ljava_lang_String_;
			}

			static IntPtr n_WithPositiveText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_positiveText)
			{
				global::Syravo.Messaging.DialogContent.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Builder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string positiveText = JNIEnv.GetString (native_positiveText, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithPositiveText (positiveText));
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("withPositiveText", "(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Builder;", "GetWithPositiveText_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Messaging.DialogContent.Builder WithPositiveText (string positiveText)
			{
				// The positive text goes to Java as a new local reference that the finally block
				// deletes.
				IntPtr native_positiveText = JNIEnv.NewString (positiveText);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_positiveText);
					const string __id = "withPositiveText.(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Builder;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_positiveText);
				}
			}

			/// <summary>
			/// Delegate for withPreviousConfig callbacks; its argument is an enum constant, not a
			/// string.
			/// </summary>
			static Delegate cb_withPreviousConfig_Lsyravo_messaging_DialogContent_Config_;
#pragma warning disable 0169
			static Delegate GetWithPreviousConfig_Lsyravo_messaging_DialogContent_Config_Handler ()
			{
				if (cb_withPreviousConfig_Lsyravo_messaging_DialogContent_Config_ == null)
					cb_withPreviousConfig_Lsyravo_messaging_DialogContent_Config_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_WithPreviousConfig_Lsyravo_messaging_DialogContent_Config_));
				return cb_withPreviousConfig_Lsyravo_messaging_DialogContent_Config_;
			}

			static IntPtr n_WithPreviousConfig_Lsyravo_messaging_DialogContent_Config_ (IntPtr jnienv, IntPtr native__this, IntPtr native_previousConfig)
			{
				global::Syravo.Messaging.DialogContent.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Builder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				// The Config argument arrives as a borrowed reference and is wrapped with
				// DoNotTransfer, so the wrapper does not free it.
				global::Syravo.Messaging.DialogContent.Config previousConfig = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Config> (native_previousConfig, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithPreviousConfig (previousConfig));
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("withPreviousConfig", "(Lsyravo/messaging/DialogContent$Config;)Lsyravo/messaging/DialogContent$Builder;", "GetWithPreviousConfig_Lsyravo_messaging_DialogContent_Config_Handler")]
			public virtual unsafe global::Syravo.Messaging.DialogContent.Builder WithPreviousConfig (global::Syravo.Messaging.DialogContent.Config previousConfig)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Unlike the string setters, no new reference is made: the Config's existing
					// handle is passed, so nothing needs deleting afterwards; a null Config
					// becomes a null reference.
					__args [0] = new JniArgumentValue ((previousConfig == null) ? IntPtr.Zero : ((global::Java.Lang.Object) previousConfig).Handle);
					const string __id = "withPreviousConfig.(Lsyravo/messaging/DialogContent$Config;)Lsyravo/messaging/DialogContent$Builder;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps previousConfig alive until Java has used its handle.
					GC.KeepAlive (previousConfig);
				}
			}

			/// <summary>
			/// Delegate for withTitle callbacks.
			/// </summary>
			static Delegate cb_withTitle_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithTitle_Ljava_lang_String_Handler ()
			{
				if (cb_withTitle_Ljava_lang_String_ == null)
					cb_withTitle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_WithTitle_Ljava_lang_String_));
				return cb_withTitle_Ljava_lang_String_;
			}

			static IntPtr n_WithTitle_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_title)
			{
				global::Syravo.Messaging.DialogContent.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Builder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string title = JNIEnv.GetString (native_title, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithTitle (title));
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("withTitle", "(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Builder;", "GetWithTitle_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Messaging.DialogContent.Builder WithTitle (string title)
			{
				// The title's local reference lives only for this call and is deleted in the
				// finally block.
				IntPtr native_title = JNIEnv.NewString (title);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_title);
					const string __id = "withTitle.(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Builder;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_title);
				}
			}

		}

		// This is the binding for the member class Syravo.Messaging.DialogContent.Config
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='DialogContent.Config']"
		[global::Android.Runtime.Register ("syravo/messaging/DialogContent$Config", DoNotGenerateAcw=true)]
		public sealed class Config : global::Java.Lang.Enum {


			// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='DialogContent.Config']/field[@name='TRANSCRIPT_EMAIL']"
			[Register ("TRANSCRIPT_EMAIL")]
			public static global::Syravo.Messaging.DialogContent.Config TranscriptEmail {
				// Reads the static Java field on every access instead of caching the constant.
				get {
					const string __id = "TRANSCRIPT_EMAIL.Lsyravo/messaging/DialogContent$Config;";
						// GetObjectValue returns a local reference that the next line hands to
						// GetObject.
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Config> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='DialogContent.Config']/field[@name='TRANSCRIPT_PROMPT']"
			[Register ("TRANSCRIPT_PROMPT")]
			public static global::Syravo.Messaging.DialogContent.Config TranscriptPrompt {
				// Same field-read pattern as TranscriptEmail, for the TRANSCRIPT_PROMPT constant.
				get {
					const string __id = "TRANSCRIPT_PROMPT.Lsyravo/messaging/DialogContent$Config;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent.Config> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Member table for the enum class, used by the field reads and static methods here.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/DialogContent$Config", typeof (DialogContent.Config));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same value as class_ref, read straight from _members.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			protected override System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			/// <summary>
			/// Internal, so managed code cannot create new Config values; wrappers come only from
			/// existing Java constants.
			/// </summary>
			internal Config (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='DialogContent.Config']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Config;", "")]
			public static unsafe global::Syravo.Messaging.DialogContent.Config ValueOf (string name)
			{
				// The name must match a Java constant name exactly: "TRANSCRIPT_EMAIL" gives
				// TranscriptEmail, while any other name makes Java's enum valueOf throw.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/messaging/DialogContent$Config;";
					// A static call, so no instance is passed, only the argument array.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.DialogContent.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the name's local reference even when valueOf throws.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='DialogContent.Config']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lsyravo/messaging/DialogContent$Config;", "")]
			public static unsafe global::Syravo.Messaging.DialogContent.Config[] Values ()
			{
				// Returns every constant of the Java enum, in declaration order.
				const string __id = "values.()[Lsyravo/messaging/DialogContent$Config;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetArray copies the Java array into a managed Config[], wrapping each
					// element, and TransferLocalRef lets it release the array's local reference.
					return (global::Syravo.Messaging.DialogContent.Config[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Messaging.DialogContent.Config));
				} finally {
				}
			}

		}

	}
}
