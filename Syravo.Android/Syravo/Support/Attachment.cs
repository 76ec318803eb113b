/*
 * Wraps the Java class syravo/support/Attachment, which implements java.io.Serializable, as a
 * managed view of a file attachment. Its getters cover content type, URLs, file name, id, size,
 * pixel dimensions and a list of thumbnails that are themselves Attachment objects. Each getter
 * calls the matching Java getter through the shared _members table and takes over the returned
 * local reference. For every getter, a cached native callback built by its handler method lets
 * Java reach an overriding managed subclass. Numeric fields are boxed Java Long values, so absent
 * data appears as null.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {
    /// <summary>
    /// The Java class already exists, so no Java wrapper class is emitted for this type.
    /// </summary>
    [Register("syravo/support/Attachment", DoNotGenerateAcw = true)]
    public class Attachment : Java.Lang.Object, Java.IO.ISerializable {
        /// <summary>
        /// Shared table of JNI lookups for this class. The class path must match the Register
        /// attribute above or every getter's method lookup fails.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/support/Attachment", typeof(Attachment));

        /// <summary>
        /// Nine callback delegates, one per Java getter, each cached on first use by its handler
        /// method.
        /// </summary>
        static Delegate cb_getContentType;
        static Delegate cb_getContentUrl;
        static Delegate cb_getFileName;
        static Delegate cb_getHeight;
        static Delegate cb_getId;
        static Delegate cb_getSize;
        static Delegate cb_getThumbnails;
        static Delegate cb_getUrl;
        static Delegate cb_getWidth;

        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Lets the runtime wrap a Java Attachment that reaches managed code without a peer,
        /// including each element of the Thumbnails list.
        /// </summary>
        protected Attachment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        [Register(".ctor", "()V", "")]
        public unsafe Attachment() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
            // Skips creation when a Java object is already bound to this peer.
            if (Handle != IntPtr.Zero)
                return;

            // StartCreateInstance gets the Java object for GetType(), which may be a managed
            // subclass.
            JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // The handle is attached before the Java constructor runs, so callbacks made during
            // construction resolve to this instance.
            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// The getContentType Register attribute names this method; the runtime calls it to get the
        /// native callback when a subclass overrides ContentType.
        /// </summary>
        static Delegate GetGetContentTypeHandler() {
            if (cb_getContentType == null)
                cb_getContentType = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetContentType));
            return cb_getContentType;
        }

        /// <summary>
        /// DoNotTransfer is used because the this reference belongs to the JNI caller and must not
        /// be released here.
        /// </summary>
        static IntPtr n_GetContentType(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns a newly created Java string built from the managed value.
            return JNIEnv.NewString(attachment.ContentType);
        }

        public virtual unsafe string ContentType {
            [Register("getContentType", "()Ljava/lang/String;", "GetGetContentTypeHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getContentType.()Ljava/lang/String;", this, null);
                // TransferLocalRef lets GetString release the call's local reference after copying
                // the text.
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetContentUrlHandler() {
            if (cb_getContentUrl == null)
                cb_getContentUrl = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetContentUrl));
            return cb_getContentUrl;
        }

        static IntPtr n_GetContentUrl(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(attachment.ContentUrl);
        }

        public virtual unsafe string ContentUrl {
            [Register("getContentUrl", "()Ljava/lang/String;", "GetGetContentUrlHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getContentUrl.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetFileNameHandler() {
            if (cb_getFileName == null)
                cb_getFileName = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetFileName));
            return cb_getFileName;
        }

        static IntPtr n_GetFileName(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(attachment.FileName);
        }

        public virtual unsafe string FileName {
            [Register("getFileName", "()Ljava/lang/String;", "GetGetFileNameHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getFileName.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetHeightHandler() {
            if (cb_getHeight == null)
                cb_getHeight = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetHeight));
            return cb_getHeight;
        }

        static IntPtr n_GetHeight(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Height, Width, Size and Id are returned as new local references to the boxed Long
            // values.
            return JNIEnv.ToLocalJniHandle(attachment.Height);
        }

        /// <summary>
        /// A boxed Long, so an unknown height comes back as null instead of zero.
        /// </summary>
        public virtual unsafe Java.Lang.Long Height {
            [Register("getHeight", "()Ljava/lang/Long;", "GetGetHeightHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getHeight.()Ljava/lang/Long;", this, null);
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetIdHandler() {
            if (cb_getId == null)
                cb_getId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetId));
            return cb_getId;
        }

        static IntPtr n_GetId(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(attachment.Id);
        }

        public virtual unsafe Java.Lang.Long Id {
            [Register("getId", "()Ljava/lang/Long;", "GetGetIdHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getId.()Ljava/lang/Long;", this, null);
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetSizeHandler() {
            if (cb_getSize == null)
                cb_getSize = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetSize));
            return cb_getSize;
        }

        static IntPtr n_GetSize(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(attachment.Size);
        }

        public virtual unsafe Java.Lang.Long Size {
            [Register("getSize", "()Ljava/lang/Long;", "GetGetSizeHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getSize.()Ljava/lang/Long;", this, null);
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The getThumbnails Register attribute names this method; it creates the delegate once and
        /// then reuses it.
        /// </summary>
        static Delegate GetGetThumbnailsHandler() {
            if (cb_getThumbnails == null)
                cb_getThumbnails = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetThumbnails));
            return cb_getThumbnails;
        }

        /// <summary>
        /// Java calls this for getThumbnails on a managed subclass. The managed IList is turned
        /// into a Java list handle that Java then owns.
        /// </summary>
        static IntPtr n_GetThumbnails(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // JavaList<Attachment> converts the managed IList to a java.util.List handle.
            return JavaList<Attachment>.ToLocalJniHandle(attachment.Thumbnails);
        }

        /// <summary>
        /// Thumbnails are Attachment objects themselves, so each element exposes the same getters
        /// as its parent.
        /// </summary>
        public virtual unsafe IList<Attachment> Thumbnails {
            [Register("getThumbnails", "()Ljava/util/List;", "GetGetThumbnailsHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getThumbnails.()Ljava/util/List;", this, null);
                // FromJniHandle wraps the returned java.util.List as an IList<Attachment> and
                // takes over the local reference.
                return JavaList<Attachment>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetUrlHandler() {
            if (cb_getUrl == null)
                cb_getUrl = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetUrl));
            return cb_getUrl;
        }

        static IntPtr n_GetUrl(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(attachment.Url);
        }

        public virtual unsafe string Url {
            [Register("getUrl", "()Ljava/lang/String;", "GetGetUrlHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getUrl.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetWidthHandler() {
            if (cb_getWidth == null)
                cb_getWidth = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetWidth));
            return cb_getWidth;
        }

        static IntPtr n_GetWidth(IntPtr jnienv, IntPtr native__this) {
            var attachment = GetObject<Attachment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(attachment.Width);
        }

        /// <summary>
        /// Width is a boxed java.lang.Long like Height; callers must check for null before reading
        /// it.
        /// </summary>
        public virtual unsafe Java.Lang.Long Width {
            [Register("getWidth", "()Ljava/lang/Long;", "GetGetWidthHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getWidth.()Ljava/lang/Long;", this, null);
                // The returned Long wrapper takes over the local reference from the call.
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
