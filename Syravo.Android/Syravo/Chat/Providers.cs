/*
 * Wraps a Java object that implements the syravo/chat/Providers interface so managed code can call
 * its six accessors, each returning another provider interface. The constructor first checks the
 * reference against the interface. It then keeps a global reference to the object's concrete Java
 * class, and each call resolves its method ID against that class once, caches it and invokes
 * through JNI. The static n_ methods run the other way: given a Java this, they find the managed
 * IProviders peer, call the matching method and return a local JNI reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']"
	[Register ("syravo/chat/Providers", DoNotGenerateAcw=true)]
	internal partial class IProvidersInvoker : global::Java.Lang.Object, global::Syravo.Chat.IProviders {
		/// <summary>
		/// Bound to the interface type, so its class reference is the interface and not the
		/// concrete implementation.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/Providers", typeof (IProvidersInvoker));

		/// <summary>
		/// Interface class, used only by Validate for the instance check.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the concrete class held in the instance field, unlike the enum and class
		/// wrappers, which return the static class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference owned by this instance; it is zero until the constructor body runs and
		/// again after Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject with a version typed to the interface; a null result passes
		/// through unchanged.
		/// </summary>
		public static new global::Syravo.Chat.IProviders? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders?> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects handles whose object does not implement the Java interface, and names the
			// actual class in the message.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				          JNIEnv.GetClassNameFromInstance (handle), "syravo.chat.Providers"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the global reference once and zeroes the field, so a second Dispose does not
			// free it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs inside the base call, so a wrong object throws before any reference is
		/// created.
		/// </summary>
		public IProvidersInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global one so later calls can use it, and the local one
			// is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate built on the first request and reused for every later one.
		/// </summary>
		static Delegate? cb_accountProvider;
#pragma warning disable 0169
		static Delegate GetAccountProviderHandler ()
		{
			if (cb_accountProvider == null)
				cb_accountProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AccountProvider);
			return cb_accountProvider;
		}

		/// <summary>
		/// native__this belongs to the calling JNI frame, hence DoNotTransfer; the result goes back
		/// to Java as a new local reference.
		/// </summary>
		static IntPtr n_AccountProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IProviders __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AccountProvider ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero means the method ID has not been looked up yet.
		/// </summary>
		IntPtr id_accountProvider;
		public global::Syravo.Chat.IAccountProvider? AccountProvider ()
		{
			// The lookup uses the concrete class in class_ref, so it depends on the reference the
			// constructor set up.
			if (id_accountProvider == IntPtr.Zero)
				id_accountProvider = JNIEnv.GetMethodID (class_ref, "accountProvider", "()Lsyravo/chat/AccountProvider;");
			// The returned local reference is taken over by the wrapper through TransferLocalRef;
			// a Java null yields null.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IAccountProvider?> (JNIEnv.CallObjectMethod (Handle, id_accountProvider), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Same cached-delegate pattern as the account provider, for chatProvider.
		/// </summary>
		static Delegate? cb_chatProvider;
#pragma warning disable 0169
		static Delegate GetChatProviderHandler ()
		{
			if (cb_chatProvider == null)
				cb_chatProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ChatProvider);
			return cb_chatProvider;
		}

		/// <summary>
		/// Finds the managed peer for the Java caller and returns its chat provider to Java.
		/// </summary>
		static IntPtr n_ChatProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IProviders __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ChatProvider ());
		}
#pragma warning restore 0169

		IntPtr id_chatProvider;
		public global::Syravo.Chat.IChatProvider? ChatProvider ()
		{
			// The signature string must match the Java return type exactly, or GetMethodID cannot
			// find the method.
			if (id_chatProvider == IntPtr.Zero)
				id_chatProvider = JNIEnv.GetMethodID (class_ref, "chatProvider", "()Lsyravo/chat/ChatProvider;");
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatProvider?> (JNIEnv.CallObjectMethod (Handle, id_chatProvider), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_connectionProvider;
#pragma warning disable 0169
		static Delegate GetConnectionProviderHandler ()
		{
			// Created once; the cast fixes the native shape: two pointers in, one reference out.
			if (cb_connectionProvider == null)
				cb_connectionProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ConnectionProvider);
			return cb_connectionProvider;
		}

		static IntPtr n_ConnectionProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IProviders __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same path as n_AccountProvider, for the connection provider.
			return JNIEnv.ToLocalJniHandle (__this.ConnectionProvider ());
		}
#pragma warning restore 0169

		IntPtr id_connectionProvider;
		public global::Syravo.Chat.IConnectionProvider? ConnectionProvider ()
		{
			// ID cached per wrapper instance, so a new wrapper for the same object looks the
			// method up again.
			if (id_connectionProvider == IntPtr.Zero)
				id_connectionProvider = JNIEnv.GetMethodID (class_ref, "connectionProvider", "()Lsyravo/chat/ConnectionProvider;");
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IConnectionProvider?> (JNIEnv.CallObjectMethod (Handle, id_connectionProvider), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_profileProvider;
#pragma warning disable 0169
		static Delegate GetProfileProviderHandler ()
		{
			// Delegate cached for profileProvider.
			if (cb_profileProvider == null)
				cb_profileProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ProfileProvider);
			return cb_profileProvider;
		}

		static IntPtr n_ProfileProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IProviders __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ProfileProvider ());
		}
#pragma warning restore 0169

		IntPtr id_profileProvider;
		public global::Syravo.Chat.IProfileProvider? ProfileProvider ()
		{
			if (id_profileProvider == IntPtr.Zero)
				id_profileProvider = JNIEnv.GetMethodID (class_ref, "profileProvider", "()Lsyravo/chat/ProfileProvider;");
			// Result wrapper owns the returned reference; null when Java returns null.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProfileProvider?> (JNIEnv.CallObjectMethod (Handle, id_profileProvider), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_pushNotificationsProvider;
#pragma warning disable 0169
		static Delegate GetPushNotificationsProviderHandler ()
		{
			// Delegate cached for pushNotificationsProvider.
			if (cb_pushNotificationsProvider == null)
				cb_pushNotificationsProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PushNotificationsProvider);
			return cb_pushNotificationsProvider;
		}

		static IntPtr n_PushNotificationsProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IProviders __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.PushNotificationsProvider ());
		}
#pragma warning restore 0169

		IntPtr id_pushNotificationsProvider;
		public global::Syravo.Chat.IPushNotificationsProvider? PushNotificationsProvider ()
		{
			if (id_pushNotificationsProvider == IntPtr.Zero)
				id_pushNotificationsProvider = JNIEnv.GetMethodID (class_ref, "pushNotificationsProvider", "()Lsyravo/chat/PushNotificationsProvider;");
			// The returned object is wrapped as IPushNotificationsProvider, the interface bound in
			// its own invoker.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IPushNotificationsProvider?> (JNIEnv.CallObjectMethod (Handle, id_pushNotificationsProvider), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_settingsProvider;
#pragma warning disable 0169
		static Delegate GetSettingsProviderHandler ()
		{
			// Delegate cached for settingsProvider.
			if (cb_settingsProvider == null)
				cb_settingsProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_SettingsProvider);
			return cb_settingsProvider;
		}

		static IntPtr n_SettingsProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IProviders __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the settings provider from the managed peer to Java as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.SettingsProvider ());
		}
#pragma warning restore 0169

		IntPtr id_settingsProvider;
		public global::Syravo.Chat.ISettingsProvider? SettingsProvider ()
		{
			if (id_settingsProvider == IntPtr.Zero)
				id_settingsProvider = JNIEnv.GetMethodID (class_ref, "settingsProvider", "()Lsyravo/chat/SettingsProvider;");
			// Last accessor; it follows the same lookup, call and transfer steps as the other
			// five.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ISettingsProvider?> (JNIEnv.CallObjectMethod (Handle, id_settingsProvider), JniHandleOwnership.TransferLocalRef);
		}

	}
}
