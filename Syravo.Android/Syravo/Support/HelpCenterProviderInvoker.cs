/*
 * Wraps a Java object that implements the help-center provider interface so it can be used as the
 * managed interface. The wrapper declares no methods, only the JNI plumbing: a type check on
 * construction, a per-instance global reference to the object's runtime class, and the release of
 * that reference on dispose.
 */
using System;
using Android.Runtime;

namespace Syravo.Support
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.support']/interface[@name='HelpCenterProvider']"
	[global::Android.Runtime.Register ("syravo/support/HelpCenterProvider", DoNotGenerateAcw=true)]
	internal class IHelpCenterProviderInvoker : global::Java.Lang.Object, global::Syravo.Support.IHelpCenterProvider {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/HelpCenterProvider", typeof (IHelpCenterProviderInvoker));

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

		public static new global::Syravo.Support.IHelpCenterProvider GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.IHelpCenterProvider> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException naming the actual Java class when the handle does not
			// implement the interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "syravo.support.HelpCenterProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroed after deletion so that a repeated Dispose skips the delete.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IHelpCenterProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference from GetObjectClass is made global and then freed, so
			// class_ref stays valid until Dispose.
			IntPtr __jnienv = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (__jnienv);
			JNIEnv.DeleteLocalRef (__jnienv);
		}

	}
}
