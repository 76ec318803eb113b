/*
 * Wraps a Java object of class syravo/support/Section so managed code can read its values, and
 * lets Java reach managed overrides of those reads. Each read-only property forwards to the
 * matching Java getter through the shared static _members table, then turns the JNI result (int,
 * boolean, string, Long or Date reference) into a managed value. For each getter, a static
 * delegate field, a lazy handler method and an n_ callback form the reverse path from Java into
 * managed code. The Register attribute on each getter names its handler. The handler's delegate
 * wraps the callback, which finds the managed instance and reads the property, so an override in a
 * managed subclass answers Java callers too.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	/// <summary>
	/// DoNotGenerateAcw=true tells the Android build not to emit a Java wrapper class for this
	/// type, because it binds the existing Java class syravo/support/Section named here.
	/// </summary>
	[global::Android.Runtime.Register ("syravo/support/Section", DoNotGenerateAcw=true)]
	public class Section : global::Java.Lang.Object, global::Java.IO.ISerializable {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='Section']"
		internal static new IntPtr class_ref {
			get {
				// Reads the JNI class handle cached by _members, so it works only after the static
				// _members field below has been initialized.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Every invoke helper in this class resolves method IDs through this table, which is
		/// scoped to syravo/support/Section.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's own Java class and managed type;
		/// the runtime compares them with the instance's real type to choose between virtual and
		/// non-virtual dispatch when a managed subclass is involved.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer states whether
		/// this peer takes ownership of the passed reference or leaves it to the caller.
		/// </summary>
		protected Section (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support']/class[@name='Section']/constructor[@name='Section' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Section () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when the peer was attached before this body ran, for
			// example when the Java side created the object; making a second Java instance would
			// then orphan one of them.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for GetType() rather than Section, so a managed subclass
			// gets an instance of its own Java type.
			global::Java.Interop.JniObjectReference result = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle must be set before the Java constructor runs, so callbacks made during
			// construction find this managed peer; TransferLocalRef hands the local reference to
			// the peer to manage.
			SetHandle (result.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor ()V on the object that was just allocated,
			// completing the two-step creation.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Stays null until the runtime first asks for the getArticlesCount handler; after that the
		/// same delegate is reused.
		/// </summary>
		static Delegate cb_getArticlesCount;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on ArticlesCount; the runtime calls it
		/// when binding the native getArticlesCount of a Java subclass to managed code.
		/// </summary>
		static Delegate GetGetArticlesCountHandler ()
		{
			if (cb_getArticlesCount == null)
				cb_getArticlesCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetArticlesCount);
			return cb_getArticlesCount;
		}

		/// <summary>
		/// Java calls this with its own local reference to the object, so DoNotTransfer leaves that
		/// reference to the JNI frame; the result is whatever ArticlesCount returns, including a
		/// managed override.
		/// </summary>
		static int n_GetArticlesCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ArticlesCount;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getArticlesCount' and count(parameter)=0]"
		public unsafe virtual int ArticlesCount {
			// Links the Java name getArticlesCount and JNI signature ()I (no arguments, returns
			// int) to the handler that serves Java-side calls.
			[global::Android.Runtime.Register ("getArticlesCount", "()I", "GetGetArticlesCountHandler")]
			get {
				// The id is the Java name, a dot, then the JNI signature; _members uses it as the
				// key for the cached method ID.
				const string __id = "getArticlesCount.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		static Delegate cb_getCategoryId;
#pragma warning disable 0169
		static Delegate GetGetCategoryIdHandler ()
		{
			if (cb_getCategoryId == null)
				cb_getCategoryId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCategoryId);
			return cb_getCategoryId;
		}

		static IntPtr n_GetCategoryId (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference for the Java Long; a null CategoryId becomes a null
			// Java reference.
			return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CategoryId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getCategoryId' and count(parameter)=0]"
		public unsafe virtual global::Java.Lang.Long CategoryId {
			[global::Android.Runtime.Register ("getCategoryId", "()Ljava/lang/Long;", "GetGetCategoryIdHandler")]
			get {
				const string __id = "getCategoryId.()Ljava/lang/Long;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// getCategoryId returns a boxed java.lang.Long, so the value can be null;
				// TransferLocalRef makes the wrapper responsible for the local reference it
				// received.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getCreatedAt;
#pragma warning disable 0169
		static Delegate GetGetCreatedAtHandler ()
		{
			if (cb_getCreatedAt == null)
				cb_getCreatedAt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCreatedAt);
			return cb_getCreatedAt;
		}

		static IntPtr n_GetCreatedAt (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Date goes back to Java as a Java object reference, with no conversion to a
			// managed date type.
			return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CreatedAt);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getCreatedAt' and count(parameter)=0]"
		public unsafe virtual global::Java.Util.Date CreatedAt {
			[global::Android.Runtime.Register ("getCreatedAt", "()Ljava/util/Date;", "GetGetCreatedAtHandler")]
			get {
				const string __id = "getCreatedAt.()Ljava/util/Date;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// CreatedAt stays a Java.Util.Date; callers convert it themselves if they need a
				// managed date.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getDescription;
#pragma warning disable 0169
		static Delegate GetGetDescriptionHandler ()
		{
			if (cb_getDescription == null)
				cb_getDescription = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDescription);
			return cb_getDescription;
		}

		static IntPtr n_GetDescription (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a new Java string from the managed value, so an override's managed string
			// reaches Java as a local reference.
			return Android.Runtime.JNIEnv.NewString (__this.Description);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getDescription' and count(parameter)=0]"
		public unsafe virtual string Description {
			[global::Android.Runtime.Register ("getDescription", "()Ljava/lang/String;", "GetGetDescriptionHandler")]
			get {
				const string __id = "getDescription.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a managed string and, under
				// TransferLocalRef, releases the local reference afterwards.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getHtmlUrl;
#pragma warning disable 0169
		static Delegate GetGetHtmlUrlHandler ()
		{
			if (cb_getHtmlUrl == null)
				cb_getHtmlUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetHtmlUrl);
			return cb_getHtmlUrl;
		}

		static IntPtr n_GetHtmlUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same string path as Description: the managed value becomes a fresh Java string
			// returned to the caller.
			return Android.Runtime.JNIEnv.NewString (__this.HtmlUrl);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getHtmlUrl' and count(parameter)=0]"
		public unsafe virtual string HtmlUrl {
			[global::Android.Runtime.Register ("getHtmlUrl", "()Ljava/lang/String;", "GetGetHtmlUrlHandler")]
			get {
				const string __id = "getHtmlUrl.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Each read of HtmlUrl is a new JNI call and a new string copy; nothing is cached
				// on the managed side.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getId;
#pragma warning disable 0169
		static Delegate GetGetIdHandler ()
		{
			if (cb_getId == null)
				cb_getId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetId);
			return cb_getId;
		}

		static IntPtr n_GetId (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Like CategoryId, Id is a reference to a Long, so the Java side can receive null.
			return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Id);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getId' and count(parameter)=0]"
		public unsafe virtual global::Java.Lang.Long Id {
			[global::Android.Runtime.Register ("getId", "()Ljava/lang/Long;", "GetGetIdHandler")]
			get {
				const string __id = "getId.()Ljava/lang/Long;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Id is wrapped as Java.Lang.Long, not a managed long; callers must check for null
				// before unboxing it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_isOutdated;
#pragma warning disable 0169
		static Delegate GetIsOutdatedHandler ()
		{
			if (cb_isOutdated == null)
				cb_isOutdated = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsOutdated);
			return cb_isOutdated;
		}

		/// <summary>
		/// JNI boolean results map to the managed bool; signature Z in the Register attribute below
		/// marks this return type.
		/// </summary>
		static bool n_IsOutdated (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsOutdated;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='isOutdated' and count(parameter)=0]"
		public unsafe virtual bool IsOutdated {
			[global::Android.Runtime.Register ("isOutdated", "()Z", "GetIsOutdatedHandler")]
			get {
				const string __id = "isOutdated.()Z";
				// The Java name is isOutdated, not getOutdated, so the __id key and the Register
				// entry have to match that name exactly.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_getLocale;
#pragma warning disable 0169
		static Delegate GetGetLocaleHandler ()
		{
			if (cb_getLocale == null)
				cb_getLocale = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocale);
			return cb_getLocale;
		}

		static IntPtr n_GetLocale (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Locale is returned to Java as a new string built from the managed value.
			return Android.Runtime.JNIEnv.NewString (__this.Locale);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getLocale' and count(parameter)=0]"
		public unsafe virtual string Locale {
			[global::Android.Runtime.Register ("getLocale", "()Ljava/lang/String;", "GetGetLocaleHandler")]
			get {
				const string __id = "getLocale.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The string is whatever Java's getLocale produced; this property does not parse
				// or check it.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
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
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Name travels to Java through NewString, like the other string getters.
			return Android.Runtime.JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getName' and count(parameter)=0]"
		public unsafe virtual string Name {
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				const string __id = "getName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A null Java string result becomes a null managed string here.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getPosition;
#pragma warning disable 0169
		static Delegate GetGetPositionHandler ()
		{
			if (cb_getPosition == null)
				cb_getPosition = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPosition);
			return cb_getPosition;
		}

		static int n_GetPosition (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Position, like ArticlesCount, is a primitive int, so it needs no reference handling
			// in either direction.
			return __this.Position;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getPosition' and count(parameter)=0]"
		public unsafe virtual int Position {
			[global::Android.Runtime.Register ("getPosition", "()I", "GetGetPositionHandler")]
			get {
				const string __id = "getPosition.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		static Delegate cb_getSorting;
#pragma warning disable 0169
		static Delegate GetGetSortingHandler ()
		{
			if (cb_getSorting == null)
				cb_getSorting = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSorting);
			return cb_getSorting;
		}

		static IntPtr n_GetSorting (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Sorting is sent back to Java as a new Java string.
			return Android.Runtime.JNIEnv.NewString (__this.Sorting);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getSorting' and count(parameter)=0]"
		public unsafe virtual string Sorting {
			[global::Android.Runtime.Register ("getSorting", "()Ljava/lang/String;", "GetGetSortingHandler")]
			get {
				const string __id = "getSorting.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Sorting is read as a plain string, and this property does not check its value
				// against any fixed set.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getSourceLocale;
#pragma warning disable 0169
		static Delegate GetGetSourceLocaleHandler ()
		{
			if (cb_getSourceLocale == null)
				cb_getSourceLocale = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSourceLocale);
			return cb_getSourceLocale;
		}

		static IntPtr n_GetSourceLocale (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// SourceLocale follows the same string callback path as Locale.
			return Android.Runtime.JNIEnv.NewString (__this.SourceLocale);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getSourceLocale' and count(parameter)=0]"
		public unsafe virtual string SourceLocale {
			[global::Android.Runtime.Register ("getSourceLocale", "()Ljava/lang/String;", "GetGetSourceLocaleHandler")]
			get {
				const string __id = "getSourceLocale.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Kept separate from Locale, so each comes from its own Java getter call.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getUpdatedAt;
#pragma warning disable 0169
		static Delegate GetGetUpdatedAtHandler ()
		{
			if (cb_getUpdatedAt == null)
				cb_getUpdatedAt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUpdatedAt);
			return cb_getUpdatedAt;
		}

		static IntPtr n_GetUpdatedAt (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// UpdatedAt is sent to Java as a Date reference, the same way as CreatedAt.
			return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.UpdatedAt);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getUpdatedAt' and count(parameter)=0]"
		public unsafe virtual global::Java.Util.Date UpdatedAt {
			[global::Android.Runtime.Register ("getUpdatedAt", "()Ljava/util/Date;", "GetGetUpdatedAtHandler")]
			get {
				const string __id = "getUpdatedAt.()Ljava/util/Date;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The Date wrapper is built from the local reference that comes back, and that
				// reference is then owned by the wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getUrl;
#pragma warning disable 0169
		static Delegate GetGetUrlHandler ()
		{
			if (cb_getUrl == null)
				cb_getUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUrl);
			return cb_getUrl;
		}

		static IntPtr n_GetUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Section __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Section> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Url is turned into a new Java string for the Java caller.
			return Android.Runtime.JNIEnv.NewString (__this.Url);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Section']/method[@name='getUrl' and count(parameter)=0]"
		public unsafe virtual string Url {
			[global::Android.Runtime.Register ("getUrl", "()Ljava/lang/String;", "GetGetUrlHandler")]
			get {
				const string __id = "getUrl.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Url and HtmlUrl come from separate Java getters with separate __id keys.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Initialized once per type; the JNI class name and typeof(Section) here must agree with
		/// the Register attribute on the class, or lookups for class_ref and every getter fail.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/support/Section", typeof (Section));
	}
}
