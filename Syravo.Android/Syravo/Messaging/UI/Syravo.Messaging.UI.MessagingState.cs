/*
 * Wraps the Java classes MessagingState, its nested Builder and its nested TypingState as managed
 * peers, so .NET code can call them and Java can call back into managed overrides. Each managed
 * member looks up the Java method through the class's JniPeerMembers by a "name.signature" key,
 * passes arguments as JNI values, and wraps any returned reference in a managed peer. Each n_
 * static is the Java-to-managed entry point for one method, and the Register attribute names the
 * handler that lazily builds and caches its delegate. A typical flow is NewBuilder on an existing
 * state, then a chain of With calls on the Builder, then Build to get a new MessagingState.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging.ui']/class[@name='MessagingState']"
	[global::Android.Runtime.Register ("syravo/messaging/ui/MessagingState", DoNotGenerateAcw=true)]
	public partial class MessagingState : global::Java.Lang.Object {


		/// <summary>
		/// Calls Java newBuilder on this instance and wraps the returned local reference as a
		/// Builder peer. TransferLocalRef lets the peer take over that reference, so it is not
		/// leaked. If Java returns null, the handle is IntPtr.Zero and GetObject yields null.
		/// </summary>
		[global::Android.Runtime.Register ("newBuilder", "()Lsyravo/messaging/ui/MessagingState$Builder;", "GetNewBuilderHandler")]
		public unsafe virtual global::Syravo.Messaging.UI.MessagingState.Builder NewBuilder ()
		{
			// The key must match the Java method name and JNI descriptor exactly, or the method
			// lookup fails at run time.
			const string __id = "newBuilder.()Lsyravo/messaging/ui/MessagingState$Builder;";
			try {
				// When this is a managed subclass, InvokeVirtualObjectMethod calls the Java method
				// non-virtually. This keeps base.NewBuilder() in an override from dispatching back
				// into the same override through n_NewBuilder.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Holds the JNI callback delegate for newBuilder; it stays null until GetNewBuilderHandler
		/// first runs and is reused afterwards.
		/// </summary>
		static Delegate? cb_newBuilder;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on NewBuilder names this method, and the runtime calls it when it
		/// binds native methods for a managed subclass that overrides NewBuilder.
		/// </summary>
		static Delegate GetNewBuilderHandler ()
		{
			if (cb_newBuilder is null)
				cb_newBuilder = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NewBuilder);
			return cb_newBuilder;
		}

		/// <summary>
		/// Java enters here when its newBuilder is called on an object backed by a managed
		/// subclass. The handler finds the peer for native__this and calls the virtual NewBuilder,
		/// so the managed override runs. ToLocalJniHandle then returns a fresh local reference, or
		/// zero for null, for Java to own.
		/// </summary>
		static IntPtr n_NewBuilder (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the caller's JNI frame owns native__this. The
			// null-forgiving operator assumes a peer exists for any object that reaches this
			// callback.
			global::Syravo.Messaging.UI.MessagingState __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.NewBuilder ());
		}
#pragma warning restore 0169

		// This member is explicitly implemented as no Metadata.xml XPath class reference path match was found.
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ui/MessagingState", typeof (MessagingState));
		/// <summary>
		/// Returns the per-class member table, which the base Java.Lang.Object uses for method and
		/// field lookup on this type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		/// <summary>
		/// Gives the JNI class handle for MessagingState to the base type when it decides how to
		/// dispatch calls for instances of this exact class.
		/// </summary>
		protected override unsafe global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Pairs with ThresholdClass: the managed type compared against the instance's runtime
		/// type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a peer is made for an existing Java object, for example by GetObject. The
		/// transfer argument says whether this peer takes ownership of javaReference.
		/// </summary>
		protected MessagingState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Exposes the JNI class handle for MessagingState to other code in this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::Android.Runtime.Register ("syravo/messaging/ui/MessagingState$Builder", DoNotGenerateAcw=true)]
		public partial class Builder : global::Java.Lang.Object {


			/// <summary>
			/// Calls Java build and wraps the result as a MessagingState peer, taking over the
			/// returned local reference. A null result gives null.
			/// </summary>
			[global::Android.Runtime.Register ("build", "()Lsyravo/messaging/ui/MessagingState;", "GetBuildHandler")]
			public unsafe virtual global::Syravo.Messaging.UI.MessagingState Build ()
			{
				const string __id = "build.()Lsyravo/messaging/ui/MessagingState;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Caches the delegate for the build callback once GetBuildHandler has created it.
			/// </summary>
			static Delegate? cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build is null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Java calls this when build is invoked on a Java object backed by a managed Builder
			/// subclass. It forwards to the virtual Build and returns a new local reference to the
			/// result.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.UI.MessagingState.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Passes the settings object's handle, or IntPtr.Zero as a Java null when
			/// attachmentSettings is null, and returns the Builder that Java hands back. That
			/// Builder is the only one marked nullable in this class, so a null return is allowed
			/// here.
			/// </summary>
			[global::Android.Runtime.Register ("withAttachmentSettings", "(Lsyravo/messaging/AttachmentSettings;)Lsyravo/messaging/ui/MessagingState$Builder;", "GetWithAttachmentSettings_Lsyravo_messaging_AttachmentSettings_Handler")]
			public unsafe virtual global::Syravo.Messaging.UI.MessagingState.Builder? WithAttachmentSettings (global::Syravo.Messaging.AttachmentSettings? attachmentSettings)
			{
				const string __id = "withAttachmentSettings.(Lsyravo/messaging/AttachmentSettings;)Lsyravo/messaging/ui/MessagingState$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (attachmentSettings is null ? IntPtr.Zero : ((global::Java.Lang.Object) attachmentSettings).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the argument's peer from being collected until the JNI call has
					// finished. Without it, its handle could be released while Java is still using
					// it.
					GC.KeepAlive (attachmentSettings);
				}
			}

			static Delegate? cb_withAttachmentSettings_Lsyravo_messaging_AttachmentSettings_;
#pragma warning disable 0169
			static Delegate GetWithAttachmentSettings_Lsyravo_messaging_AttachmentSettings_Handler ()
			{
				if (cb_withAttachmentSettings_Lsyravo_messaging_AttachmentSettings_ is null)
					cb_withAttachmentSettings_Lsyravo_messaging_AttachmentSettings_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithAttachmentSettings_Lsyravo_messaging_AttachmentSettings_);
				return cb_withAttachmentSettings_Lsyravo_messaging_AttachmentSettings_;
			}

			/// <summary>
			/// Converts both incoming references to peers without taking ownership, because Java
			/// keeps them. A null settings reference arrives here as a null managed argument.
			/// </summary>
			static IntPtr n_WithAttachmentSettings_Lsyravo_messaging_AttachmentSettings_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attachmentSettings)
			{
				global::Syravo.Messaging.UI.MessagingState.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Syravo.Messaging.AttachmentSettings? attachmentSettings = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.AttachmentSettings> (native_attachmentSettings, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithAttachmentSettings (attachmentSettings));
			}
#pragma warning restore 0169

			/// <summary>
			/// Copies the managed string into a new Java string, which is IntPtr.Zero when hint is
			/// null, and passes it to withComposerHint. Unlike the object-typed setters, this
			/// creates its own local reference, so it must delete that reference itself.
			/// </summary>
			[global::Android.Runtime.Register ("withComposerHint", "(Ljava/lang/String;)Lsyravo/messaging/ui/MessagingState$Builder;", "GetWithComposerHint_Ljava_lang_String_Handler")]
			public unsafe virtual global::Syravo.Messaging.UI.MessagingState.Builder WithComposerHint (string? hint)
			{
				const string __id = "withComposerHint.(Ljava/lang/String;)Lsyravo/messaging/ui/MessagingState$Builder;";
				var native_hint = JNIEnv.NewString (hint);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_hint);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the temporary Java string in finally, so the local reference is
					// freed even if the call throws. Local references are limited per JNI frame,
					// so leaking them in a loop can exhaust that table.
					JNIEnv.DeleteLocalRef (native_hint);
				}
			}

			static Delegate? cb_withComposerHint_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithComposerHint_Ljava_lang_String_Handler ()
			{
				if (cb_withComposerHint_Ljava_lang_String_ is null)
					cb_withComposerHint_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithComposerHint_Ljava_lang_String_);
				return cb_withComposerHint_Ljava_lang_String_;
			}

			/// <summary>
			/// Reads the Java string into a managed string and leaves the Java reference with the
			/// caller, then forwards to the virtual WithComposerHint.
			/// </summary>
			static IntPtr n_WithComposerHint_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_hint)
			{
				global::Syravo.Messaging.UI.MessagingState.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? hint = JNIEnv.GetString (native_hint, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithComposerHint (hint));
			}
#pragma warning restore 0169

			/// <summary>
			/// Follows the same pattern as WithAttachmentSettings: a null connectionState is sent
			/// as a Java null, and the argument is kept alive until the call returns.
			/// </summary>
			[global::Android.Runtime.Register ("withConnectionState", "(Lsyravo/messaging/ConnectionState;)Lsyravo/messaging/ui/MessagingState$Builder;", "GetWithConnectionState_Lsyravo_messaging_ConnectionState_Handler")]
			public unsafe virtual global::Syravo.Messaging.UI.MessagingState.Builder WithConnectionState (global::Syravo.Messaging.ConnectionState? connectionState)
			{
				const string __id = "withConnectionState.(Lsyravo/messaging/ConnectionState;)Lsyravo/messaging/ui/MessagingState$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (connectionState is null ? IntPtr.Zero : ((global::Java.Lang.Object) connectionState).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (connectionState);
				}
			}

			static Delegate? cb_withConnectionState_Lsyravo_messaging_ConnectionState_;
#pragma warning disable 0169
			static Delegate GetWithConnectionState_Lsyravo_messaging_ConnectionState_Handler ()
			{
				if (cb_withConnectionState_Lsyravo_messaging_ConnectionState_ is null)
					cb_withConnectionState_Lsyravo_messaging_ConnectionState_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithConnectionState_Lsyravo_messaging_ConnectionState_);
				return cb_withConnectionState_Lsyravo_messaging_ConnectionState_;
			}

			/// <summary>
			/// Callback for withConnectionState that wraps the incoming reference without taking
			/// ownership before calling the managed override.
			/// </summary>
			static IntPtr n_WithConnectionState_Lsyravo_messaging_ConnectionState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_connectionState)
			{
				global::Syravo.Messaging.UI.MessagingState.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Syravo.Messaging.ConnectionState? connectionState = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState> (native_connectionState, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithConnectionState (connectionState));
			}
#pragma warning restore 0169

			/// <summary>
			/// The bool is passed by value as a JNI boolean, so there is no reference to release
			/// and the finally block has nothing to do.
			/// </summary>
			[global::Android.Runtime.Register ("withEnabled", "(Z)Lsyravo/messaging/ui/MessagingState$Builder;", "GetWithEnabled_ZHandler")]
			public unsafe virtual global::Syravo.Messaging.UI.MessagingState.Builder WithEnabled (bool enabled)
			{
				const string __id = "withEnabled.(Z)Lsyravo/messaging/ui/MessagingState$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (enabled);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate? cb_withEnabled_Z;
#pragma warning disable 0169
			static Delegate GetWithEnabled_ZHandler ()
			{
				if (cb_withEnabled_Z is null)
					cb_withEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithEnabled_Z);
				return cb_withEnabled_Z;
			}

			/// <summary>
			/// The delegate signature takes the JNI boolean directly as a bool parameter, so no
			/// conversion step is needed before calling WithEnabled.
			/// </summary>
			static IntPtr n_WithEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
			{
				global::Syravo.Messaging.UI.MessagingState.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithEnabled (enabled));
			}
#pragma warning restore 0169

			/// <summary>
			/// Converts the managed list into a local java.util.List reference with
			/// JavaList.ToLocalJniHandle, which yields IntPtr.Zero for null, and passes it to
			/// withMessagingItems.
			/// </summary>
			[global::Android.Runtime.Register ("withMessagingItems", "(Ljava/util/List;)Lsyravo/messaging/ui/MessagingState$Builder;", "GetWithMessagingItems_Ljava_util_List_Handler")]
			public unsafe virtual global::Syravo.Messaging.UI.MessagingState.Builder WithMessagingItems (global::System.Collections.Generic.IList<global::Syravo.Messaging.UI.MessagingItem>? messagingItems)
			{
				const string __id = "withMessagingItems.(Ljava/util/List;)Lsyravo/messaging/ui/MessagingState$Builder;";
				var native_messagingItems = global::Android.Runtime.JavaList<global::Syravo.Messaging.UI.MessagingItem>.ToLocalJniHandle (messagingItems);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_messagingItems);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The list reference made above belongs to this method, so it is deleted after
					// the call. The managed list is kept alive as well, so any Java object it
					// wraps stays valid until then.
					JNIEnv.DeleteLocalRef (native_messagingItems);
					GC.KeepAlive (messagingItems);
				}
			}

			static Delegate? cb_withMessagingItems_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetWithMessagingItems_Ljava_util_List_Handler ()
			{
				if (cb_withMessagingItems_Ljava_util_List_ is null)
					cb_withMessagingItems_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithMessagingItems_Ljava_util_List_);
				return cb_withMessagingItems_Ljava_util_List_;
			}

			static IntPtr n_WithMessagingItems_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_messagingItems)
			{
				global::Syravo.Messaging.UI.MessagingState.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the incoming java.util.List as a managed IList without taking ownership,
				// so an override sees a view of the Java list.
				global::System.Collections.Generic.IList<global::Syravo.Messaging.UI.MessagingItem>? messagingItems = global::Android.Runtime.JavaList<global::Syravo.Messaging.UI.MessagingItem>.FromJniHandle (native_messagingItems, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithMessagingItems (messagingItems));
			}
#pragma warning restore 0169

			/// <summary>
			/// Passes a JNI boolean like WithEnabled and returns the Builder from Java.
			/// </summary>
			[global::Android.Runtime.Register ("withProgressBarVisible", "(Z)Lsyravo/messaging/ui/MessagingState$Builder;", "GetWithProgressBarVisible_ZHandler")]
			public unsafe virtual global::Syravo.Messaging.UI.MessagingState.Builder WithProgressBarVisible (bool progressBarVisible)
			{
				const string __id = "withProgressBarVisible.(Z)Lsyravo/messaging/ui/MessagingState$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (progressBarVisible);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate? cb_withProgressBarVisible_Z;
#pragma warning disable 0169
			static Delegate GetWithProgressBarVisible_ZHandler ()
			{
				if (cb_withProgressBarVisible_Z is null)
					cb_withProgressBarVisible_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithProgressBarVisible_Z);
				return cb_withProgressBarVisible_Z;
			}

			/// <summary>
			/// Callback for withProgressBarVisible that forwards the boolean unchanged to the
			/// managed override.
			/// </summary>
			static IntPtr n_WithProgressBarVisible_Z (IntPtr jnienv, IntPtr native__this, bool progressBarVisible)
			{
				global::Syravo.Messaging.UI.MessagingState.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithProgressBarVisible (progressBarVisible));
			}
#pragma warning restore 0169

			/// <summary>
			/// Passes the TypingState peer's handle, or a Java null, and keeps the peer alive until
			/// the call ends.
			/// </summary>
			[global::Android.Runtime.Register ("withTypingIndicatorState", "(Lsyravo/messaging/ui/MessagingState$TypingState;)Lsyravo/messaging/ui/MessagingState$Builder;", "GetWithTypingIndicatorState_Lsyravo_messaging_ui_MessagingState_TypingState_Handler")]
			public unsafe virtual global::Syravo.Messaging.UI.MessagingState.Builder WithTypingIndicatorState (global::Syravo.Messaging.UI.MessagingState.TypingState? typingState)
			{
				const string __id = "withTypingIndicatorState.(Lsyravo/messaging/ui/MessagingState$TypingState;)Lsyravo/messaging/ui/MessagingState$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (typingState is null ? IntPtr.Zero : ((global::Java.Lang.Object) typingState).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (typingState);
				}
			}

			static Delegate? cb_withTypingIndicatorState_Lsyravo_messaging_ui_MessagingState_TypingState_;
#pragma warning disable 0169
			static Delegate GetWithTypingIndicatorState_Lsyravo_messaging_ui_MessagingState_TypingState_Handler ()
			{
				if (cb_withTypingIndicatorState_Lsyravo_messaging_ui_MessagingState_TypingState_ is null)
					cb_withTypingIndicatorState_Lsyravo_messaging_ui_MessagingState_TypingState_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithTypingIndicatorState_Lsyravo_messaging_ui_MessagingState_TypingState_);
				return cb_withTypingIndicatorState_Lsyravo_messaging_ui_MessagingState_TypingState_;
			}

			/// <summary>
			/// Wraps the incoming TypingState reference without ownership. A Java null becomes a
			/// null argument to the override.
			/// </summary>
			static IntPtr n_WithTypingIndicatorState_Lsyravo_messaging_ui_MessagingState_TypingState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_typingState)
			{
				global::Syravo.Messaging.UI.MessagingState.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Syravo.Messaging.UI.MessagingState.TypingState? typingState = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.TypingState> (native_typingState, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithTypingIndicatorState (typingState));
			}
#pragma warning restore 0169

			// This member is explicitly implemented as no Metadata.xml XPath class reference path match was found.
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ui/MessagingState$Builder", typeof (Builder));

			/// <summary>
			/// Member table for MessagingState$Builder, kept separate from the outer class's table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override unsafe global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Builder object, for example the one returned by NewBuilder or
			/// a With call.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Creates a new Java Builder with the no-argument constructor. The base call starts
			/// the peer with no handle. If a handle is already set, this peer is being made for an
			/// object Java has already created, so no second Java object is built.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Passes the runtime type so that a managed subclass gets its own Java class
					// instantiated instead of the plain Builder. SetHandle must run before
					// FinishCreateInstance so the peer is bound when the Java constructor runs.
					var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Creates a Java Builder by passing state, or a Java null when state is null, to the
			/// Java constructor that takes a MessagingState. The KeepAlive in finally covers the
			/// whole construction.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lsyravo/messaging/ui/MessagingState;)V", "")]
			public unsafe Builder (global::Syravo.Messaging.UI.MessagingState? state) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (state is null ? IntPtr.Zero : ((global::Java.Lang.Object) state).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/ui/MessagingState;)V", ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/ui/MessagingState;)V", this, __args);
				} finally {
					GC.KeepAlive (state);
				}
			}

			/// <summary>
			/// Exposes the JNI class handle of MessagingState$Builder to other code in this
			/// assembly.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
		}

		[global::Android.Runtime.Register ("syravo/messaging/ui/MessagingState$TypingState", DoNotGenerateAcw=true)]
		public partial class TypingState : global::Java.Lang.Object {


			/// <summary>
			/// Reads getAgentDetails from Java on every access, with no caching, and wraps the
			/// result as an AgentDetails peer. A Java null gives null despite the non-nullable
			/// property type.
			/// </summary>
			public unsafe virtual global::Syravo.Messaging.AgentDetails AgentDetails {
				[global::Android.Runtime.Register ("getAgentDetails", "()Lsyravo/messaging/AgentDetails;", "GetGetAgentDetailsHandler")]
				get {
					const string __id = "getAgentDetails.()Lsyravo/messaging/AgentDetails;";
					try {
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.AgentDetails> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			static Delegate? cb_getAgentDetails;
#pragma warning disable 0169
			static Delegate GetGetAgentDetailsHandler ()
			{
				if (cb_getAgentDetails is null)
					cb_getAgentDetails = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAgentDetails);
				return cb_getAgentDetails;
			}

			/// <summary>
			/// Callback for getAgentDetails that returns a new local reference to the managed
			/// getter's value, so managed overrides of AgentDetails are seen by Java.
			/// </summary>
			static IntPtr n_GetAgentDetails (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.UI.MessagingState.TypingState __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.TypingState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.AgentDetails);
			}
#pragma warning restore 0169

			/// <summary>
			/// Uses the boolean invoke variant, which returns the JNI boolean directly, so no peer
			/// lookup or reference handling is involved.
			/// </summary>
			public unsafe virtual bool IsTyping {
				[global::Android.Runtime.Register ("isTyping", "()Z", "GetIsTypingHandler")]
				get {
					const string __id = "isTyping.()Z";
					try {
						var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
						return __rm;
					} finally {
					}
				}
			}

			static Delegate? cb_isTyping;
#pragma warning disable 0169
			static Delegate GetIsTypingHandler ()
			{
				if (cb_isTyping is null)
					cb_isTyping = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTyping);
				return cb_isTyping;
			}

			/// <summary>
			/// Callback for isTyping that returns the managed property value straight back to Java
			/// as a boolean.
			/// </summary>
			static bool n_IsTyping (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.UI.MessagingState.TypingState __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.UI.MessagingState.TypingState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.IsTyping;
			}
#pragma warning restore 0169

			// This member is explicitly implemented as no Metadata.xml XPath class reference path match was found.
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ui/MessagingState$TypingState", typeof (TypingState));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override unsafe global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java TypingState reference, for example one returned from a Java
			/// method.
			/// </summary>
			protected TypingState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Creates a Java TypingState with only the typing flag, through the "(Z)V"
			/// constructor. Like the other constructors, it skips creation when a handle is already
			/// set.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Z)V", "")]
			public unsafe TypingState (bool isTyping) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (isTyping);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Z)V", ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Z)V", this, __args);
				} finally {
				}
			}

			/// <summary>
			/// Creates a Java TypingState with the typing flag and agent details, or a Java null
			/// for agentDetails. The argument order in __args must match the
			/// "(ZLsyravo/messaging/AgentDetails;)V" descriptor.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(ZLsyravo/messaging/AgentDetails;)V", "")]
			public unsafe TypingState (bool isTyping, global::Syravo.Messaging.AgentDetails? agentDetails) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (isTyping);
					__args [1] = new JniArgumentValue (agentDetails is null ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(ZLsyravo/messaging/AgentDetails;)V", ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ZLsyravo/messaging/AgentDetails;)V", this, __args);
				} finally {
					GC.KeepAlive (agentDetails);
				}
			}

			/// <summary>
			/// Exposes the JNI class handle of MessagingState$TypingState to other code in this
			/// assembly.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
		}
	}
}
