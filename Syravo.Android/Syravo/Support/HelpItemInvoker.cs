/*
 * Exposes a Java help item to managed code through four read-only properties, and lets Java read
 * the same properties from a managed implementation. Each getter resolves its JNI method ID on
 * first use against the object's runtime class, calls it and converts the result. The Long results
 * are wrapped with TransferLocalRef, the name is copied into a managed string, and the view type
 * is read as a plain int. The static n_ callbacks do the reverse: they read the managed property
 * and turn it into a JNI value.
 */
using System;
using Android.Runtime;

namespace Syravo.Support
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.support']/interface[@name='HelpItem']"
	[global::Android.Runtime.Register ("syravo/support/HelpItem", DoNotGenerateAcw=true)]
	internal class IHelpItemInvoker : global::Java.Lang.Object, global::Syravo.Support.IHelpItem {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/HelpItem", typeof (IHelpItemInvoker));

		/// <summary>
		/// Global reference to the wrapped object's runtime class; every getter looks up its method
		/// ID against it, so it must be set before any getter runs.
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

		public static new global::Syravo.Support.IHelpItem GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.IHelpItem> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "syravo.support.HelpItem"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs before the base constructor takes the handle, so an object that does not
		/// match never becomes a wrapper.
		/// </summary>
		public IHelpItemInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr __jnienv = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (__jnienv);
			JNIEnv.DeleteLocalRef (__jnienv);
		}

		static Delegate cb_getId;
#pragma warning disable 0169
		static Delegate GetGetIdHandler ()
		{
			if (cb_getId == null)
				cb_getId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetId);
			return cb_getId;
		}

		/// <summary>
		/// Id is a boxed Java Long, so it crosses to Java as an object reference, not as a
		/// primitive long.
		/// </summary>
		static IntPtr n_GetId (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.IHelpItem __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IHelpItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Id);
		}
#pragma warning restore 0169

		IntPtr id_getId;
		public unsafe global::Java.Lang.Long Id {
			get {
				if (id_getId == IntPtr.Zero)
					id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()Ljava/lang/Long;");
				// TransferLocalRef gives the wrapper ownership of the local reference returned by
				// the call.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (JNIEnv.CallObjectMethod (Handle, id_getId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getName;
#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.IHelpItem __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IHelpItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Strings cross as a new Java String built from the managed text, not as a wrapped
			// object.
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		IntPtr id_getName;
		public unsafe string Name {
			get {
				if (id_getName == IntPtr.Zero)
					id_getName = JNIEnv.GetMethodID (class_ref, "getName", "()Ljava/lang/String;");
				// GetString copies the Java string into a managed string and releases the local
				// reference, as TransferLocalRef directs.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getName), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getParentId;
#pragma warning disable 0169
		static Delegate GetGetParentIdHandler ()
		{
			if (cb_getParentId == null)
				cb_getParentId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetParentId);
			return cb_getParentId;
		}

		static IntPtr n_GetParentId (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.IHelpItem __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IHelpItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ParentId);
		}
#pragma warning restore 0169

		IntPtr id_getParentId;
		public unsafe global::Java.Lang.Long ParentId {
			get {
				if (id_getParentId == IntPtr.Zero)
					id_getParentId = JNIEnv.GetMethodID (class_ref, "getParentId", "()Ljava/lang/Long;");
				// Same conversion as Id: the returned Java Long reference is wrapped, and the
				// wrapper takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (JNIEnv.CallObjectMethod (Handle, id_getParentId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getViewType;
#pragma warning disable 0169
		static Delegate GetGetViewTypeHandler ()
		{
			if (cb_getViewType == null)
				cb_getViewType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetViewType);
			return cb_getViewType;
		}

		static int n_GetViewType (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.IHelpItem __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IHelpItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// An int needs no reference handling and is returned to Java as it is.
			return __this.ViewType;
		}
#pragma warning restore 0169

		IntPtr id_getViewType;
		public unsafe int ViewType {
			get {
				if (id_getViewType == IntPtr.Zero)
					id_getViewType = JNIEnv.GetMethodID (class_ref, "getViewType", "()I");
				// CallIntMethod returns the primitive directly, so nothing is wrapped or released.
				return JNIEnv.CallIntMethod (Handle, id_getViewType);
			}
		}

	}
}
