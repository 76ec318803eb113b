/*
 * Wraps the Java class syravo/support/ArticleItem so managed code can create it and read its id,
 * parent id, name and view type through JNI. Each property's getter calls the Java getter through
 * the shared _members table. A static handler builds and caches a native callback such as n_GetId,
 * which lets Java reach the managed getter when a managed subclass overrides it. The public
 * constructor creates the Java object and binds its handle to this peer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {
    /// <summary>
    /// DoNotGenerateAcw is set because the Java class already exists, so no Java wrapper class is
    /// emitted for this type.
    /// </summary>
    [Register("syravo/support/ArticleItem", DoNotGenerateAcw = true)]
    public class ArticleItem : Java.Lang.Object, IHelpItem {
	    /// <summary>
	    /// Each Register attribute names the Java field, so TypeArticle maps to TYPE_ARTICLE. The
	    /// values are compile-time constants and must be kept equal to the Java fields by hand.
	    /// </summary>
	    public static class InterfaceConsts {
		    [Register("TYPE_ARTICLE")]
		    public const int TypeArticle = 3;

		    [Register("TYPE_CATEGORY")]
		    public const int TypeCategory = 1;

		    [Register("TYPE_LOADING")]
		    public const int TypeLoading = 5;

		    [Register("TYPE_NO_RESULTS")]
		    public const int TypeNoResults = 7;

		    [Register("TYPE_PADDING")]
		    public const int TypePadding = 8;

		    [Register("TYPE_SECTION")]
		    public const int TypeSection = 2;

		    [Register("TYPE_SEE_ALL")]
		    public const int TypeSeeAll = 4;
	    }

        /// <summary>
        /// One table of JNI lookups, keyed by the Java class path, serves every getter, constructor
        /// and threshold member. The path must stay equal to the Register name on the class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/support/ArticleItem", typeof(ArticleItem));

        /// <summary>
        /// Each field is filled the first time its Get...Handler runs and reused after that.
        /// </summary>
        static Delegate cb_getId;
        static Delegate cb_getName;
        static Delegate cb_getParentId;
        static Delegate cb_getViewType;

        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// These tell the Java.Lang.Object base which Java class and managed type this binding ends
        /// at, so it can tell a call on this exact type from one on a subclass.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object; GetObject&lt;ArticleItem&gt; relies on it when a handle
        /// has no managed peer yet.
        /// </summary>
        protected ArticleItem(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        [Register(".ctor", "(Ljava/lang/Long;Ljava/lang/Long;Ljava/lang/String;)V", "")]
        public unsafe ArticleItem(Java.Lang.Long id, Java.Lang.Long sectionId, string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
            const string signature = "(Ljava/lang/Long;Ljava/lang/Long;Ljava/lang/String;)V";
            // A non-zero Handle means a Java object is already bound to this peer, so a second one
            // is not created.
            if (Handle != IntPtr.Zero)
                return;

            // The name becomes a JNI local reference, and the finally block frees it whether or
            // not construction succeeds.
            IntPtr nativeName = JNIEnv.NewString(name);
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                // A null Long is passed to Java as a null reference.
                args[0] = new JniArgumentValue(id == null ? IntPtr.Zero : id.Handle);
                args[1] = new JniArgumentValue(sectionId == null ? IntPtr.Zero : sectionId.Handle);
                args[2] = new JniArgumentValue(nativeName);
                // SetHandle binds the new object before FinishCreateInstance runs. Java code that
                // calls back into overridden members during construction then finds this managed
                // instance.
                JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            } finally {
                JNIEnv.DeleteLocalRef(nativeName);
                // Keeps the Long wrappers reachable until JNI has used their handles.
                GC.KeepAlive(id);
                GC.KeepAlive(sectionId);
            }
        }

        static Delegate GetGetIdHandler() {
            if (cb_getId == null)
                cb_getId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetId));
            return cb_getId;
        }

        /// <summary>
        /// Java calls this when it invokes getId on a managed subclass. DoNotTransfer leaves the
        /// borrowed this reference with the caller, and the result is a new local reference that
        /// Java then owns.
        /// </summary>
        static IntPtr n_GetId(IntPtr jnienv, IntPtr native__this) {
            var item = GetObject<ArticleItem>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(item.Id);
        }

        public virtual unsafe Java.Lang.Long Id {
            [Register("getId", "()Ljava/lang/Long;", "GetGetIdHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getId.()Ljava/lang/Long;", this, null);
                // TransferLocalRef hands the call's local reference to the returned wrapper, which
                // releases it.
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetNameHandler() {
            if (cb_getName == null)
                cb_getName = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetName));
            return cb_getName;
        }

        static IntPtr n_GetName(IntPtr jnienv, IntPtr native__this) {
            var item = GetObject<ArticleItem>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(item.Name);
        }

        public virtual unsafe string Name {
            [Register("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getName.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetParentIdHandler() {
            if (cb_getParentId == null)
                cb_getParentId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetParentId));
            return cb_getParentId;
        }

        static IntPtr n_GetParentId(IntPtr jnienv, IntPtr native__this) {
            var item = GetObject<ArticleItem>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(item.ParentId);
        }

        public virtual unsafe Java.Lang.Long ParentId {
            [Register("getParentId", "()Ljava/lang/Long;", "GetGetParentIdHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getParentId.()Ljava/lang/Long;", this, null);
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetViewTypeHandler() {
            if (cb_getViewType == null)
                cb_getViewType = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetViewType));
            return cb_getViewType;
        }

        /// <summary>
        /// An int crosses JNI by value, so no reference handling is needed.
        /// </summary>
        static int n_GetViewType(IntPtr jnienv, IntPtr native__this) {
            var item = GetObject<ArticleItem>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return item.ViewType;
        }

        public virtual unsafe int ViewType {
            [Register("getViewType", "()I", "GetGetViewTypeHandler")]
            get {
                return _members.InstanceMethods.InvokeVirtualInt32Method("getViewType.()I", this, null);
            }
        }
    }
}
