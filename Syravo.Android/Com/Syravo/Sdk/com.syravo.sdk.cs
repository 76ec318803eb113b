/*
 * Brings the base library's Java build-configuration constants into C#, and binds its Java class
 * so it can be created or wrapped over JNI. The const values are fixed at compile time in any
 * assembly that reads them, so callers must be rebuilt to see a change here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Syravo.Sdk
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']"
	[Register("com/syravo/sdk/BuildConfig", DoNotGenerateAcw = true)]
	public sealed class BuildConfig : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[global::System.Obsolete (@"deprecated")]
		[Register ("APPLICATION_ID")]
		public const string ApplicationId = (string) "com.syravo.sdk";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[Register ("FLAVOR")]
		public const string Flavor = (string) "";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "com.syravo.sdk";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[Register ("VERSION_CODE")]
		public const int VersionCode = (int) 53;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[Register ("VERSION_NAME")]
		public const string VersionName = (string) "4.0.0";

		/// <summary>
		/// Static table keyed by this Java class name. The constructor's JNI lookups all go through
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syravo/sdk/BuildConfig", typeof (BuildConfig));

		/// <summary>
		/// Handle of the Java class, not of any instance.
		/// </summary>
		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// These two properties identify the Java class and managed type this binding stands for,
		/// for the base object.
		/// </summary>
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Wraps an existing Java reference. transfer decides whether this peer takes ownership of
		/// it.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.syravo.sdk']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the Java object exists, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			// The no-argument "()V" signature is used with null in place of an argument array.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Binding the handle here, between the start and finish steps, ties the new Java
			// object to this peer before creation completes. TransferLocalRef makes the peer own
			// the reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
