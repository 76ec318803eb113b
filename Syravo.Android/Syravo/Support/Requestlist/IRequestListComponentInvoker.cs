/*
 * Wraps a Java object implementing the RequestListComponent interface so managed code can call its
 * inject method through JNI, and lets Java reach a managed implementation of that method through a
 * registered callback. The constructor first checks the handle's Java type with Validate. It then
 * pins the object's runtime class as a global reference. Inject uses that reference for method
 * lookup, and Dispose releases it. A handle that fails the type check never gets a peer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist
{
    [global::Android.Runtime.Register("syravo/support/requestlist/RequestListComponent", DoNotGenerateAcw = true)]
    internal class IRequestListComponentInvoker : global::Java.Lang.Object, IRequestListComponent
    {

        /// <summary>
        /// Peer metadata for the interface's Java type. java_class_ref reads its class handle, and
        /// Validate tests incoming objects against it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/support/requestlist/RequestListComponent", typeof(IRequestListComponentInvoker));

        static IntPtr java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Returns the instance's own runtime class rather than the interface class, so lookups
        /// start from the concrete Java type.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        IntPtr class_ref;

        public static IRequestListComponent GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IRequestListComponent>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            // Rejects a handle whose object doesn't implement the interface, and puts the object's
            // actual Java class name in the InvalidCastException.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance(handle), "syravo.support.requestlist.RequestListComponent"));
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the global class reference taken in the constructor and zeroes the field, so a
            // repeated Dispose skips the delete.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IRequestListComponentInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // GetObjectClass yields a local reference that is only valid for the current JNI
            // frame, so it is promoted to a global one and the local copy is dropped.
            IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
            this.class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate cb_inject_Lsyravo_support_requestlist_RequestListActivity_;

        static Delegate GetInject_Lsyravo_support_requestlist_RequestListActivity_Handler()
        {
            // The delegate is built on first request and cached. Java calls into the managed
            // Inject through it.
            if (cb_inject_Lsyravo_support_requestlist_RequestListActivity_ == null)
                cb_inject_Lsyravo_support_requestlist_RequestListActivity_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_Inject_Lsyravo_support_requestlist_RequestListActivity_);
            return cb_inject_Lsyravo_support_requestlist_RequestListActivity_;
        }

        static void n_Inject_Lsyravo_support_requestlist_RequestListActivity_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Both handles are borrowed from the Java caller, hence DoNotTransfer: the managed
            // peers must not release them.
            global::Syravo.Support.Requestlist.IRequestListComponent __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.IRequestListComponent>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Syravo.Support.Requestlist.RequestListActivity p0 = global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.RequestListActivity>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Inject(p0);
        }

        IntPtr id_inject_Lsyravo_support_requestlist_RequestListActivity_;

        public unsafe void Inject(global::Syravo.Support.Requestlist.RequestListActivity p0)
        {
            // The method ID is resolved against the instance's class on the first call and reused
            // afterwards.
            if (id_inject_Lsyravo_support_requestlist_RequestListActivity_ == IntPtr.Zero)
                id_inject_Lsyravo_support_requestlist_RequestListActivity_ = JNIEnv.GetMethodID(class_ref, "inject", "(Lsyravo/support/requestlist/RequestListActivity;)V");
            JValue* __args = stackalloc JValue[1];
            // A null activity is passed to Java as a null reference.
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            JNIEnv.CallVoidMethod(Handle, id_inject_Lsyravo_support_requestlist_RequestListActivity_, __args);
        }

    }
}
