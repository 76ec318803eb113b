/*
 * Lets managed code call a Java object that implements syravo.messaging.MessagingApi through JNI,
 * and lets Java call back into managed implementations. Each property getter looks up its Java
 * method ID on the object's class the first time it runs, calls the method and turns the returned
 * local reference into a managed peer or list. The static n_ methods go the other way: Java
 * reaches them through the delegates that the Get…Handler methods create and cache, and each one
 * finds the managed peer and returns a property as a fresh local JNI handle. The constructor
 * checks that the handle is a MessagingApi and holds a global reference to the object's class,
 * which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	[Register ("syravo/messaging/MessagingApi", DoNotGenerateAcw=true)]
	internal class IMessagingApiInvoker : global::Java.Lang.Object, global::Syravo.Messaging.IMessagingApi {

		/// <summary>
		/// This is the interface's own class, taken from _members, and only Validate uses it;
		/// class_ref below is the wrapped object's class.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the class of the wrapped object, not the interface class, so it stays zero once
		/// the instance is disposed.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingApi", typeof (IMessagingApiInvoker));
		/// <summary>
		/// Global reference owned by this instance: the constructor sets it, Dispose deletes it,
		/// and the method IDs below are looked up against it.
		/// </summary>
		IntPtr class_ref;

		// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']"
		public static new global::Syravo.Messaging.IMessagingApi? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IMessagingApi> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor's argument list, so a handle that is not a MessagingApi
		/// throws InvalidCastException before the base takes ownership of it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "syravo.messaging.MessagingApi"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Resetting to zero after deleting the reference means a second Dispose skips
			// DeleteGlobalRef instead of freeing the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

	public IMessagingApiInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass gives a local reference, which is valid only in the current JNI frame, so
		// it is promoted to a global one and the local one is freed at once.
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

		/// <summary>
		/// The delegate is built on the first call to the handler method named in the Register
		/// attribute, then reused; the other cb_ fields work the same way.
		/// </summary>
		static Delegate? cb_getBotAgentDetails;
#pragma warning disable 0169
		static Delegate GetGetBotAgentDetailsHandler ()
		{
			if (cb_getBotAgentDetails == null)
				cb_getBotAgentDetails = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBotAgentDetails);
			return cb_getBotAgentDetails;
		}

		/// <summary>
		/// native__this belongs to the Java caller, so DoNotTransfer leaves it alone, and the
		/// result is a new local reference that the Java side receives.
		/// </summary>
		static IntPtr n_GetBotAgentDetails (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.IMessagingApi? __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IMessagingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.BotAgentDetails);
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero until the first read of the property; after that the lookup is skipped, and each
		/// id_ field below follows this rule.
		/// </summary>
		IntPtr id_getBotAgentDetails;
		public unsafe global::Syravo.Messaging.AgentDetails? BotAgentDetails {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']/method[@name='getBotAgentDetails' and count(parameter)=0]"
			[Register ("getBotAgentDetails", "()Lsyravo/messaging/AgentDetails;", "GetGetBotAgentDetailsHandler")]
			get {
				if (id_getBotAgentDetails == IntPtr.Zero)
					id_getBotAgentDetails = JNIEnv.GetMethodID (class_ref, "getBotAgentDetails", "()Lsyravo/messaging/AgentDetails;");
				// TransferLocalRef gives the call's local result reference to the managed wrapper,
				// so the getter does not delete it.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.AgentDetails> (JNIEnv.CallObjectMethod (Handle, id_getBotAgentDetails), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getConfigurations;
#pragma warning disable 0169
		static Delegate GetGetConfigurationsHandler ()
		{
			if (cb_getConfigurations == null)
				cb_getConfigurations = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetConfigurations);
			return cb_getConfigurations;
		}

		static IntPtr n_GetConfigurations (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.IMessagingApi? __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IMessagingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// JavaList.ToLocalJniHandle turns the managed list into a Java list handle, because
			// the Java signature returns java.util.List.
			return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (__this.Configurations);
		}
#pragma warning restore 0169

		IntPtr id_getConfigurations;
		public unsafe global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> Configurations {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']/method[@name='getConfigurations' and count(parameter)=0]"
			[Register ("getConfigurations", "()Ljava/util/List;", "GetGetConfigurationsHandler")]
			get {
				if (id_getConfigurations == IntPtr.Zero)
					id_getConfigurations = JNIEnv.GetMethodID (class_ref, "getConfigurations", "()Ljava/util/List;");
				// FromJniHandle wraps the returned java.util.List as an IList of configurations
				// and takes its local reference.
				return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getConfigurations), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getConversationLog;
#pragma warning disable 0169
		static Delegate GetGetConversationLogHandler ()
		{
			if (cb_getConversationLog == null)
				cb_getConversationLog = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetConversationLog);
			return cb_getConversationLog;
		}

		static IntPtr n_GetConversationLog (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.IMessagingApi? __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IMessagingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ConversationLog);
		}
#pragma warning restore 0169

		IntPtr id_getConversationLog;
		public unsafe global::Syravo.Messaging.IConversationLog ConversationLog {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']/method[@name='getConversationLog' and count(parameter)=0]"
			[Register ("getConversationLog", "()Lsyravo/messaging/ConversationLog;", "GetGetConversationLogHandler")]
			get {
				if (id_getConversationLog == IntPtr.Zero)
					id_getConversationLog = JNIEnv.GetMethodID (class_ref, "getConversationLog", "()Lsyravo/messaging/ConversationLog;");
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IConversationLog> (JNIEnv.CallObjectMethod (Handle, id_getConversationLog), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getTransferOptionDescriptions;
#pragma warning disable 0169
		static Delegate GetGetTransferOptionDescriptionsHandler ()
		{
			if (cb_getTransferOptionDescriptions == null)
				cb_getTransferOptionDescriptions = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTransferOptionDescriptions);
			return cb_getTransferOptionDescriptions;
		}

		static IntPtr n_GetTransferOptionDescriptions (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.IMessagingApi? __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IMessagingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same list conversion as the configurations callback, with
			// EngineTransferOptionDescription elements.
			return global::Android.Runtime.JavaList<global::Syravo.Messaging.EngineTransferOptionDescription>.ToLocalJniHandle (__this.TransferOptionDescriptions);
		}
#pragma warning restore 0169

		IntPtr id_getTransferOptionDescriptions;
		public unsafe global::System.Collections.Generic.IList<global::Syravo.Messaging.EngineTransferOptionDescription> TransferOptionDescriptions {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']/method[@name='getTransferOptionDescriptions' and count(parameter)=0]"
			[Register ("getTransferOptionDescriptions", "()Ljava/util/List;", "GetGetTransferOptionDescriptionsHandler")]
			get {
				if (id_getTransferOptionDescriptions == IntPtr.Zero)
					id_getTransferOptionDescriptions = JNIEnv.GetMethodID (class_ref, "getTransferOptionDescriptions", "()Ljava/util/List;");
				return global::Android.Runtime.JavaList<global::Syravo.Messaging.EngineTransferOptionDescription>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getTransferOptionDescriptions), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
