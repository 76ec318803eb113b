/*
 * Wraps a Java class that turns a java.util.Locale into a string and lets managed subclasses
 * override that conversion. Managed calls go from ToHelpCenterLocaleString into Java; when Java
 * calls the method on an object backed by a managed subclass, the connector named in the Register
 * attribute routes it through n_ToHelpCenterLocaleString_Ljava_util_Locale_ back to the managed
 * override.
 */
#pragma warning disable CA1711, CA1806
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='SyravoLocaleConverter']"
	[global::Android.Runtime.Register ("syravo/core/SyravoLocaleConverter", DoNotGenerateAcw=true)]
	public class SyravoLocaleConverter : global::Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/SyravoLocaleConverter", typeof (SyravoLocaleConverter));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected so only subclasses and the runtime can wrap an existing Java handle.
		/// </summary>
		protected SyravoLocaleConverter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.core']/class[@name='SyravoLocaleConverter']/constructor[@name='SyravoLocaleConverter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SyravoLocaleConverter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object exists for this wrapper, so no new
			// one is made.
			if (Handle != IntPtr.Zero)
				return;

			// No-argument construction: the Java object is obtained, attached to this wrapper,
			// then completed, in that order.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed callback, created on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate? cb_toHelpCenterLocaleString_Ljava_util_Locale_;
#pragma warning disable MA0099
		static Delegate GetToHelpCenterLocaleString_Ljava_util_Locale_Handler ()
		{
			if (cb_toHelpCenterLocaleString_Ljava_util_Locale_ == null)
				cb_toHelpCenterLocaleString_Ljava_util_Locale_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToHelpCenterLocaleString_Ljava_util_Locale_);
			return cb_toHelpCenterLocaleString_Ljava_util_Locale_;
		}

		static IntPtr n_ToHelpCenterLocaleString_Ljava_util_Locale_ (IntPtr jnienv, IntPtr native__this, IntPtr native_locale)
		{
			// Both handles belong to the Java caller, hence DoNotTransfer; a null Java locale
			// reaches the override as null.
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Core.SyravoLocaleConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var locale = global::Java.Lang.Object.GetObject<global::Java.Util.Locale> (native_locale, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.ToHelpCenterLocaleString (locale);
			// The managed result becomes a new Java string handle that is returned to the Java
			// caller.
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore MA0099

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoLocaleConverter']/method[@name='toHelpCenterLocaleString' and count(parameter)=1 and parameter[1][@type='java.util.Locale']]"
		[global::Android.Runtime.Register ("toHelpCenterLocaleString", "(Ljava/util/Locale;)Ljava/lang/String;", "GetToHelpCenterLocaleString_Ljava_util_Locale_Handler")]
		public virtual unsafe string? ToHelpCenterLocaleString (global::Java.Util.Locale? locale)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (locale == null ? IntPtr.Zero : ((global::Java.Lang.Object) locale).Handle);
				// Virtual dispatch compares this object's type with ThresholdType, so a managed
				// override that calls base reaches the Java implementation instead of looping back
				// into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("toHelpCenterLocaleString.(Ljava/util/Locale;)Ljava/lang/String;", this, __args);
				// Converts the Java string to a managed string and frees its local reference; a
				// null Java result gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (locale);
			}
		}

	}
}
