/*
 * Wraps a Java enum singleton so managed code can reach it through JNI. Every member resolves its
 * Java field or method through the shared _members table by a name-plus-signature string, passes
 * arguments as JNI handles, and wraps returned handles in managed peers that take over the local
 * reference. Instance reads the enum's INSTANCE field; Init passes a Context and three strings to
 * the Java object; the other accessors return the identity, the initialization flag and related
 * objects held on the Java side. ValueOf and Values expose the standard Java enum lookups.
 */
#pragma warning disable CA1711, CA1806
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='Syravo']"
	[global::Android.Runtime.Register ("syravo/core/Syravo", DoNotGenerateAcw=true)]
	public sealed class Syravo : global::Java.Lang.Enum
	{
		/// <summary>
		/// Shared lookup table for the Java class syravo/core/Syravo; every field read and method
		/// call in this class goes through it, so the class name here must match the registered
		/// Java name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/Syravo", typeof (Syravo));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Syravo.Core.Syravo Instance {
			get {
				// Each read fetches the static INSTANCE field afresh and wraps it;
				// TransferLocalRef hands the local reference to the wrapper, which releases it, so
				// no reference is left behind per call.
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.Syravo> (_members.StaticFields.GetObjectValue ("INSTANCE.Lsyravo/core/Syravo;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get {
				// Raw JNI class handle, for other wrappers in this assembly that need the class
				// reference.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
			// managed type this wrapper stands for, which it uses when deciding how to dispatch
			// calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object handle; the ownership value says
		/// whether the wrapper takes over that reference.
		/// </summary>
		internal Syravo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public unsafe global::Syravo.Core.IIdentity Identity {
			[global::Android.Runtime.Register ("getIdentity", "()Lsyravo/core/Identity;", "")]
			get {
				const string __id = "getIdentity.()Lsyravo/core/Identity;";
				try {
					// The call dispatches on the Java object's actual class; the returned handle
					// is wrapped as IIdentity, and a null Java result gives null.
					return global::Java.Lang.Object.GetObject<global::Syravo.Core.IIdentity> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setIdentity", "(Lsyravo/core/Identity;)V", "")]
			set {
				const string __id = "setIdentity.(Lsyravo/core/Identity;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null value is sent as a zero handle, so Java receives null; a non-null
					// value must derive from Java.Lang.Object or the cast throws
					// InvalidCastException.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Keeps the managed wrapper alive until the Java call has returned, so its
					// handle cannot be released by a collection midway through.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		public unsafe bool IsInitialized {
			[global::Android.Runtime.Register ("isInitialized", "()Z", "")]
			get {
				const string __id = "isInitialized.()Z";
				try {
					// A primitive result, so no wrapping or reference cleanup is needed.
					return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='Syravo']/method[@name='actionHandlerRegistry' and count(parameter)=0]"
		[global::Android.Runtime.Register ("actionHandlerRegistry", "()Lsyravo/core/ActionHandlerRegistry;", "")]
		public unsafe global::Syravo.Core.IActionHandlerRegistry ActionHandlerRegistry ()
		{
			const string __id = "actionHandlerRegistry.()Lsyravo/core/ActionHandlerRegistry;";
			try {
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.IActionHandlerRegistry> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='Syravo']/method[@name='coreModule' and count(parameter)=0]"
		[global::Android.Runtime.Register ("coreModule", "()Lsyravo/core/CoreModule;", "")]
		public unsafe global::Syravo.Core.CoreModule CoreModule ()
		{
			const string __id = "coreModule.()Lsyravo/core/CoreModule;";
			try {
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.CoreModule> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='Syravo']/method[@name='init' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("init", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void Init (global::Android.Content.Context? context, string? syravoUrl, string? applicationId, string? oauthClientId)
		{
			const string __id = "init.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// Each string becomes a new Java string local reference before the call; these must be
			// deleted afterwards, which the finally block does.
			IntPtr native_syravoUrl = JNIEnv.NewString (syravoUrl);
			IntPtr native_applicationId = JNIEnv.NewString (applicationId);
			IntPtr native_oauthClientId = JNIEnv.NewString (oauthClientId);
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_syravoUrl);
				__args [2] = new JniArgumentValue (native_applicationId);
				__args [3] = new JniArgumentValue (native_oauthClientId);
				// Arguments must stay in the order of the JNI signature: Context, then syravoUrl,
				// applicationId and oauthClientId.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Done in finally so the three string references are freed even when the Java
				// method throws; the context wrapper is also kept alive until the call ends.
				JNIEnv.DeleteLocalRef (native_syravoUrl);
				JNIEnv.DeleteLocalRef (native_applicationId);
				JNIEnv.DeleteLocalRef (native_oauthClientId);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='Syravo']/method[@name='provider' and count(parameter)=0]"
		[global::Android.Runtime.Register ("provider", "()Lsyravo/core/ProviderStore;", "")]
		public unsafe global::Syravo.Core.IProviderStore Provider ()
		{
			const string __id = "provider.()Lsyravo/core/ProviderStore;";
			try {
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.IProviderStore> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='Syravo']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lsyravo/core/Syravo;", "")]
		public static unsafe global::Syravo.Core.Syravo? ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/core/Syravo;";
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// This is Java's enum valueOf, which throws IllegalArgumentException when no
				// constant has exactly that name, so an unknown name raises an exception instead
				// of returning null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.Syravo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='Syravo']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lsyravo/core/Syravo;", "")]
		public static unsafe global::Syravo.Core.Syravo? []? Values ()
		{
			const string __id = "values.()[Lsyravo/core/Syravo;";
			try {
				// JNIEnv.GetArray turns the returned Java array into a managed array of Syravo
				// wrappers, and TransferLocalRef frees the Java array's local reference.
				return (global::Syravo.Core.Syravo? []?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle,
						JniHandleOwnership.TransferLocalRef,
						typeof (global::Syravo.Core.Syravo));
			} finally {
			}
		}

	}
}
