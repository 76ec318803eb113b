/*
 * Wraps a Java object that implements syravo/chat/PushNotificationsProvider. It turns an incoming
 * push payload, given as a string map, into PushData, and registers or unregisters a push token.
 * The invoker validates the reference against the interface, keeps a global reference to the
 * concrete class and resolves each method ID once. Arguments become local JNI references that are
 * deleted after the call. The n_ methods take the reverse path, converting Java arguments into
 * managed values and calling the managed implementation.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='PushNotificationsProvider']"
	[Register ("syravo/chat/PushNotificationsProvider", DoNotGenerateAcw=true)]
	internal partial class IPushNotificationsProviderInvoker : global::Java.Lang.Object, global::Syravo.Chat.IPushNotificationsProvider {
		/// <summary>
		/// Bound to the interface, whose class is used only for the instance check in Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/PushNotificationsProvider", typeof (IPushNotificationsProviderInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the concrete class, created in the constructor and released in
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new global::Syravo.Chat.IPushNotificationsProvider? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IPushNotificationsProvider?> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException, naming the real Java class, when the object does not
			// implement the interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				          JNIEnv.GetClassNameFromInstance (handle), "syravo.chat.PushNotificationsProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the class reference once; zeroing the field keeps a repeated Dispose from
			// freeing it twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs in the base call before the body, so a rejected handle creates no global
		/// reference.
		/// </summary>
		public IPushNotificationsProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one and the local one is freed
			// straight away.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_processPushNotification_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetProcessPushNotification_Ljava_util_Map_Handler ()
		{
			// Delegate for the Java-to-managed path, created once and reused.
			if (cb_processPushNotification_Ljava_util_Map_ == null)
				cb_processPushNotification_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ProcessPushNotification_Ljava_util_Map_);
			return cb_processPushNotification_Ljava_util_Map_;
		}

		static IntPtr n_ProcessPushNotification_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Syravo.Chat.IPushNotificationsProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IPushNotificationsProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java map is converted with DoNotTransfer because the Java caller still owns that
			// reference.
			global::System.Collections.Generic.IDictionary<string, string>? p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			// The ! passes a possibly null map straight to the implementation, and the returned
			// PushData goes back as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.ProcessPushNotification (p0!));
		}
#pragma warning restore 0169

		IntPtr id_processPushNotification_Ljava_util_Map_;
		public unsafe global::Syravo.Chat.PushData? ProcessPushNotification (global::System.Collections.Generic.IDictionary<string, string>? p0)
		{
			// The signature takes a java.util.Map and returns syravo/chat/PushData; both must
			// match the Java declaration.
			if (id_processPushNotification_Ljava_util_Map_ == IntPtr.Zero)
				id_processPushNotification_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "processPushNotification", "(Ljava/util/Map;)Lsyravo/chat/PushData;");
			// The dictionary becomes a local Java reference, which is deleted once the result has
			// been wrapped.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			// The wrapper takes over the returned reference; a Java null gives a null PushData.
			global::Syravo.Chat.PushData? __ret = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PushData?> (JNIEnv.CallObjectMethod (Handle, id_processPushNotification_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate? cb_registerPushToken_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRegisterPushToken_Ljava_lang_String_Handler ()
		{
			if (cb_registerPushToken_Ljava_lang_String_ == null)
				cb_registerPushToken_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterPushToken_Ljava_lang_String_);
			return cb_registerPushToken_Ljava_lang_String_;
		}

		static void n_RegisterPushToken_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Syravo.Chat.IPushNotificationsProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IPushNotificationsProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a managed one without taking over the caller's
			// reference.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RegisterPushToken (p0!);
		}
#pragma warning restore 0169

		IntPtr id_registerPushToken_Ljava_lang_String_;
		public unsafe void RegisterPushToken (string? p0)
		{
			if (id_registerPushToken_Ljava_lang_String_ == IntPtr.Zero)
				id_registerPushToken_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "registerPushToken", "(Ljava/lang/String;)V");
			// NewString makes a Java copy of the token for the call, and that copy is deleted
			// right after it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_registerPushToken_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate? cb_unregisterPushToken;
#pragma warning disable 0169
		static Delegate GetUnregisterPushTokenHandler ()
		{
			if (cb_unregisterPushToken == null)
				cb_unregisterPushToken = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UnregisterPushToken);
			return cb_unregisterPushToken;
		}

		static void n_UnregisterPushToken (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IPushNotificationsProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IPushNotificationsProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the managed implementation; there is nothing to convert or return.
			__this.UnregisterPushToken ();
		}
#pragma warning restore 0169

		IntPtr id_unregisterPushToken;
		public void UnregisterPushToken ()
		{
			if (id_unregisterPushToken == IntPtr.Zero)
				id_unregisterPushToken = JNIEnv.GetMethodID (class_ref, "unregisterPushToken", "()V");
			// No arguments, so there are no local references to create or free.
			JNIEnv.CallVoidMethod (Handle, id_unregisterPushToken);
		}

	}
}
