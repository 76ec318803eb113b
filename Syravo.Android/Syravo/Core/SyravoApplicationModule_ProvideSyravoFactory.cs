/*
 * Wraps a Java factory that assembles a value from seven dependencies. The constructor and the
 * static Create both take seven providers in a fixed order (storage, legacyIdentityMigrator,
 * identityManager, blipsCore, pushRegistration, coreModule, providerStore), and Get asks the
 * resulting Java factory for its value. ProvideSyravo is the static variant that takes the
 * dependency objects themselves rather than their providers. Every call marshals each argument as
 * a JNI handle, keeps the managed arguments alive until the Java call returns, and wraps the
 * returned handle in a managed peer.
 */
#pragma warning disable CA1711, CA1806
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideSyravoFactory']"
	[global::Android.Runtime.Register ("syravo/core/SyravoApplicationModule_ProvideSyravoFactory", DoNotGenerateAcw=true)]
	public sealed class SyravoApplicationModule_ProvideSyravoFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider
	{
		/// <summary>
		/// Lookup table for this Java class; the long constructor and method signatures below are
		/// resolved through it and must match the Java declarations exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/SyravoApplicationModule_ProvideSyravoFactory", typeof (SyravoApplicationModule_ProvideSyravoFactory));

		/// <summary>
		/// Raw JNI class handle, available to other wrappers in this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers, ThresholdClass and ThresholdType all draw on the same _members table,
		/// keeping this wrapper paired with its Java class.
		/// </summary>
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
		/// Wraps a Java instance that already exists, as when the result of Create is turned into a
		/// managed peer.
		/// </summary>
		internal SyravoApplicationModule_ProvideSyravoFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideSyravoFactory']/constructor[@name='SyravoApplicationModule_ProvideSyravoFactory' and count(parameter)=7 and parameter[1][@type='javax.inject.Provider'] and parameter[2][@type='javax.inject.Provider'] and parameter[3][@type='javax.inject.Provider'] and parameter[4][@type='javax.inject.Provider'] and parameter[5][@type='javax.inject.Provider'] and parameter[6][@type='javax.inject.Provider'] and parameter[7][@type='javax.inject.Provider']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe SyravoApplicationModule_ProvideSyravoFactory (global::Javax.Inject.IProvider storageProvider, global::Javax.Inject.IProvider legacyIdentityMigratorProvider, global::Javax.Inject.IProvider identityManagerProvider, global::Javax.Inject.IProvider blipsCoreProvider, global::Javax.Inject.IProvider pushRegistrationProvider, global::Javax.Inject.IProvider coreModuleProvider, global::Javax.Inject.IProvider providerStoreProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor already attached a Java object, construction stops here so
			// no duplicate Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Slots 0 to 6 follow the Java constructor's parameter order; all seven are typed
				// as Provider, so swapping two arguments is not caught by the C# compiler.
				var __args = stackalloc JniArgumentValue [7];
				// Each provider must derive from Java.Lang.Object or the cast throws
				// InvalidCastException; a null provider becomes a zero handle, which Java sees as
				// null.
				__args [0] = new JniArgumentValue (storageProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) storageProvider).Handle);
				__args [1] = new JniArgumentValue (legacyIdentityMigratorProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyIdentityMigratorProvider).Handle);
				__args [2] = new JniArgumentValue (identityManagerProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityManagerProvider).Handle);
				__args [3] = new JniArgumentValue (blipsCoreProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) blipsCoreProvider).Handle);
				__args [4] = new JniArgumentValue (pushRegistrationProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) pushRegistrationProvider).Handle);
				__args [5] = new JniArgumentValue (coreModuleProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) coreModuleProvider).Handle);
				__args [6] = new JniArgumentValue (providerStoreProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) providerStoreProvider).Handle);
				// The same signature string is used for both steps; StartCreateInstance yields the
				// Java object, SetHandle gives this wrapper ownership of its local reference, and
				// only then can FinishCreateInstance run against this.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this, __args);
			} finally {
				// All seven providers are kept alive until construction has finished, even when it
				// throws, so none of their handles is released while Java may still be reading it.
				global::System.GC.KeepAlive (storageProvider);
				global::System.GC.KeepAlive (legacyIdentityMigratorProvider);
				global::System.GC.KeepAlive (identityManagerProvider);
				global::System.GC.KeepAlive (blipsCoreProvider);
				global::System.GC.KeepAlive (pushRegistrationProvider);
				global::System.GC.KeepAlive (coreModuleProvider);
				global::System.GC.KeepAlive (providerStoreProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideSyravoFactory']/method[@name='create' and count(parameter)=7 and parameter[1][@type='javax.inject.Provider'] and parameter[2][@type='javax.inject.Provider'] and parameter[3][@type='javax.inject.Provider'] and parameter[4][@type='javax.inject.Provider'] and parameter[5][@type='javax.inject.Provider'] and parameter[6][@type='javax.inject.Provider'] and parameter[7][@type='javax.inject.Provider']]"
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoApplicationModule_ProvideSyravoFactory;", "")]
		public static unsafe global::Syravo.Core.SyravoApplicationModule_ProvideSyravoFactory Create (global::Javax.Inject.IProvider storageProvider, global::Javax.Inject.IProvider legacyIdentityMigratorProvider, global::Javax.Inject.IProvider identityManagerProvider, global::Javax.Inject.IProvider blipsCoreProvider, global::Javax.Inject.IProvider pushRegistrationProvider, global::Javax.Inject.IProvider coreModuleProvider, global::Javax.Inject.IProvider providerStoreProvider)
		{
			// Same seven-slot layout as the constructor, but it calls the static Java create
			// method, which returns the instance it builds.
			try {
				var __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (storageProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) storageProvider).Handle);
				__args [1] = new JniArgumentValue (legacyIdentityMigratorProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyIdentityMigratorProvider).Handle);
				__args [2] = new JniArgumentValue (identityManagerProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityManagerProvider).Handle);
				__args [3] = new JniArgumentValue (blipsCoreProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) blipsCoreProvider).Handle);
				__args [4] = new JniArgumentValue (pushRegistrationProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) pushRegistrationProvider).Handle);
				__args [5] = new JniArgumentValue (coreModuleProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) coreModuleProvider).Handle);
				__args [6] = new JniArgumentValue (providerStoreProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) providerStoreProvider).Handle);
				// The signature string ends in the factory's own type, so the returned handle is
				// wrapped as this class; TransferLocalRef lets the wrapper release the local
				// reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoApplicationModule_ProvideSyravoFactory;", __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.SyravoApplicationModule_ProvideSyravoFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Each argument is kept alive past the static call, as in the constructor.
				global::System.GC.KeepAlive (storageProvider);
				global::System.GC.KeepAlive (legacyIdentityMigratorProvider);
				global::System.GC.KeepAlive (identityManagerProvider);
				global::System.GC.KeepAlive (blipsCoreProvider);
				global::System.GC.KeepAlive (pushRegistrationProvider);
				global::System.GC.KeepAlive (coreModuleProvider);
				global::System.GC.KeepAlive (providerStoreProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideSyravoFactory']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			const string __id = "get.()Ljava/lang/Object;";
			try {
				// The Provider get call; the value comes back as a plain Java.Lang.Object, so
				// callers must cast it themselves, for example with JavaCast, before using its
				// real type.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoApplicationModule_ProvideSyravoFactory']/method[@name='provideSyravo' and count(parameter)=7 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='java.lang.Object'] and parameter[4][@type='java.lang.Object'] and parameter[5][@type='syravo.core.PushRegistrationProvider'] and parameter[6][@type='syravo.core.CoreModule'] and parameter[7][@type='syravo.core.ProviderStore']]"
		[global::Android.Runtime.Register ("provideSyravo", "(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Lsyravo/core/PushRegistrationProvider;Lsyravo/core/CoreModule;Lsyravo/core/ProviderStore;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ProvideSyravo (global::Java.Lang.Object storage, global::Java.Lang.Object legacyIdentityMigrator, global::Java.Lang.Object identityManager, global::Java.Lang.Object blipsCoreProvider, global::Syravo.Core.IPushRegistrationProvider pushRegistrationProvider, global::Syravo.Core.CoreModule coreModule, global::Syravo.Core.IProviderStore providerStore)
		{
			// Unlike the constructor, these arguments are the dependencies themselves; the first
			// four are typed as Java.Lang.Object, so the C# compiler cannot catch a wrong object
			// in those slots.
			try {
				var __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (storage == null ? IntPtr.Zero : ((global::Java.Lang.Object) storage).Handle);
				__args [1] = new JniArgumentValue (legacyIdentityMigrator == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyIdentityMigrator).Handle);
				__args [2] = new JniArgumentValue (identityManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityManager).Handle);
				__args [3] = new JniArgumentValue (blipsCoreProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) blipsCoreProvider).Handle);
				// pushRegistrationProvider and providerStore are interfaces; their implementations
				// must derive from Java.Lang.Object, or the cast throws InvalidCastException
				// before any Java call is made.
				__args [4] = new JniArgumentValue (pushRegistrationProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) pushRegistrationProvider).Handle);
				__args [5] = new JniArgumentValue (coreModule == null ? IntPtr.Zero : ((global::Java.Lang.Object) coreModule).Handle);
				__args [6] = new JniArgumentValue (providerStore == null ? IntPtr.Zero : ((global::Java.Lang.Object) providerStore).Handle);
				// The Java method returns Object, so the managed return type carries no more type
				// information than that.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("provideSyravo.(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Lsyravo/core/PushRegistrationProvider;Lsyravo/core/CoreModule;Lsyravo/core/ProviderStore;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps every argument wrapper alive until the static call returns.
				global::System.GC.KeepAlive (storage);
				global::System.GC.KeepAlive (legacyIdentityMigrator);
				global::System.GC.KeepAlive (identityManager);
				global::System.GC.KeepAlive (blipsCoreProvider);
				global::System.GC.KeepAlive (pushRegistrationProvider);
				global::System.GC.KeepAlive (coreModule);
				global::System.GC.KeepAlive (providerStore);
			}
		}

	}
}
