/*
 * Wraps the Java class syravo/support/ArticleVote as a read-only managed view of a vote record:
 * ids, item type, URL, timestamps and value. The object is built with the Java no-argument
 * constructor. Each getter fetches its field by calling the matching Java getter through the
 * shared _members table. For every getter, a lazily cached native callback lets Java reach a
 * managed override. Dates stay Java.Util.Date and numbers stay boxed Java Long or Integer, so a
 * missing value can come back as null rather than a default.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {
    /// <summary>
    /// The Java class already exists, so no Java wrapper class is emitted; the Register path must
    /// match the string given to _members.
    /// </summary>
    [Register("syravo/support/ArticleVote", DoNotGenerateAcw = true)]
    public class ArticleVote : Java.Lang.Object {
        /// <summary>
        /// All JNI method lookups for this class go through this table, including the threshold
        /// members and class_ref below.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/support/ArticleVote", typeof(ArticleVote));

        /// <summary>
        /// One cached callback delegate per Java getter. Each stays null until the runtime first
        /// asks its handler, which happens only when a managed subclass overrides that property.
        /// </summary>
        static Delegate cb_getCreatedAt;
        static Delegate cb_getId;
        static Delegate cb_getItemId;
        static Delegate cb_getItemType;
        static Delegate cb_getUpdatedAt;
        static Delegate cb_getUrl;
        static Delegate cb_getUserId;
        static Delegate cb_getValue;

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
        /// Used by the runtime when a Java ArticleVote reaches managed code without a peer, as in
        /// the GetObject calls below.
        /// </summary>
        protected ArticleVote(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        [Register(".ctor", "()V", "")]
        public unsafe ArticleVote() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
            // Skips creation when a Java object is already bound, so this peer never ends up with
            // two Java instances.
            if (Handle != IntPtr.Zero)
                return;

            // The "()V" signature must be identical in Start, Finish and the Register attribute,
            // or the constructor lookup fails at run time. SetHandle takes ownership of the local
            // reference before Finish runs the Java constructor.
            JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// The getCreatedAt Register attribute names this method. After the first call it returns
        /// the same delegate, so repeated registrations share one callback.
        /// </summary>
        static Delegate GetGetCreatedAtHandler() {
            if (cb_getCreatedAt == null)
                cb_getCreatedAt = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCreatedAt));
            return cb_getCreatedAt;
        }

        /// <summary>
        /// DoNotTransfer leaves the borrowed this reference with the JNI caller. ToLocalJniHandle
        /// returns a fresh local reference to the Date for Java to own.
        /// </summary>
        static IntPtr n_GetCreatedAt(IntPtr jnienv, IntPtr native__this) {
            var vote = GetObject<ArticleVote>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(vote.CreatedAt);
        }

        public virtual unsafe Java.Util.Date CreatedAt {
            [Register("getCreatedAt", "()Ljava/util/Date;", "GetGetCreatedAtHandler")]
            get {
                // The key combines method name and signature, so a change in the Java return type
                // needs both parts updated.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getCreatedAt.()Ljava/util/Date;", this, null);
                // The wrapper takes over the local reference; the value is a Java.Util.Date and
                // must be converted if a DateTime is needed.
                return GetObject<Java.Util.Date>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetIdHandler() {
            if (cb_getId == null)
                cb_getId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetId));
            return cb_getId;
        }

        static IntPtr n_GetId(IntPtr jnienv, IntPtr native__this) {
            var vote = GetObject<ArticleVote>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(vote.Id);
        }

        public virtual unsafe Java.Lang.Long Id {
            [Register("getId", "()Ljava/lang/Long;", "GetGetIdHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getId.()Ljava/lang/Long;", this, null);
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetItemIdHandler() {
            if (cb_getItemId == null)
                cb_getItemId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetItemId));
            return cb_getItemId;
        }

        static IntPtr n_GetItemId(IntPtr jnienv, IntPtr native__this) {
            var vote = GetObject<ArticleVote>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(vote.ItemId);
        }

        /// <summary>
        /// Like Id and UserId, this is a boxed java.lang.Long, so callers must check for null
        /// before unboxing.
        /// </summary>
        public virtual unsafe Java.Lang.Long ItemId {
            [Register("getItemId", "()Ljava/lang/Long;", "GetGetItemIdHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getItemId.()Ljava/lang/Long;", this, null);
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetItemTypeHandler() {
            if (cb_getItemType == null)
                cb_getItemType = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetItemType));
            return cb_getItemType;
        }

        /// <summary>
        /// Strings go back to Java as new Java strings made from the managed value, not as wrapped
        /// references.
        /// </summary>
        static IntPtr n_GetItemType(IntPtr jnienv, IntPtr native__this) {
            var vote = GetObject<ArticleVote>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(vote.ItemType);
        }

        public virtual unsafe string ItemType {
            [Register("getItemType", "()Ljava/lang/String;", "GetGetItemTypeHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getItemType.()Ljava/lang/String;", this, null);
                // GetString copies the Java text into a managed string and releases the local
                // reference from the call.
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetUpdatedAtHandler() {
            if (cb_getUpdatedAt == null)
                cb_getUpdatedAt = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetUpdatedAt));
            return cb_getUpdatedAt;
        }

        static IntPtr n_GetUpdatedAt(IntPtr jnienv, IntPtr native__this) {
            var vote = GetObject<ArticleVote>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(vote.UpdatedAt);
        }

        public virtual unsafe Java.Util.Date UpdatedAt {
            [Register("getUpdatedAt", "()Ljava/util/Date;", "GetGetUpdatedAtHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getUpdatedAt.()Ljava/util/Date;", this, null);
                return GetObject<Java.Util.Date>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetUrlHandler() {
            if (cb_getUrl == null)
                cb_getUrl = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetUrl));
            return cb_getUrl;
        }

        static IntPtr n_GetUrl(IntPtr jnienv, IntPtr native__this) {
            var vote = GetObject<ArticleVote>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(vote.Url);
        }

        public virtual unsafe string Url {
            [Register("getUrl", "()Ljava/lang/String;", "GetGetUrlHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getUrl.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetUserIdHandler() {
            if (cb_getUserId == null)
                cb_getUserId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetUserId));
            return cb_getUserId;
        }

        static IntPtr n_GetUserId(IntPtr jnienv, IntPtr native__this) {
            var vote = GetObject<ArticleVote>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(vote.UserId);
        }

        public virtual unsafe Java.Lang.Long UserId {
            [Register("getUserId", "()Ljava/lang/Long;", "GetGetUserIdHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getUserId.()Ljava/lang/Long;", this, null);
                return GetObject<Java.Lang.Long>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetValueHandler() {
            if (cb_getValue == null)
                cb_getValue = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetValue));
            return cb_getValue;
        }

        static IntPtr n_GetValue(IntPtr jnienv, IntPtr native__this) {
            var vote = GetObject<ArticleVote>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The boxed Integer is handed back as a new local reference.
            return JNIEnv.ToLocalJniHandle(vote.Value);
        }

        /// <summary>
        /// The type is java.lang.Integer rather than int, so "no value" can be told apart from
        /// zero.
        /// </summary>
        public virtual unsafe Java.Lang.Integer Value {
            [Register("getValue", "()Ljava/lang/Integer;", "GetGetValueHandler")]
            get {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getValue.()Ljava/lang/Integer;", this, null);
                // The result is wrapped as Java.Lang.Integer; read its IntValue to get the number.
                return GetObject<Java.Lang.Integer>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
