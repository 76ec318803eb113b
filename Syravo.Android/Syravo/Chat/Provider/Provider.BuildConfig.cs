/*
 * Exposes the Java class syravo/chat/provider/BuildConfig to managed code, mainly as constants
 * copied from its static fields. Because these are C# const values, callers embed them at compile
 * time and never read them from Java, and ApplicationId raises an obsolete warning wherever it is
 * used. The public constructor creates a new Java instance through JNI, while the internal one
 * wraps a reference that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat.Provider {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("syravo/chat/provider/BuildConfig", DoNotGenerateAcw=true)]
	public sealed partial class BuildConfig : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for the Java class, used by the threshold overrides and by the public
		/// constructor.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/provider/BuildConfig", typeof (BuildConfig));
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
		/// Wrapping constructor used by the runtime for existing Java references.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']/Generated[@type='c']/field[@name='APPLICATION_ID']"
		[Register ("APPLICATION_ID")]
		[System.Obsolete ("deprecated")]
		public const string ApplicationId = (string) "syravo.chat.provider";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']/Generated[@type='c']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']/Generated[@type='c']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']/Generated[@type='c']/field[@name='FLAVOR']"
		[Register ("FLAVOR")]
		public const string Flavor = (string) "";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']/Generated[@type='c']/field[@name='LIBRARY_PACKAGE_NAME']"
		[Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "syravo.chat.provider";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']/Generated[@type='c']/field[@name='VERSION_CODE']"
		[Register ("VERSION_CODE")]
		public const int VersionCode = (int) 53;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']/Generated[@type='c']/field[@name='VERSION_NAME']"
		[Register ("VERSION_NAME")]
		public const string VersionName = (string) "2.0.0";

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.chat.provider']/class[@name='BuildConfig']/Generated[@type='c']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes a zero handle; if Handle is already set here, a Java peer
			// exists and no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// StartCreateInstance creates the Java object for the no-argument constructor named by
			// "()V" and returns a local reference to it.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// The handle must be bound to this wrapper before FinishCreateInstance, which
			// completes construction using this instance.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
