/*
 * Exposes a Java settings object to managed code as read-only properties. Each getter calls the
 * matching Java method through JNI and converts the result to a managed value. Every call resolves
 * through the one static _members table, which is built from the Java class name and this managed
 * type and also supplies the class handle and threshold values that the runtime reads. Each
 * property is paired with a lazily cached delegate and a static n_ callback, so that when a
 * managed subclass overrides a getter, Java can call into that override and get its value back as
 * a JNI value. Instances come only from existing Java references, through the protected
 * constructor.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']"
	[global::Android.Runtime.Register ("syravo/support/SupportSdkSettings", DoNotGenerateAcw=true)]
	public class SupportSdkSettings : global::Java.Lang.Object {

		/// <summary>
		/// JNI class handle for syravo/support/SupportSdkSettings, read from the shared _members
		/// table. The new modifier hides the base class member of the same name, so lookups here
		/// name this Java class rather than the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's member table so that base-class plumbing resolves method IDs
		/// against syravo/support/SupportSdkSettings instead of java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// wrapper binds. When an instance's runtime type differs from ThresholdType, it is a
		/// managed subclass, and the Invoke calls then reach the Java implementation non-virtually,
		/// so an override that calls base does not loop back into itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is SupportSdkSettings itself, as passed to the XAPeerMembers constructor
		/// at the end of the class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over the JNI
		/// reference or leaves it with the caller. It is the only constructor, so managed code
		/// cannot create a new Java instance of this class.
		/// </summary>
		protected SupportSdkSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback for getAuthenticationType; it stays null until
		/// GetGetAuthenticationTypeHandler first runs.
		/// </summary>
		static Delegate cb_getAuthenticationType;
		/// <summary>
		/// Named in the Register attribute on AuthenticationType. The runtime asks for it when it
		/// registers a managed subclass that overrides the property; the delegate is built on the
		/// first request and reused afterwards.
		/// </summary>
		static Delegate GetGetAuthenticationTypeHandler ()
		{
			if (cb_getAuthenticationType == null)
				cb_getAuthenticationType = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAuthenticationType));
			return cb_getAuthenticationType;
		}

		/// <summary>
		/// Runs when Java invokes getAuthenticationType on an object backed by a managed subclass.
		/// It finds the managed peer for native__this with DoNotTransfer, because the JNI caller
		/// still owns that reference, then reads the property and returns a new local reference for
		/// Java to receive.
		/// </summary>
		static IntPtr n_GetAuthenticationType (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AuthenticationType);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='getAuthenticationType' and count(parameter)=0]"
		[Register ("getAuthenticationType", "()Lsyravo/core/AuthenticationType;", "GetGetAuthenticationTypeHandler")]
		public virtual unsafe global::Syravo.Core.AuthenticationType AuthenticationType {
			get {
				// __id pairs the Java method name with its JNI signature; the method lookup only
				// succeeds when both match the Java class exactly.
				const string __id = "getAuthenticationType.()Lsyravo/core/AuthenticationType;";
				// The Java result arrives as a local reference. TransferLocalRef hands that
				// reference to the returned wrapper to release, and a Java null comes back as
				// null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.AuthenticationType> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback for getContactSyravoTags, created by the handler below on first use.
		/// </summary>
		static Delegate cb_getContactSyravoTags;
		static Delegate GetGetContactSyravoTagsHandler ()
		{
			if (cb_getContactSyravoTags == null)
				cb_getContactSyravoTags = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetContactSyravoTags));
			return cb_getContactSyravoTags;
		}

		static IntPtr n_GetContactSyravoTags (IntPtr jnienv, IntPtr native__this)
		{
			// JavaList<string>.ToLocalJniHandle turns whatever IList<string> the override returns
			// into a Java list handle, because the JNI signature promises a java.util.List here.
			return JavaList<string>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ContactSyravoTags);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='getContactSyravoTags' and count(parameter)=0]"
		[Register ("getContactSyravoTags", "()Ljava/util/List;", "GetGetContactSyravoTagsHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<string> ContactSyravoTags {
			get {
				const string __id = "getContactSyravoTags.()Ljava/util/List;";
				// FromJniHandle presents the returned java.util.List as IList<string> and takes
				// ownership of the local reference; its elements are read as strings.
				return JavaList<string>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_hasHelpCenterSettings;
		static Delegate GetHasHelpCenterSettingsHandler ()
		{
			if (cb_hasHelpCenterSettings == null)
				cb_hasHelpCenterSettings = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_HasHelpCenterSettings));
			return cb_hasHelpCenterSettings;
		}

		/// <summary>
		/// Boolean results cross JNI as plain values (signature Z), so unlike the object getters
		/// there is no reference to create or release here.
		/// </summary>
		static bool n_HasHelpCenterSettings (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).HasHelpCenterSettings;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='hasHelpCenterSettings' and count(parameter)=0]"
		[Register ("hasHelpCenterSettings", "()Z", "GetHasHelpCenterSettingsHandler")]
		public virtual unsafe bool HasHelpCenterSettings {
			get {
				const string __id = "hasHelpCenterSettings.()Z";
				// InvokeVirtualBooleanMethod returns the jboolean directly as a bool, and null is
				// passed because the Java method takes no arguments.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_getHelpCenterLocale;
		static Delegate GetGetHelpCenterLocaleHandler ()
		{
			if (cb_getHelpCenterLocale == null)
				cb_getHelpCenterLocale = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetHelpCenterLocale));
			return cb_getHelpCenterLocale;
		}

		static IntPtr n_GetHelpCenterLocale (IntPtr jnienv, IntPtr native__this)
		{
			// JNIEnv.NewString makes a new Java string local reference from the managed value for
			// Java to receive; a null managed string yields a null reference.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).HelpCenterLocale);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='getHelpCenterLocale' and count(parameter)=0]"
		[Register ("getHelpCenterLocale", "()Ljava/lang/String;", "GetGetHelpCenterLocaleHandler")]
		public virtual unsafe string HelpCenterLocale {
			get {
				const string __id = "getHelpCenterLocale.()Ljava/lang/String;";
				// JNIEnv.GetString copies the Java string into a managed string and, because of
				// TransferLocalRef, deletes the local reference afterwards; a Java null becomes a
				// null string.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_isAttachmentsEnabled;
		static Delegate GetIsAttachmentsEnabledHandler ()
		{
			if (cb_isAttachmentsEnabled == null)
				cb_isAttachmentsEnabled = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsAttachmentsEnabled));
			return cb_isAttachmentsEnabled;
		}

		static bool n_IsAttachmentsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsAttachmentsEnabled;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='isAttachmentsEnabled' and count(parameter)=0]"
		[Register ("isAttachmentsEnabled", "()Z", "GetIsAttachmentsEnabledHandler")]
		public virtual unsafe bool IsAttachmentsEnabled {
			get {
				const string __id = "isAttachmentsEnabled.()Z";
				// The value is fetched from Java on every access and nothing is kept on the
				// managed side, so repeated reads reflect whatever the Java object reports at that
				// moment.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isConversationsEnabled;
		static Delegate GetIsConversationsEnabledHandler ()
		{
			if (cb_isConversationsEnabled == null)
				cb_isConversationsEnabled = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsConversationsEnabled));
			return cb_isConversationsEnabled;
		}

		static bool n_IsConversationsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsConversationsEnabled;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='isConversationsEnabled' and count(parameter)=0]"
		[Register ("isConversationsEnabled", "()Z", "GetIsConversationsEnabledHandler")]
		public virtual unsafe bool IsConversationsEnabled {
			get {
				const string __id = "isConversationsEnabled.()Z";
				// When this instance is exactly SupportSdkSettings, the call dispatches virtually,
				// so a Java subclass's own isConversationsEnabled is the one that answers.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isHelpCenterArticleVotingEnabled;
		static Delegate GetIsHelpCenterArticleVotingEnabledHandler ()
		{
			if (cb_isHelpCenterArticleVotingEnabled == null)
				cb_isHelpCenterArticleVotingEnabled = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsHelpCenterArticleVotingEnabled));
			return cb_isHelpCenterArticleVotingEnabled;
		}

		static bool n_IsHelpCenterArticleVotingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsHelpCenterArticleVotingEnabled;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='isHelpCenterArticleVotingEnabled' and count(parameter)=0]"
		[Register ("isHelpCenterArticleVotingEnabled", "()Z", "GetIsHelpCenterArticleVotingEnabledHandler")]
		public virtual unsafe bool IsHelpCenterArticleVotingEnabled {
			get {
				const string __id = "isHelpCenterArticleVotingEnabled.()Z";
				// Same pattern as the other boolean getters: a JNI call with no arguments whose
				// jboolean result is returned unchanged.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isHelpCenterEnabled;
		static Delegate GetIsHelpCenterEnabledHandler ()
		{
			if (cb_isHelpCenterEnabled == null)
				cb_isHelpCenterEnabled = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsHelpCenterEnabled));
			return cb_isHelpCenterEnabled;
		}

		static bool n_IsHelpCenterEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsHelpCenterEnabled;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='isHelpCenterEnabled' and count(parameter)=0]"
		[Register ("isHelpCenterEnabled", "()Z", "GetIsHelpCenterEnabledHandler")]
		public virtual unsafe bool IsHelpCenterEnabled {
			get {
				const string __id = "isHelpCenterEnabled.()Z";
				// A managed subclass that overrides this property is reached from Java through
				// n_IsHelpCenterEnabled, which the handler above registers.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isNeverAskForEmailEnabled;
		static Delegate GetIsNeverAskForEmailEnabledHandler ()
		{
			if (cb_isNeverAskForEmailEnabled == null)
				cb_isNeverAskForEmailEnabled = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsNeverAskForEmailEnabled));
			return cb_isNeverAskForEmailEnabled;
		}

		static bool n_IsNeverAskForEmailEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsNeverAskForEmailEnabled;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='isNeverAskForEmailEnabled' and count(parameter)=0]"
		[Register ("isNeverAskForEmailEnabled", "()Z", "GetIsNeverAskForEmailEnabledHandler")]
		public virtual unsafe bool IsNeverAskForEmailEnabled {
			get {
				const string __id = "isNeverAskForEmailEnabled.()Z";
				// The bool is taken as Java returns it; this getter applies no default and no
				// inversion.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isShowClosedRequests;
		static Delegate GetIsShowClosedRequestsHandler ()
		{
			if (cb_isShowClosedRequests == null)
				cb_isShowClosedRequests = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsShowClosedRequests));
			return cb_isShowClosedRequests;
		}

		static bool n_IsShowClosedRequests (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsShowClosedRequests;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='isShowClosedRequests' and count(parameter)=0]"
		[Register ("isShowClosedRequests", "()Z", "GetIsShowClosedRequestsHandler")]
		public virtual unsafe bool IsShowClosedRequests {
			get {
				const string __id = "isShowClosedRequests.()Z";
				// Like the other Z getters, the call allocates no JNI reference and needs no
				// finally block.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isShowReferrerLogoEnabled;
		static Delegate GetIsShowReferrerLogoEnabledHandler ()
		{
			if (cb_isShowReferrerLogoEnabled == null)
				cb_isShowReferrerLogoEnabled = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsShowReferrerLogoEnabled));
			return cb_isShowReferrerLogoEnabled;
		}

		static bool n_IsShowReferrerLogoEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsShowReferrerLogoEnabled;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='isShowReferrerLogoEnabled' and count(parameter)=0]"
		[Register ("isShowReferrerLogoEnabled", "()Z", "GetIsShowReferrerLogoEnabledHandler")]
		public virtual unsafe bool IsShowReferrerLogoEnabled {
			get {
				const string __id = "isShowReferrerLogoEnabled.()Z";
				// Reads the Java value directly; no state is kept here between calls.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_isTicketFormSupportAvailable;
		static Delegate GetIsTicketFormSupportAvailableHandler ()
		{
			if (cb_isTicketFormSupportAvailable == null)
				cb_isTicketFormSupportAvailable = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsTicketFormSupportAvailable));
			return cb_isTicketFormSupportAvailable;
		}

		static bool n_IsTicketFormSupportAvailable (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsTicketFormSupportAvailable;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='isTicketFormSupportAvailable' and count(parameter)=0]"
		[Register ("isTicketFormSupportAvailable", "()Z", "GetIsTicketFormSupportAvailableHandler")]
		public virtual unsafe bool IsTicketFormSupportAvailable {
			get {
				const string __id = "isTicketFormSupportAvailable.()Z";
				// Returns the Java boolean unchanged for each call.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_getMaxAttachmentSize;
		static Delegate GetGetMaxAttachmentSizeHandler ()
		{
			if (cb_getMaxAttachmentSize == null)
				cb_getMaxAttachmentSize = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_J (n_GetMaxAttachmentSize));
			return cb_getMaxAttachmentSize;
		}

		/// <summary>
		/// Hands a managed override's long straight back to Java; no conversion is needed for a
		/// primitive.
		/// </summary>
		static long n_GetMaxAttachmentSize (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).MaxAttachmentSize;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='getMaxAttachmentSize' and count(parameter)=0]"
		[Register ("getMaxAttachmentSize", "()J", "GetGetMaxAttachmentSizeHandler")]
		public virtual unsafe long MaxAttachmentSize {
			get {
				const string __id = "getMaxAttachmentSize.()J";
				// Signature J marks a Java long, which is carried as a 64-bit C# long with no
				// narrowing; the value is passed on as the Java method reports it.
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			}
		}

		static Delegate cb_getReferrerUrl;
		static Delegate GetGetReferrerUrlHandler ()
		{
			if (cb_getReferrerUrl == null)
				cb_getReferrerUrl = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetReferrerUrl));
			return cb_getReferrerUrl;
		}

		static IntPtr n_GetReferrerUrl (IntPtr jnienv, IntPtr native__this)
		{
			// The override's string is converted to a new Java string reference for the caller; a
			// null string becomes a null reference.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ReferrerUrl);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='getReferrerUrl' and count(parameter)=0]"
		[Register ("getReferrerUrl", "()Ljava/lang/String;", "GetGetReferrerUrlHandler")]
		public virtual unsafe string ReferrerUrl {
			get {
				const string __id = "getReferrerUrl.()Ljava/lang/String;";
				// Returned as a plain string, not a Uri; no parsing or checking of the value
				// happens on this side.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getRequestSystemMessage;
		static Delegate GetGetRequestSystemMessageHandler ()
		{
			if (cb_getRequestSystemMessage == null)
				cb_getRequestSystemMessage = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetRequestSystemMessage));
			return cb_getRequestSystemMessage;
		}

		static IntPtr n_GetRequestSystemMessage (IntPtr jnienv, IntPtr native__this)
		{
			// Converts the managed override's message into a Java string reference, in the same
			// way as the other string callbacks.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Syravo.Support.SupportSdkSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RequestSystemMessage);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkSettings']/method[@name='getRequestSystemMessage' and count(parameter)=0]"
		[Register ("getRequestSystemMessage", "()Ljava/lang/String;", "GetGetRequestSystemMessageHandler")]
		public virtual unsafe string RequestSystemMessage {
			get {
				const string __id = "getRequestSystemMessage.()Ljava/lang/String;";
				// Copies the Java string into managed memory and releases the local reference; a
				// Java null becomes null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Binds this managed type to the Java class named by the JNI path. Every property above,
		/// as well as class_ref and the threshold members, reads from this table, and the __id
		/// strings are looked up against it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/SupportSdkSettings", typeof (SupportSdkSettings));
	}
}
