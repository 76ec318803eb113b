/*
 * Exposes the Java class syravo/chat/ChatConfiguration and its nested Builder to .NET, so chat
 * settings can be assembled from C# by calling InvokeBuilder, chaining the With... setters and
 * finishing with Build. Each managed member turns its arguments into JNI values and calls the Java
 * method named by a name-plus-signature key through the shared _members table. It then wraps the
 * returned reference as a managed peer. Calls in the other direction run through the n_ methods.
 * When Java invokes a method that a managed subclass overrides, the runtime gets the cached
 * delegate from the handler named in the Register attribute, finds the managed peer for the Java
 * receiver, and calls the virtual member.
 */
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;

namespace Syravo.Chat {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration']"
	[global::Android.Runtime.Register ("syravo/chat/ChatConfiguration", DoNotGenerateAcw=true)]
	public class ChatConfiguration : global::Java.Lang.Object, global::Syravo.Configurations.IConfiguration, global::Java.IO.ISerializable {

		/// <summary>
		/// Cached delegate for n_GetConfigurations; it stays null until the runtime first asks for
		/// it through GetGetConfigurationsHandler.
		/// </summary>
		static Delegate cb_getConfigurations;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on the Configurations getter, so the
		/// runtime calls it when a managed subclass overrides that getter. The delegate is built on
		/// the first request and reused afterwards; JNINativeWrapper.CreateDelegate wraps
		/// n_GetConfigurations for the runtime's JNI exception handling.
		/// </summary>
		static Delegate GetGetConfigurationsHandler ()
		{
			if (cb_getConfigurations == null)
				cb_getConfigurations = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConfigurations);
			return cb_getConfigurations;
		}

		/// <summary>
		/// Entry point for Java calling getConfigurations on an object whose managed class
		/// overrides Configurations; jnienv is the JNI environment and native__this is the Java
		/// receiver.
		/// </summary>
		static IntPtr n_GetConfigurations (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the receiver reference belongs to the JNI call, so the wrapper
			// must not release it; the ! assumes a managed peer is found for the receiver.
			global::Syravo.Chat.ChatConfiguration __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed list returned by the override into a Java list and returns a
			// new local reference, which Java receives as the method's result.
			return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (__this.Configurations);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds this type to the Java class syravo/chat/ChatConfiguration and caches the class
		/// reference and the method IDs looked up by the __id keys below, so each Java method is
		/// resolved once.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatConfiguration", typeof (ChatConfiguration));

		/// <summary>
		/// JNI handle of the Java class, read through _members; it is internal so other code in the
		/// assembly can reach it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		/// <summary>
		/// Returning this type's own table lets the Invoke calls compare it with the receiver's
		/// runtime type and choose between virtual and non-virtual dispatch for managed subclasses.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give Java.Lang.Object the Java class and managed type
		/// at which this binding's dispatch stops, both taken from _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object, and transfer says whether the wrapper takes over
		/// javaReference; there is no public constructor, so instances come from Build or as peers
		/// created by the runtime.
		/// </summary>
		protected ChatConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration']/method[@name='getConfigurations' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration>? Configurations {
			// The third argument names the handler above; the signature ()Ljava/util/List; means
			// no parameters and a java.util.List result.
			[Register ("getConfigurations", "()Ljava/util/List;", "GetGetConfigurationsHandler")]
			get {
				// The key is the Java method name, a dot, and its JNI signature, for example
				// getConfigurations plus ()Ljava/util/List;; _members resolves and caches the
				// method ID from it.
				const string __id = "getConfigurations.()Ljava/util/List;";
			
				// Virtual invocation with a null argument pointer, meaning no arguments; Java
				// dispatches to the runtime class's getConfigurations, which for a managed
				// override leads back into n_GetConfigurations.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef gives the local reference to the returned JavaList, which then
				// owns and releases it; items are exposed as IConfiguration.
				return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration']/method[@name='builder' and count(parameter)=0]"
		[Register ("builder", "()Lsyravo/chat/ChatConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Chat.ChatConfiguration.Builder? InvokeBuilder ()
		{
			// Key for the static Java factory builder() with no parameters and a Builder result.
			const string __id = "builder.()Lsyravo/chat/ChatConfiguration$Builder;";
		
			// Static call, so there is no receiver and no virtual dispatch; null means no
			// arguments.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Wraps the returned Builder and takes ownership of the local reference; a Java null
			// gives a null Builder.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration']/method[@name='builder' and count(parameter)=1 and parameter[1][@type='syravo.chat.ChatConfiguration']]"
		[Register ("builder", "(Lsyravo/chat/ChatConfiguration;)Lsyravo/chat/ChatConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Chat.ChatConfiguration.Builder? InvokeBuilder (global::Syravo.Chat.ChatConfiguration? chatConfiguration)
		{
			// Overload that passes an existing configuration to the Java
			// builder(ChatConfiguration) method; what the returned Builder starts from is decided
			// on the Java side.
			const string __id = "builder.(Lsyravo/chat/ChatConfiguration;)Lsyravo/chat/ChatConfiguration$Builder;";
			try {
				// A one-slot argument array on the stack, so each call makes no heap allocation
				// for its arguments.
				var __args = stackalloc JniArgumentValue [1];
				// A null configuration is sent to Java as a null reference (IntPtr.Zero) instead
				// of reading Handle from a null object.
				__args [0] = new JniArgumentValue (chatConfiguration == null ? IntPtr.Zero : ((global::Java.Lang.Object) chatConfiguration).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the wrapper alive until the Java call has returned. Without it, the
				// garbage collector could finalize chatConfiguration after its handle was read and
				// release the Java reference during the call.
				global::System.GC.KeepAlive (chatConfiguration);
			}
		}
		
		/// <summary>
		/// Managed peer for the nested Java class ChatConfiguration$Builder. DoNotGenerateAcw means
		/// no Java wrapper class is produced for it, because the Java class already exists. Each
		/// With... setter returns a Builder, so calls chain until Build.
		/// </summary>
		[global::Android.Runtime.Register ("syravo/chat/ChatConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			/// <summary>
			/// The Builder's cached delegates all follow one pattern: null until the runtime
			/// requests the matching Get...Handler, then created once and reused.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Called by Java when build() runs on a Builder whose managed class overrides Build.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The configuration returned by the override goes back as a new local reference,
				// or as a null reference if Build returns null.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			static Delegate cb_withAgentAvailabilityEnabled_Z;
#pragma warning disable 0169
			static Delegate GetWithAgentAvailabilityEnabled_ZHandler ()
			{
				if (cb_withAgentAvailabilityEnabled_Z == null)
					cb_withAgentAvailabilityEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithAgentAvailabilityEnabled_Z);
				return cb_withAgentAvailabilityEnabled_Z;
			}

			/// <summary>
			/// The JNI boolean argument arrives already as bool, so only the receiver needs a
			/// lookup before the override is called.
			/// </summary>
			static IntPtr n_WithAgentAvailabilityEnabled_Z (IntPtr jnienv, IntPtr native__this, bool agentAvailabilityEnabled)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithAgentAvailabilityEnabled (agentAvailabilityEnabled));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate for withDepartmentFieldStatus callbacks; its signature has three IntPtr
			/// inputs because the status argument is an object reference, not a primitive.
			/// </summary>
			static Delegate cb_withDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
#pragma warning disable 0169
			static Delegate GetWithDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler ()
			{
				if (cb_withDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ == null)
					cb_withDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_);
				return cb_withDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
			}

			static IntPtr n_WithDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_status)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The status reference also belongs to the caller, hence DoNotTransfer; a null
				// Java reference gives a null status, which is passed on to the override.
				global::Syravo.Chat.PreChatFormFieldStatus? status = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (native_status, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithDepartmentFieldStatus (status));
			}
#pragma warning restore 0169

			static Delegate cb_withEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
#pragma warning disable 0169
			static Delegate GetWithEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler ()
			{
				if (cb_withEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ == null)
					cb_withEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_);
				return cb_withEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
			}

			static IntPtr n_WithEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_status)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Same lookup as in the department callback: the caller keeps ownership of the
				// status reference.
				global::Syravo.Chat.PreChatFormFieldStatus? status = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (native_status, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithEmailFieldStatus (status));
			}
#pragma warning restore 0169

			static Delegate cb_withNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
#pragma warning disable 0169
			static Delegate GetWithNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler ()
			{
				if (cb_withNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ == null)
					cb_withNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_);
				return cb_withNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
			}

			static IntPtr n_WithNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_status)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Same lookup as in the department callback, for the name field.
				global::Syravo.Chat.PreChatFormFieldStatus? status = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (native_status, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithNameFieldStatus (status));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached delegate for withOfflineFormEnabled callbacks; it takes a bool like the other
			/// boolean setters.
			/// </summary>
			static Delegate cb_withOfflineFormEnabled_Z;
#pragma warning disable 0169
			static Delegate GetWithOfflineFormEnabled_ZHandler ()
			{
				if (cb_withOfflineFormEnabled_Z == null)
					cb_withOfflineFormEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithOfflineFormEnabled_Z);
				return cb_withOfflineFormEnabled_Z;
			}

			static IntPtr n_WithOfflineFormEnabled_Z (IntPtr jnienv, IntPtr native__this, bool offlineFormEnabled)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithOfflineFormEnabled (offlineFormEnabled));
			}
#pragma warning restore 0169

			static Delegate cb_withPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
#pragma warning disable 0169
			static Delegate GetWithPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler ()
			{
				if (cb_withPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ == null)
					cb_withPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_);
				return cb_withPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
			}

			static IntPtr n_WithPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_status)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Same lookup as in the department callback, for the phone field.
				global::Syravo.Chat.PreChatFormFieldStatus? status = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (native_status, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithPhoneFieldStatus (status));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached delegate for withPreChatFormEnabled callbacks, created on first request by
			/// the handler below.
			/// </summary>
			static Delegate cb_withPreChatFormEnabled_Z;
#pragma warning disable 0169
			static Delegate GetWithPreChatFormEnabled_ZHandler ()
			{
				if (cb_withPreChatFormEnabled_Z == null)
					cb_withPreChatFormEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithPreChatFormEnabled_Z);
				return cb_withPreChatFormEnabled_Z;
			}

			static IntPtr n_WithPreChatFormEnabled_Z (IntPtr jnienv, IntPtr native__this, bool preChatFormEnabled)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithPreChatFormEnabled (preChatFormEnabled));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached delegate for withTranscriptEnabled callbacks, the last of the Builder's
			/// callback entry points.
			/// </summary>
			static Delegate cb_withTranscriptEnabled_Z;
#pragma warning disable 0169
			static Delegate GetWithTranscriptEnabled_ZHandler ()
			{
				if (cb_withTranscriptEnabled_Z == null)
					cb_withTranscriptEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithTranscriptEnabled_Z);
				return cb_withTranscriptEnabled_Z;
			}

			static IntPtr n_WithTranscriptEnabled_Z (IntPtr jnienv, IntPtr native__this, bool transcriptEnabled)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithTranscriptEnabled (transcriptEnabled));
			}
#pragma warning restore 0169

			/// <summary>
			/// Separate table for the nested class, named with $ as Java names nested classes; the
			/// Builder's __id keys are resolved against it, not against the outer table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatConfiguration$Builder", typeof (Builder));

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
			/// Wrapping constructor used by the runtime; Builders are otherwise obtained from
			/// ChatConfiguration.InvokeBuilder.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lsyravo/chat/ChatConfiguration;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration? Build ()
			{
				// build() takes no parameters and returns a ChatConfiguration.
				const string __id = "build.()Lsyravo/chat/ChatConfiguration;";
			
				// Virtual call, so a Java subclass of the Builder runs its own build(); the null
				// argument pointer means no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Takes ownership of the local reference; the result is null if the Java method
				// returns null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withAgentAvailabilityEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withAgentAvailabilityEnabled", "(Z)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithAgentAvailabilityEnabled_ZHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder? WithAgentAvailabilityEnabled (bool agentAvailabilityEnabled)
			{
				// Z in the signature is the JNI code for a Java boolean parameter, and the result
				// is a Builder.
				const string __id = "withAgentAvailabilityEnabled.(Z)Lsyravo/chat/ChatConfiguration$Builder;";
			
				// One stack slot for the single argument.
				var __args = stackalloc JniArgumentValue [1];
				// The bool is stored directly as a JNI boolean, so no handle is read and no
				// KeepAlive is needed.
				__args [0] = new JniArgumentValue (agentAvailabilityEnabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Returns whatever Builder Java returned; whether that is the same object as this
				// is decided in Java, so chained calls use the returned value.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withDepartmentFieldStatus' and count(parameter)=1 and parameter[1][@type='syravo.chat.PreChatFormFieldStatus']]"
			[Register ("withDepartmentFieldStatus", "(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder? WithDepartmentFieldStatus (global::Syravo.Chat.PreChatFormFieldStatus? status)
			{
				// The parameter type is the Java class PreChatFormFieldStatus, so the argument is
				// passed as an object reference.
				const string __id = "withDepartmentFieldStatus.(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null status becomes a Java null reference; what null means is left to the
					// Java method.
					__args [0] = new JniArgumentValue (status == null ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Holds status alive until the Java call returns, so its handle stays valid
					// for the whole call.
					global::System.GC.KeepAlive (status);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withEmailFieldStatus' and count(parameter)=1 and parameter[1][@type='syravo.chat.PreChatFormFieldStatus']]"
			[Register ("withEmailFieldStatus", "(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder? WithEmailFieldStatus (global::Syravo.Chat.PreChatFormFieldStatus? status)
			{
				// Same marshalling as WithDepartmentFieldStatus, calling withEmailFieldStatus
				// instead.
				const string __id = "withEmailFieldStatus.(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (status == null ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps status alive across the Java call, as in the department setter.
					global::System.GC.KeepAlive (status);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withNameFieldStatus' and count(parameter)=1 and parameter[1][@type='syravo.chat.PreChatFormFieldStatus']]"
			[Register ("withNameFieldStatus", "(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder? WithNameFieldStatus (global::Syravo.Chat.PreChatFormFieldStatus? status)
			{
				// Same marshalling as WithDepartmentFieldStatus, calling withNameFieldStatus
				// instead.
				const string __id = "withNameFieldStatus.(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (status == null ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps status alive across the Java call.
					global::System.GC.KeepAlive (status);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withOfflineFormEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withOfflineFormEnabled", "(Z)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithOfflineFormEnabled_ZHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder? WithOfflineFormEnabled (bool offlineFormEnabled)
			{
				// Boolean setter marshalled like WithAgentAvailabilityEnabled: the value is passed
				// directly, with no reference handling.
				const string __id = "withOfflineFormEnabled.(Z)Lsyravo/chat/ChatConfiguration$Builder;";
			
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (offlineFormEnabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withPhoneFieldStatus' and count(parameter)=1 and parameter[1][@type='syravo.chat.PreChatFormFieldStatus']]"
			[Register ("withPhoneFieldStatus", "(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder? WithPhoneFieldStatus (global::Syravo.Chat.PreChatFormFieldStatus? status)
			{
				// Same marshalling as WithDepartmentFieldStatus, calling withPhoneFieldStatus
				// instead.
				const string __id = "withPhoneFieldStatus.(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (status == null ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps status alive across the Java call.
					global::System.GC.KeepAlive (status);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withPreChatFormEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withPreChatFormEnabled", "(Z)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithPreChatFormEnabled_ZHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder? WithPreChatFormEnabled (bool preChatFormEnabled)
			{
				// Boolean setter marshalled like WithAgentAvailabilityEnabled, calling
				// withPreChatFormEnabled.
				const string __id = "withPreChatFormEnabled.(Z)Lsyravo/chat/ChatConfiguration$Builder;";
			
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (preChatFormEnabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withTranscriptEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withTranscriptEnabled", "(Z)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithTranscriptEnabled_ZHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder? WithTranscriptEnabled (bool transcriptEnabled)
			{
				// Boolean setter marshalled like WithAgentAvailabilityEnabled, calling
				// withTranscriptEnabled.
				const string __id = "withTranscriptEnabled.(Z)Lsyravo/chat/ChatConfiguration$Builder;";
			
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (transcriptEnabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Ownership of the returned local reference passes to the wrapper, as in the other
				// setters.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
