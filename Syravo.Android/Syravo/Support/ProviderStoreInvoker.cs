/*
 * Exposes a Java store of providers to managed code through three accessor methods, each of which
 * returns another binding interface, and lets Java call the same accessors on a managed
 * implementation. Outgoing calls resolve and cache a JNI method ID against the object's runtime
 * class and call it with no arguments. The returned Java object is wrapped as the matching managed
 * interface, and the wrapper takes ownership of its local reference. The static n_ callbacks call
 * the managed method and hand its result back to Java as a new local reference. Method IDs depend
 * on class_ref, which exists only between construction and Dispose.
 */
using System;
using Android.Runtime;

namespace Syravo.Support
{

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.support']/interface[@name='ProviderStore']"
	[global::Android.Runtime.Register ("syravo/support/ProviderStore", DoNotGenerateAcw=true)]
	internal class IProviderStoreInvoker : global::Java.Lang.Object, global::Syravo.Support.IProviderStore {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/ProviderStore", typeof (IProviderStoreInvoker));

		/// <summary>
		/// Per-instance global reference to the object's runtime class; it is released and zeroed
		/// in Dispose.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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

		public static new global::Syravo.Support.IProviderStore GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.IProviderStore> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Fails early with InvalidCastException, naming the actual Java class, if the object
			// does not implement the store interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "syravo.support.ProviderStore"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IProviderStoreInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference from GetObjectClass is local, so it is made global for the
			// lifetime of this wrapper and the local one is freed at once.
			IntPtr __jnienv = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (__jnienv);
			JNIEnv.DeleteLocalRef (__jnienv);
		}

		/// <summary>
		/// Delegate for calls from Java, created on first use and cached in a static field shared
		/// by every instance.
		/// </summary>
		static Delegate cb_helpCenterProvider;
#pragma warning disable 0169
		static Delegate GetHelpCenterProviderHandler ()
		{
			if (cb_helpCenterProvider == null)
				cb_helpCenterProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_HelpCenterProvider);
			return cb_helpCenterProvider;
		}

		static IntPtr n_HelpCenterProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.IProviderStore __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IProviderStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed provider is returned to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.HelpCenterProvider ());
		}
#pragma warning restore 0169

		IntPtr id_helpCenterProvider;
		public unsafe global::Syravo.Support.IHelpCenterProvider HelpCenterProvider ()
		{
			// The ID is fetched once per instance; the signature names the Java return type and
			// must match the Java declaration.
			if (id_helpCenterProvider == IntPtr.Zero)
				id_helpCenterProvider = JNIEnv.GetMethodID (class_ref, "helpCenterProvider", "()Lsyravo/support/HelpCenterProvider;");
			// The returned object is wrapped as the managed provider interface, and
			// TransferLocalRef makes the wrapper own its local reference.
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.IHelpCenterProvider> (JNIEnv.CallObjectMethod (Handle, id_helpCenterProvider), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_requestProvider;
#pragma warning disable 0169
		static Delegate GetRequestProviderHandler ()
		{
			if (cb_requestProvider == null)
				cb_requestProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_RequestProvider);
			return cb_requestProvider;
		}

		static IntPtr n_RequestProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.IProviderStore __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IProviderStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.RequestProvider ());
		}
#pragma warning restore 0169

		IntPtr id_requestProvider;
		public unsafe global::Syravo.Support.IRequestProvider RequestProvider ()
		{
			if (id_requestProvider == IntPtr.Zero)
				id_requestProvider = JNIEnv.GetMethodID (class_ref, "requestProvider", "()Lsyravo/support/RequestProvider;");
			// Same pattern as the help-center accessor, with the request provider interface as the
			// return type.
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.IRequestProvider> (JNIEnv.CallObjectMethod (Handle, id_requestProvider), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_uploadProvider;
#pragma warning disable 0169
		static Delegate GetUploadProviderHandler ()
		{
			if (cb_uploadProvider == null)
				cb_uploadProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_UploadProvider);
			return cb_uploadProvider;
		}

		static IntPtr n_UploadProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.IProviderStore __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IProviderStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.UploadProvider ());
		}
#pragma warning restore 0169

		IntPtr id_uploadProvider;
		public unsafe global::Syravo.Support.IUploadProvider UploadProvider ()
		{
			if (id_uploadProvider == IntPtr.Zero)
				id_uploadProvider = JNIEnv.GetMethodID (class_ref, "uploadProvider", "()Lsyravo/support/UploadProvider;");
			// Same pattern again, wrapping the returned object as the upload provider interface.
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.IUploadProvider> (JNIEnv.CallObjectMethod (Handle, id_uploadProvider), JniHandleOwnership.TransferLocalRef);
		}

	}
}
