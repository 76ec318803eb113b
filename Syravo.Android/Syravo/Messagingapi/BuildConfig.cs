/*
 * Exposes the Java class syravo.messagingapi.BuildConfig, whose build settings appear here as C#
 * constants next to the usual JNI peer members. Because they are const, their values are copied
 * into calling code when it compiles. Reading them never touches Java, and a changed value only
 * shows up in callers after they are rebuilt. The class also keeps a no-argument constructor that
 * creates a Java BuildConfig instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messagingapi
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("syravo/messagingapi/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[Register ("APPLICATION_ID")]
		[Obsolete ("deprecated")]
		public const string ApplicationId = (string) "syravo.messagingapi";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[Register ("FLAVOR")]
		public const string Flavor = (string) "";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "syravo.messagingapi";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[Register ("VERSION_CODE")]
		public const int VersionCode = (int) 53;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[Register ("VERSION_NAME")]
		public const string VersionName = (string) "4.2.1";
		
		/// <summary>
		/// Handle of the Java class as resolved by the shared _members table.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Internal rather than protected, since the sealed class has no subclasses; the runtime
		/// uses it to wrap an existing Java instance.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messagingapi/BuildConfig", typeof (BuildConfig));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messagingapi']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already bound to this peer.
			if (Handle != IntPtr.Zero)
				return;

			// With no arguments, null stands for the argument array in both creation calls;
			// SetHandle binds the new object in between.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
