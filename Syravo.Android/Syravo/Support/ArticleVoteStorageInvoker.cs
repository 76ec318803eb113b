/*
 * Lets managed code use a Java object that implements the article-vote storage interface, and lets
 * Java reach managed implementations of it. Calls from C# look up a JNI method ID once per
 * instance against the object's runtime class, pack arguments into a stack-allocated JValue array
 * and invoke through JNIEnv. Object results are wrapped with TransferLocalRef, so the wrapper owns
 * the returned local reference. The static n_ callbacks run the other way: they turn raw handles
 * into managed objects without taking ownership and forward to the managed implementation. The
 * constructor must have run before any call, since every method ID lookup uses class_ref.
 */
using System;
using Android.Runtime;

namespace Syravo.Support
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.support']/interface[@name='ArticleVoteStorage']"
	[global::Android.Runtime.Register ("syravo/support/ArticleVoteStorage", DoNotGenerateAcw=true)]
	internal class IArticleVoteStorageInvoker : global::Java.Lang.Object, global::Syravo.Support.IArticleVoteStorage {
		/// <summary>
		/// Shared JNI type data for the Java interface; java_class_ref and the threshold type both
		/// come from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/ArticleVoteStorage", typeof (IArticleVoteStorageInvoker));

		/// <summary>
		/// Global reference to the wrapped object's own runtime class, set in the constructor and
		/// released in Dispose; the method IDs below are resolved against it.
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

		public static new global::Syravo.Support.IArticleVoteStorage GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.IArticleVoteStorage> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects a handle whose object does not implement the Java interface, so a wrong
			// handle fails here with the actual Java class name rather than at a later method
			// call.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "syravo.support.ArticleVoteStorage"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference only when one is held; zeroing it afterwards
			// keeps a second Dispose from deleting it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IArticleVoteStorageInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is promoted to a global one so it
			// outlives this call, and then the local one is freed.
			IntPtr __jnienv = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (__jnienv);
			JNIEnv.DeleteLocalRef (__jnienv);
		}

		/// <summary>
		/// Delegate for Java-to-managed calls, created on the first request and reused after that.
		/// </summary>
		static Delegate cb_getStoredArticleVote_Ljava_lang_Long_;
#pragma warning disable 0169
		static Delegate GetGetStoredArticleVote_Ljava_lang_Long_Handler ()
		{
			if (cb_getStoredArticleVote_Ljava_lang_Long_ == null)
				cb_getStoredArticleVote_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetStoredArticleVote_Ljava_lang_Long_);
			return cb_getStoredArticleVote_Ljava_lang_Long_;
		}

		static IntPtr n_GetStoredArticleVote_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Handles passed in from Java belong to the caller, so DoNotTransfer wraps them
			// without taking or releasing ownership.
			global::Syravo.Support.IArticleVoteStorage __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IArticleVoteStorage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Long p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Syravo.Support.ArticleVote __ret = __this.GetStoredArticleVote (p0);
			// The managed vote goes back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		IntPtr id_getStoredArticleVote_Ljava_lang_Long_;
		public unsafe global::Syravo.Support.ArticleVote GetStoredArticleVote (global::Java.Lang.Long p0)
		{
			// The method ID is looked up only on the first call and cached in this instance field;
			// the signature string must match the Java declaration exactly or the lookup fails.
			if (id_getStoredArticleVote_Ljava_lang_Long_ == IntPtr.Zero)
				id_getStoredArticleVote_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "getStoredArticleVote", "(Ljava/lang/Long;)Lsyravo/support/ArticleVote;");
			JValue* __args = stackalloc JValue [1];
			// A null Long is passed to Java as a zero handle, which Java receives as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// TransferLocalRef hands the returned local reference to the managed wrapper, which
			// then owns and releases it.
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.ArticleVote> (JNIEnv.CallObjectMethod  (Handle, id_getStoredArticleVote_Ljava_lang_Long_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_removeStoredArticleVote_Ljava_lang_Long_;
#pragma warning disable 0169
		static Delegate GetRemoveStoredArticleVote_Ljava_lang_Long_Handler ()
		{
			if (cb_removeStoredArticleVote_Ljava_lang_Long_ == null)
				cb_removeStoredArticleVote_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveStoredArticleVote_Ljava_lang_Long_);
			return cb_removeStoredArticleVote_Ljava_lang_Long_;
		}

		static void n_RemoveStoredArticleVote_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Syravo.Support.IArticleVoteStorage __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IArticleVoteStorage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Long p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveStoredArticleVote (p0);
		}
#pragma warning restore 0169

		IntPtr id_removeStoredArticleVote_Ljava_lang_Long_;
		public unsafe void RemoveStoredArticleVote (global::Java.Lang.Long p0)
		{
			if (id_removeStoredArticleVote_Ljava_lang_Long_ == IntPtr.Zero)
				id_removeStoredArticleVote_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "removeStoredArticleVote", "(Ljava/lang/Long;)V");
			// One slot per Java parameter; the array lives on the stack only for the duration of
			// this call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_removeStoredArticleVote_Ljava_lang_Long_, __args);
		}

		static Delegate cb_storeArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_;
#pragma warning disable 0169
		static Delegate GetStoreArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_Handler ()
		{
			if (cb_storeArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_ == null)
				cb_storeArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_StoreArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_);
			return cb_storeArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_;
		}

		static void n_StoreArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Support.IArticleVoteStorage __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.IArticleVoteStorage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Long p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Syravo.Support.ArticleVote p1 = global::Java.Lang.Object.GetObject<global::Syravo.Support.ArticleVote> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			// Both wrapped arguments are forwarded in the same order as the Java signature: the
			// Long key first, then the vote.
			__this.StoreArticleVote (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_storeArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_;
		public unsafe void StoreArticleVote (global::Java.Lang.Long p0, global::Syravo.Support.ArticleVote p1)
		{
			if (id_storeArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_ == IntPtr.Zero)
				id_storeArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_ = JNIEnv.GetMethodID (class_ref, "storeArticleVote", "(Ljava/lang/Long;Lsyravo/support/ArticleVote;)V");
			// Two slots in Java parameter order: the Long key first, then the vote, each null
			// mapped to a zero handle.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : p1.Handle);
			JNIEnv.CallVoidMethod  (Handle, id_storeArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_, __args);
		}

	}
}
