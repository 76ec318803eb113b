/*
 * Exposes a Java search-request object and its builder to managed code. Each managed member packs
 * its arguments into JNI values, calls the matching Java method through a per-class member table,
 * and wraps the returned reference. A caller constructs a Builder, chains ForLocale, WithQuery,
 * WithLabelNames, WithCategoryId or WithSectionId (each returns a Builder wrapper for the Java
 * return value), and ends with Build to get a SuggestedArticleSearch whose getters read the values
 * back. Every virtual member also has a static n_ callback and a lazily cached delegate, so Java
 * code calling that method on a managed subclass reaches the managed override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='SuggestedArticleSearch']"
	[global::Android.Runtime.Register ("syravo/support/SuggestedArticleSearch", DoNotGenerateAcw=true)]
	public class SuggestedArticleSearch : global::Java.Lang.Object {


		/// <summary>Wraps Java type <c>syravo.support.SuggestedArticleSearch.Builder</c></summary>
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='SuggestedArticleSearch.Builder']"
		[global::Android.Runtime.Register ("syravo/support/SuggestedArticleSearch$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			/// <summary>
			/// JNI member table that resolves and caches the Java class and method IDs used by
			/// every call in Builder; the $ in the JNI class name marks the nested Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/SuggestedArticleSearch$Builder", typeof (Builder));

			/// <summary>
			/// Cached callback delegates, one per overridable Java method; each stays null until
			/// its Get...Handler first runs and is reused after that.
			/// </summary>
			static Delegate cb_build;
			static Delegate cb_forLocale_Ljava_util_Locale_;
			static Delegate cb_withCategoryId_Ljava_lang_Long_;
			static Delegate cb_withLabelNames_arrayLjava_lang_String_;
			static Delegate cb_withQuery_Ljava_lang_String_;
			static Delegate cb_withSectionId_Ljava_lang_Long_;
			/// <summary>
			/// Raw JNI class handle for the Java Builder class, read from the shared member table
			/// rather than looked up again.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			} 
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// Reports the Java class this binding maps to; the Java.Lang.Object base uses it
			/// together with ThresholdType when deciding how to dispatch calls.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			/// <summary>
			/// Wrapping constructor for a Java Builder that already exists: it adopts
			/// javaReference, and transfer says whether this wrapper takes ownership of that
			/// reference or leaves it with the caller.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero Handle means this object is already bound to a Java instance, for
				// example when Java created it and the runtime is activating the managed peer, so
				// a second Java object must not be created.
				if (Handle != IntPtr.Zero)
					return;

				// Creation takes three steps in this order: allocate the Java object for the
				// no-argument constructor, adopt its local reference as this wrapper's handle,
				// then run the Java constructor. The handle must be set before
				// FinishCreateInstance because that call targets this.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// The runtime finds this method by the name given in Build's Register attribute; it
			/// creates the JNI-callable delegate once and returns the cached one on later calls.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry point when Java calls build() on a managed subclass: it looks up the managed
			/// wrapper for native__this without taking ownership, runs the managed Build, and
			/// returns the result to Java as a new local JNI reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Build ());
			}

			[global::Android.Runtime.Register ("build", "()Lsyravo/support/SuggestedArticleSearch;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Support.SuggestedArticleSearch Build ()
			{
				// The id joins the Java method name and its JNI signature; the member table
				// resolves the method ID from it and caches it.
				const string __id = "build.()Lsyravo/support/SuggestedArticleSearch;";
				// No arguments are passed, so null replaces the argument array; the returned local
				// reference is then owned by the wrapper, which is why TransferLocalRef is used.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate GetForLocale_Ljava_util_Locale_Handler ()
			{
				if (cb_forLocale_Ljava_util_Locale_ == null)
					cb_forLocale_Ljava_util_Locale_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ForLocale_Ljava_util_Locale_);
				return cb_forLocale_Ljava_util_Locale_;
			}

			/// <summary>
			/// Both incoming references belong to the Java caller, so they are wrapped with
			/// DoNotTransfer and not released here.
			/// </summary>
			static IntPtr n_ForLocale_Ljava_util_Locale_ (IntPtr jnienv, IntPtr native__this, IntPtr native_locale)
			{
				global::Syravo.Support.SuggestedArticleSearch.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Locale locale = global::Java.Lang.Object.GetObject<global::Java.Util.Locale> (native_locale, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ForLocale (locale));
			}

			[global::Android.Runtime.Register ("forLocale", "(Ljava/util/Locale;)Lsyravo/support/SuggestedArticleSearch$Builder;", "GetForLocale_Ljava_util_Locale_Handler")]
			public virtual unsafe global::Syravo.Support.SuggestedArticleSearch.Builder ForLocale (global::Java.Util.Locale locale)
			{
				const string __id = "forLocale.(Ljava/util/Locale;)Lsyravo/support/SuggestedArticleSearch$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null locale reaches Java as a null reference; otherwise the wrapper's
					// existing handle is passed, and the Java Locale object itself is not copied.
					__args [0] = new JniArgumentValue ((locale == null) ? IntPtr.Zero : ((global::Java.Lang.Object) locale).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The returned Builder reference is wrapped so calls can be chained; GetObject
					// takes over the local reference, so it is not leaked across repeated calls.
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the locale wrapper reachable until the Java call returns, so its
					// handle, passed only as a raw value in __args, cannot be released while Java
					// is still using it.
					GC.KeepAlive (locale);
				}
			}

			static Delegate GetWithCategoryId_Ljava_lang_Long_Handler ()
			{
				if (cb_withCategoryId_Ljava_lang_Long_ == null)
					cb_withCategoryId_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithCategoryId_Ljava_lang_Long_);
				return cb_withCategoryId_Ljava_lang_Long_;
			}

			static IntPtr n_WithCategoryId_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_categoryId)
			{
				global::Syravo.Support.SuggestedArticleSearch.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// categoryId arrives as a boxed java.lang.Long object reference, not a primitive
				// long, so a null handle gives a null wrapper here.
				global::Java.Lang.Long categoryId = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_categoryId, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithCategoryId (categoryId));
			}

			[global::Android.Runtime.Register ("withCategoryId", "(Ljava/lang/Long;)Lsyravo/support/SuggestedArticleSearch$Builder;", "GetWithCategoryId_Ljava_lang_Long_Handler")]
			public virtual unsafe global::Syravo.Support.SuggestedArticleSearch.Builder WithCategoryId (global::Java.Lang.Long categoryId)
			{
				const string __id = "withCategoryId.(Ljava/lang/Long;)Lsyravo/support/SuggestedArticleSearch$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Java.Lang.Long is sent as an object reference, so null is an allowed
					// argument and goes to Java as a null handle, not as 0.
					__args [0] = new JniArgumentValue ((categoryId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) categoryId).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (categoryId);
				}
			}

			static Delegate GetWithLabelNames_arrayLjava_lang_String_Handler ()
			{
				if (cb_withLabelNames_arrayLjava_lang_String_ == null)
					cb_withLabelNames_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithLabelNames_arrayLjava_lang_String_);
				return cb_withLabelNames_arrayLjava_lang_String_;
			}

			static IntPtr n_WithLabelNames_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_labelNames)
			{
				global::Syravo.Support.SuggestedArticleSearch.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// GetArray copies the Java String[] into a new managed string array; with
				// DoNotTransfer the Java array stays owned by the caller.
				string[] labelNames = (string[]) global::Android.Runtime.JNIEnv.GetArray (native_labelNames, JniHandleOwnership.DoNotTransfer, typeof (string));
				IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithLabelNames (labelNames));
				// After the managed override runs, elements it replaced are copied back into the
				// caller's Java array so both sides hold the same contents; a null array skips the
				// copy.
				if (labelNames != null)
					global::Android.Runtime.JNIEnv.CopyArray (labelNames, native_labelNames);
				return __ret;
			}

			[global::Android.Runtime.Register ("withLabelNames", "([Ljava/lang/String;)Lsyravo/support/SuggestedArticleSearch$Builder;", "GetWithLabelNames_arrayLjava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Support.SuggestedArticleSearch.Builder WithLabelNames (params string[] labelNames)
			{
				const string __id = "withLabelNames.([Ljava/lang/String;)Lsyravo/support/SuggestedArticleSearch$Builder;";
				// NewArray builds a Java String[] with one element per managed string, e.g.
				// WithLabelNames("a", "b") yields a two-element Java array; params lets callers
				// list the names inline.
				IntPtr native_labelNames = global::Android.Runtime.JNIEnv.NewArray (labelNames);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_labelNames);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Copies any elements the Java method changed back into the managed array,
					// then frees the temporary array's local reference; both steps are skipped
					// when labelNames is null.
					if (labelNames != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_labelNames, labelNames);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_labelNames);
					}
					GC.KeepAlive (labelNames);
				}
			}

			static Delegate GetWithQuery_Ljava_lang_String_Handler ()
			{
				if (cb_withQuery_Ljava_lang_String_ == null)
					cb_withQuery_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithQuery_Ljava_lang_String_);
				return cb_withQuery_Ljava_lang_String_;
			}

			static IntPtr n_WithQuery_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_query)
			{
				global::Syravo.Support.SuggestedArticleSearch.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// GetString copies the Java string into a managed string; with DoNotTransfer the
				// Java caller keeps its reference.
				string query = global::Android.Runtime.JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithQuery (query));
			}

			[global::Android.Runtime.Register ("withQuery", "(Ljava/lang/String;)Lsyravo/support/SuggestedArticleSearch$Builder;", "GetWithQuery_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Support.SuggestedArticleSearch.Builder WithQuery (string query)
			{
				const string __id = "withQuery.(Ljava/lang/String;)Lsyravo/support/SuggestedArticleSearch$Builder;";
				// NewString makes a Java copy of query held by a local reference, which is deleted
				// in the finally block whether the call returns or throws, so repeated calls do
				// not fill the local-reference table.
				IntPtr native_query = global::Android.Runtime.JNIEnv.NewString (query);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_query);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_query);
				}
			}

			static Delegate GetWithSectionId_Ljava_lang_Long_Handler ()
			{
				if (cb_withSectionId_Ljava_lang_Long_ == null)
					cb_withSectionId_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSectionId_Ljava_lang_Long_);
				return cb_withSectionId_Ljava_lang_Long_;
			}

			static IntPtr n_WithSectionId_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sectionId)
			{
				global::Syravo.Support.SuggestedArticleSearch.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Long sectionId = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_sectionId, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithSectionId (sectionId));
			}

			[global::Android.Runtime.Register ("withSectionId", "(Ljava/lang/Long;)Lsyravo/support/SuggestedArticleSearch$Builder;", "GetWithSectionId_Ljava_lang_Long_Handler")]
			public virtual unsafe global::Syravo.Support.SuggestedArticleSearch.Builder WithSectionId (global::Java.Lang.Long sectionId)
			{
				const string __id = "withSectionId.(Ljava/lang/Long;)Lsyravo/support/SuggestedArticleSearch$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Same boxed-Long handling as WithCategoryId: a null sectionId is sent as a
					// null handle, not as 0.
					__args [0] = new JniArgumentValue ((sectionId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sectionId).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (sectionId);
				}
			}

		}
		/// <summary>
		/// Separate member table for the outer Java class; Builder keeps its own, so each class
		/// resolves method IDs against its own Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/SuggestedArticleSearch", typeof (SuggestedArticleSearch));

		/// <summary>
		/// Cached callback delegates for the five getters, each filled on first use by its matching
		/// Get...Handler.
		/// </summary>
		static Delegate cb_getCategoryId;
		static Delegate cb_getLabelNames;
		static Delegate cb_getLocale;
		static Delegate cb_getQuery;
		static Delegate cb_getSectionId;
		/// <summary>
		/// new hides the class_ref inherited from the base type and returns this class's own JNI
		/// handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// No public constructor exists; a SuggestedArticleSearch is obtained by wrapping a Java
		/// reference, such as the one Build returns.
		/// </summary>
		protected SuggestedArticleSearch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate GetGetCategoryIdHandler ()
		{
			if (cb_getCategoryId == null)
				cb_getCategoryId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCategoryId);
			return cb_getCategoryId;
		}

		static IntPtr n_GetCategoryId (IntPtr jnienv, IntPtr native__this)
		{
			// Java-side call into a managed override of CategoryId: the result is converted to a
			// new local reference for the Java caller.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CategoryId);
		}

		public virtual unsafe global::Java.Lang.Long CategoryId {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SuggestedArticleSearch']/method[@name='getCategoryId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCategoryId", "()Ljava/lang/Long;", "GetGetCategoryIdHandler")]
			get {
				const string __id = "getCategoryId.()Ljava/lang/Long;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The value comes back as a Java Long wrapper, so a null Java reference yields
				// null rather than 0.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetLabelNamesHandler ()
		{
			if (cb_getLabelNames == null)
				cb_getLabelNames = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLabelNames);
			return cb_getLabelNames;
		}

		static IntPtr n_GetLabelNames (IntPtr jnienv, IntPtr native__this)
		{
			// Unlike the object-valued getters, the managed string is turned into a new Java
			// string with NewString, and that local reference goes to the Java caller.
			return global::Android.Runtime.JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).LabelNames);
		}

		public virtual unsafe string LabelNames {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SuggestedArticleSearch']/method[@name='getLabelNames' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getLabelNames", "()Ljava/lang/String;", "GetGetLabelNamesHandler")]
			get {
				const string __id = "getLabelNames.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Read as a single Java String and copied into a managed string; TransferLocalRef
				// lets GetString release the returned local reference.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetLocaleHandler ()
		{
			if (cb_getLocale == null)
				cb_getLocale = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocale);
			return cb_getLocale;
		}

		static IntPtr n_GetLocale (IntPtr jnienv, IntPtr native__this)
		{
			// Same pattern as n_GetCategoryId, returning the managed override's Locale as a local
			// reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Locale);
		}

		public virtual unsafe global::Java.Util.Locale Locale {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SuggestedArticleSearch']/method[@name='getLocale' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getLocale", "()Ljava/util/Locale;", "GetGetLocaleHandler")]
			get {
				const string __id = "getLocale.()Ljava/util/Locale;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Locale> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetQueryHandler ()
		{
			if (cb_getQuery == null)
				cb_getQuery = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetQuery);
			return cb_getQuery;
		}

		static IntPtr n_GetQuery (IntPtr jnienv, IntPtr native__this)
		{
			// Same string conversion as n_GetLabelNames: the managed Query result becomes a new
			// Java string for the caller.
			return global::Android.Runtime.JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Query);
		}

		public virtual unsafe string Query {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SuggestedArticleSearch']/method[@name='getQuery' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getQuery", "()Ljava/lang/String;", "GetGetQueryHandler")]
			get {
				const string __id = "getQuery.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString copies the Java string and releases its local reference; a null Java
				// string gives null.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetSectionIdHandler ()
		{
			if (cb_getSectionId == null)
				cb_getSectionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSectionId);
			return cb_getSectionId;
		}

		static IntPtr n_GetSectionId (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Syravo.Support.SuggestedArticleSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SectionId);
		}

		public virtual unsafe global::Java.Lang.Long SectionId {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SuggestedArticleSearch']/method[@name='getSectionId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSectionId", "()Ljava/lang/Long;", "GetGetSectionIdHandler")]
			get {
				const string __id = "getSectionId.()Ljava/lang/Long;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Same boxed-Long result as CategoryId: null stays null rather than becoming 0.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
