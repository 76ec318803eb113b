 /*
  * Wraps any Java object that implements syravo/configurations/Configuration as a managed
  * IConfiguration. The constructor first checks the object's type, then holds a global reference
  * to the object's concrete class; that class is used for method lookups and is released in
  * Dispose. Reading Configurations calls Java getConfigurations through a method id looked up
  * once. n_GetConfigurations serves the reverse direction, letting Java read the list from a
  * managed implementation.
  */
 using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Syravo.Configurations {

	/// <java-name>syravo/configurations/Configuration</java-name>
	[global::Android.Runtime.Register ("syravo/configurations/Configuration", DoNotGenerateAcw=true)]
	internal class IConfigurationInvoker : global::Java.Lang.Object, global::Syravo.Configurations.IConfiguration {
		/// <summary>
		/// A global reference to the wrapped object's own class, not the interface. It is set in
		/// the constructor and deleted in Dispose.
		/// </summary>
		IntPtr class_ref;
		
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

		public static new global::Syravo.Configurations.IConfiguration GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Configurations.IConfiguration> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs before the base constructor, so an object that does not implement the
			// interface throws InvalidCastException before any wrapper is built.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "syravo.configurations.Configuration"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			// Zeroing the field makes a repeated Dispose skip DeleteGlobalRef instead of deleting
			// the same reference twice.
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/configurations/Configuration", typeof (IConfigurationInvoker));

		public IConfigurationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class handle is promoted to a global reference so it outlives the current JNI
			// call, and the local reference is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getConfigurations;
#pragma warning disable 0169
		static Delegate GetGetConfigurationsHandler ()
		{
			// The JNI delegate is built on first request and reused afterwards.
			if (cb_getConfigurations == null)
				cb_getConfigurations = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConfigurations);
			return cb_getConfigurations;
		}

		static IntPtr n_GetConfigurations (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed object behind native__this without taking ownership, reads its
			// Configurations, and returns the list to Java as a new local handle.
			return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Syravo.Configurations.IConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Configurations);
		}
#pragma warning restore 0169

		IntPtr id_getConfigurations;
		public global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> Configurations {
			get {
				// The method id is looked up against class_ref on the first read and reused after
				// that.
				if (id_getConfigurations == IntPtr.Zero)
					id_getConfigurations = JNIEnv.GetMethodID (class_ref, "getConfigurations", "()Ljava/util/List;");
				return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getConfigurations), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
