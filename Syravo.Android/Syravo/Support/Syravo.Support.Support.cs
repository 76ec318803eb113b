/*
 * Gives managed code access to a Java enum, whose INSTANCE constant is read through a static-field
 * lookup and serves as the object on which the instance members are called. Through it a caller
 * can initialize the support component with a Syravo.Core.Syravo object, check IsInitialized, get
 * or set a help-center locale override, obtain a provider store, and ask for a refresh of a
 * request by id with an Android Context. The instance members dispatch with the abstract-invoke
 * helpers and register no managed callbacks, because the class is sealed and cannot be overridden
 * in managed code. ValueOf and Values wrap the Java enum's static lookups.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='Support']"
	[global::Android.Runtime.Register ("syravo/support/Support", DoNotGenerateAcw=true)]
	public sealed class Support : global::Java.Lang.Enum {
		/// <summary>
		/// Reads the static Java field INSTANCE on every access, with no managed copy cached;
		/// GetObject takes over the local reference and returns the wrapper for that Java object.
		/// </summary>
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Syravo.Support.Support Instance {
			get {
				const string __id = "INSTANCE.Lsyravo/support/Support;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Syravo.Support.Support> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI member table for the Java Support class, shared by the static-field, static-method
		/// and instance-method calls in this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/Support", typeof (global::Syravo.Support.Support));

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
		/// Internal wrapping constructor: outside code gets a Support through Instance, ValueOf or
		/// Values rather than by construction.
		/// </summary>
		internal Support (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe global::Java.Util.Locale HelpCenterLocaleOverride {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Support']/method[@name='getHelpCenterLocaleOverride' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getHelpCenterLocaleOverride", "()Ljava/util/Locale;", "")]
			get {
				const string __id = "getHelpCenterLocaleOverride.()Ljava/util/Locale;";
				// Returns a Java Locale wrapper, or null when the Java getter returns a null
				// reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Locale> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Support']/method[@name='setHelpCenterLocaleOverride' and count(parameter)=1 and parameter[1][@type='java.util.Locale']]"
			[global::Android.Runtime.Register ("setHelpCenterLocaleOverride", "(Ljava/util/Locale;)V", "")]
			set {
				const string __id = "setHelpCenterLocaleOverride.(Ljava/util/Locale;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Assigning null sends a null reference to setHelpCenterLocaleOverride; the
					// value wrapper is kept alive until the call ends so its handle stays valid.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					GC.KeepAlive (value);
				}
			}
		}

		public unsafe bool IsInitialized {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Support']/method[@name='isInitialized' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isInitialized", "()Z", "")]
			get {
				const string __id = "isInitialized.()Z";
				// The Java boolean comes back directly, so no reference is created and nothing
				// needs releasing.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Support']/method[@name='init' and count(parameter)=1 and parameter[1][@type='syravo.core.Syravo']]"
		[global::Android.Runtime.Register ("init", "(Lsyravo/core/Syravo;)V", "")]
		public unsafe void Init (global::Syravo.Core.Syravo syravo)
		{
			const string __id = "init.(Lsyravo/core/Syravo;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null syravo is passed to init as a null reference; the wrapper is kept alive
				// in finally for the length of the call.
				__args [0] = new JniArgumentValue ((syravo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) syravo).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (syravo);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Support']/method[@name='provider' and count(parameter)=0]"
		[global::Android.Runtime.Register ("provider", "()Lsyravo/support/ProviderStore;", "")]
		public unsafe global::Syravo.Support.IProviderStore Provider ()
		{
			const string __id = "provider.()Lsyravo/support/ProviderStore;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// The returned reference is wrapped as the IProviderStore interface binding, and the
			// local reference is handed over to that wrapper.
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.IProviderStore> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Support']/method[@name='refreshRequest' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("refreshRequest", "(Ljava/lang/String;Landroid/content/Context;)Z", "")]
		public unsafe bool RefreshRequest (string requestId, global::Android.Content.Context context)
		{
			const string __id = "refreshRequest.(Ljava/lang/String;Landroid/content/Context;)Z";
			// requestId becomes a temporary Java string whose local reference is deleted in
			// finally; context is passed by its existing handle and only kept alive, not released.
			IntPtr native_requestId = global::Android.Runtime.JNIEnv.NewString (requestId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_requestId);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestId);
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Support']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lsyravo/support/Support;", "")]
		public static unsafe global::Syravo.Support.Support ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/support/Support;";
			// name is copied into a Java string for the static valueOf call and freed afterwards;
			// which names are accepted is decided on the Java side.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Support.Support> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='Support']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lsyravo/support/Support;", "")]
		public static unsafe global::Syravo.Support.Support[] Values ()
		{
			const string __id = "values.()[Lsyravo/support/Support;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray converts the returned Java array into a new managed array with one wrapper
			// per element and takes over the array's local reference.
			return (global::Syravo.Support.Support[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Support.Support));
		}

	}
}
