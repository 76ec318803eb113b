/*
 * Wraps a Java factory class that implements the Dagger Factory and javax.inject Provider
 * interfaces. It is built from one provider, either through the constructor or through the static
 * Create method, after which Get asks the Java factory for its value. ProvideDeviceInfo is a
 * separate static call that takes a Context directly and returns the Java result as a plain
 * Java.Lang.Object.
 */
#pragma warning disable CA1711, CA1806
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideDeviceInfoFactory']"
	[global::Android.Runtime.Register ("syravo/core/SyravoApplicationModule_ProvideDeviceInfoFactory", DoNotGenerateAcw=true)]
	public sealed class SyravoApplicationModule_ProvideDeviceInfoFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider
	{
		/// <summary>
		/// Lookup table for this Java class; the constructor, static and instance calls below all
		/// resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/SyravoApplicationModule_ProvideDeviceInfoFactory", typeof (SyravoApplicationModule_ProvideDeviceInfoFactory));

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
		/// Wraps an existing Java instance; the runtime uses this when a handle for this class
		/// comes back from Java, as it does in Create.
		/// </summary>
		internal SyravoApplicationModule_ProvideDeviceInfoFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideDeviceInfoFactory']/constructor[@name='SyravoApplicationModule_ProvideDeviceInfoFactory' and count(parameter)=1 and parameter[1][@type='javax.inject.Provider']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;)V", "")]
		public unsafe SyravoApplicationModule_ProvideDeviceInfoFactory (global::Javax.Inject.IProvider contextProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor may already have attached a Java object; in that case
			// construction stops so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __args = stackalloc JniArgumentValue [1];
				// A provider that does not derive from Java.Lang.Object fails the cast with
				// InvalidCastException; null is passed to Java as a zero handle.
				__args [0] = new JniArgumentValue (contextProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				// Construction takes three steps: StartCreateInstance obtains the Java object for
				// this signature, SetHandle attaches it to this wrapper, and FinishCreateInstance
				// completes it with the same arguments, so the handle must be set before the last
				// step.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;)V", this, __args);
			} finally {
				// Keeps the provider wrapper alive until the Java constructor has used its handle.
				global::System.GC.KeepAlive (contextProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideDeviceInfoFactory']/method[@name='create' and count(parameter)=1 and parameter[1][@type='javax.inject.Provider']]"
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;)Lsyravo/core/SyravoApplicationModule_ProvideDeviceInfoFactory;", "")]
		public static unsafe global::Syravo.Core.SyravoApplicationModule_ProvideDeviceInfoFactory Create (global::Javax.Inject.IProvider contextProvider)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (contextProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				// Static Java factory method; unlike the constructor it returns whatever instance
				// the Java side builds, wrapped on return.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;)Lsyravo/core/SyravoApplicationModule_ProvideDeviceInfoFactory;", __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.SyravoApplicationModule_ProvideDeviceInfoFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (contextProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideDeviceInfoFactory']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			const string __id = "get.()Ljava/lang/Object;";
			try {
				// Returns the provided value typed only as Java.Lang.Object; callers need a cast
				// such as JavaCast to reach its real interface.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideDeviceInfoFactory']/method[@name='provideDeviceInfo' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("provideDeviceInfo", "(Landroid/content/Context;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ProvideDeviceInfo (global::Android.Content.Context context)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Takes the Context itself rather than a provider; the result is untyped, and a
				// null Java result yields null.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("provideDeviceInfo.(Landroid/content/Context;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
