/*
 * Exposes a Java Dagger factory to managed code over JNI, built from seven javax.inject.Provider
 * handles. The constructor and the static Create both pass those providers to Java in the fixed
 * order of the Java signature. Get asks the resulting Java instance for its object, while
 * ProviderSyravoBlipsProvider calls a static Java method with already-resolved values. All lookups
 * go through the static _members table, and each call keeps its managed arguments reachable until
 * JNI has returned.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	/// <java-name>
	/// syravo/core/SyravoProvidersModule_ProviderSyravoBlipsProviderFactory
	/// </java-name>
	[global::Android.Runtime.Register ("syravo/core/SyravoProvidersModule_ProviderSyravoBlipsProviderFactory", DoNotGenerateAcw=true)]
	public sealed class SyravoProvidersModule_ProviderSyravoBlipsProviderFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
		/// <summary>
		/// Handle of the Java class resolved by _members, hiding the inherited member of the same
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Every instance answers with the same static table, so member lookups are shared across
		/// instances.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification="Not required")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class at which the Java.Lang.Object base treats calls as made on this binding type
		/// rather than on a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass; both come from _members and so stay consistent.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Attaches this wrapper to a Java object that already exists; nothing new is created on
		/// the Java side.
		/// </summary>
		internal SyravoProvidersModule_ProviderSyravoBlipsProviderFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Ties the JNI class name to this type; the constructor, create, get and
		/// providerSyravoBlipsProvider strings are all looked up on it, so each must match Java
		/// exactly.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/core/SyravoProvidersModule_ProviderSyravoBlipsProviderFactory", typeof (SyravoProvidersModule_ProviderSyravoBlipsProviderFactory));

		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe SyravoProvidersModule_ProviderSyravoBlipsProviderFactory (global::Javax.Inject.IProvider blipsServiceProvider, global::Javax.Inject.IProvider deviceInfoProvider, global::Javax.Inject.IProvider serializerProvider, global::Javax.Inject.IProvider identityManagerProvider, global::Javax.Inject.IProvider applicationConfigurationProvider, global::Javax.Inject.IProvider coreSettingsStorageProvider, global::Javax.Inject.IProvider executorProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached, for example because Java created this object,
			// the constructor stops here rather than allocating another.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Seven slots, one per Provider parameter of the Java constructor; a count that
				// differs from the signature breaks the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				// Null becomes handle zero, a Java null; a provider not derived from
				// Java.Lang.Object fails the cast with InvalidCastException. The seven Provider
				// slots are interchangeable to JNI, so only this order keeps each dependency in
				// its intended parameter.
				__args [0] = new JniArgumentValue ((blipsServiceProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) blipsServiceProvider).Handle);
				__args [1] = new JniArgumentValue ((deviceInfoProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfoProvider).Handle);
				__args [2] = new JniArgumentValue ((serializerProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializerProvider).Handle);
				__args [3] = new JniArgumentValue ((identityManagerProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) identityManagerProvider).Handle);
				__args [4] = new JniArgumentValue ((applicationConfigurationProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) applicationConfigurationProvider).Handle);
				__args [5] = new JniArgumentValue ((coreSettingsStorageProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) coreSettingsStorageProvider).Handle);
				__args [6] = new JniArgumentValue ((executorProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) executorProvider).Handle);
				// First step of a two-step creation: the Java object is allocated for this type
				// but its constructor has not run yet.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this.GetType (), __args);
				// Ownership of the local reference passes to this wrapper before the constructor
				// runs, so callbacks from that constructor find this managed object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Second step: runs the Java constructor on the allocated object with the same
				// arguments.
				_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this, __args);
			} finally {
				// Prevents collection of each provider while its handle is in use by JNI,
				// including when the calls throw.
				GC.KeepAlive (blipsServiceProvider);
				GC.KeepAlive (deviceInfoProvider);
				GC.KeepAlive (serializerProvider);
				GC.KeepAlive (identityManagerProvider);
				GC.KeepAlive (applicationConfigurationProvider);
				GC.KeepAlive (coreSettingsStorageProvider);
				GC.KeepAlive (executorProvider);
			}
		}

		/// <summary>
		/// Static Java factory method taking the same seven providers; the returned Java object is
		/// only wrapped on the managed side.
		/// </summary>
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoProvidersModule_ProviderSyravoBlipsProviderFactory;", "")]
		public static unsafe global::Syravo.Core.SyravoProvidersModule_ProviderSyravoBlipsProviderFactory Create (global::Javax.Inject.IProvider blipsServiceProvider, global::Javax.Inject.IProvider deviceInfoProvider, global::Javax.Inject.IProvider serializerProvider, global::Javax.Inject.IProvider identityManagerProvider, global::Javax.Inject.IProvider applicationConfigurationProvider, global::Javax.Inject.IProvider coreSettingsStorageProvider, global::Javax.Inject.IProvider executorProvider)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (blipsServiceProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) blipsServiceProvider).Handle);
				__args [1] = new JniArgumentValue (deviceInfoProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) deviceInfoProvider).Handle);
				__args [2] = new JniArgumentValue (serializerProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) serializerProvider).Handle);
				__args [3] = new JniArgumentValue (identityManagerProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityManagerProvider).Handle);
				__args [4] = new JniArgumentValue (applicationConfigurationProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) applicationConfigurationProvider).Handle);
				__args [5] = new JniArgumentValue (coreSettingsStorageProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) coreSettingsStorageProvider).Handle);
				__args [6] = new JniArgumentValue (executorProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) executorProvider).Handle);
				// Its key combines the method name with a signature whose return type is this
				// factory class.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoProvidersModule_ProviderSyravoBlipsProviderFactory;", __args);
				// Takes ownership of the returned local reference; a null result gives null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.SyravoProvidersModule_ProviderSyravoBlipsProviderFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Same keep-alive rule as the constructor, covering all seven providers.
				GC.KeepAlive (blipsServiceProvider);
				GC.KeepAlive (deviceInfoProvider);
				GC.KeepAlive (serializerProvider);
				GC.KeepAlive (identityManagerProvider);
				GC.KeepAlive (applicationConfigurationProvider);
				GC.KeepAlive (coreSettingsStorageProvider);
				GC.KeepAlive (executorProvider);
			}
		}

		/// <summary>
		/// Invokes get() on the Java object, dispatched through its own Java class.
		/// </summary>
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			const string __id = "get.()Ljava/lang/Object;";

			// No arguments are passed, so the argument pointer is null.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Returned as plain Java.Lang.Object; a specific binding type needs a Java-aware
			// conversion such as JavaCast.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Takes resolved values instead of providers; in the Java signature only index 4
		/// (ApplicationConfiguration) and index 6 (ExecutorService) are concrete types, and the
		/// other five are plain Object.
		/// </summary>
		[global::Android.Runtime.Register ("providerSyravoBlipsProvider", "(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Lsyravo/core/ApplicationConfiguration;Ljava/lang/Object;Ljava/util/concurrent/ExecutorService;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ProviderSyravoBlipsProvider (global::Java.Lang.Object blipsService, global::Java.Lang.Object deviceInfo, global::Java.Lang.Object serializer, global::Java.Lang.Object identityManager, global::Syravo.Core.ApplicationConfiguration applicationConfiguration, global::Java.Lang.Object coreSettingsStorage, global::Java.Util.Concurrent.IExecutorService executor)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				// Values already typed as Java.Lang.Object give their handle directly; null maps
				// to a Java null.
				__args [0] = new JniArgumentValue (blipsService == null ? IntPtr.Zero : blipsService.Handle);
				__args [1] = new JniArgumentValue (deviceInfo == null ? IntPtr.Zero : deviceInfo.Handle);
				__args [2] = new JniArgumentValue (serializer == null ? IntPtr.Zero : serializer.Handle);
				__args [3] = new JniArgumentValue (identityManager == null ? IntPtr.Zero : identityManager.Handle);
				__args [4] = new JniArgumentValue (applicationConfiguration == null ? IntPtr.Zero : applicationConfiguration.Handle);
				__args [5] = new JniArgumentValue (coreSettingsStorage == null ? IntPtr.Zero : coreSettingsStorage.Handle);
				// The executor is an interface, so it is cast to Java.Lang.Object for its handle;
				// an implementation that does not derive from Java.Lang.Object throws
				// InvalidCastException.
				__args [6] = new JniArgumentValue (executor == null ? IntPtr.Zero : ((global::Java.Lang.Object) executor).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("providerSyravoBlipsProvider.(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Lsyravo/core/ApplicationConfiguration;Ljava/lang/Object;Ljava/util/concurrent/ExecutorService;)Ljava/lang/Object;", __args);
				// The result is wrapped untyped and owned by the new wrapper, or null if Java
				// returned null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// All seven arguments stay reachable until the static call finishes or throws.
				GC.KeepAlive (blipsService);
				GC.KeepAlive (deviceInfo);
				GC.KeepAlive (serializer);
				GC.KeepAlive (identityManager);
				GC.KeepAlive (applicationConfiguration);
				GC.KeepAlive (coreSettingsStorage);
				GC.KeepAlive (executor);
			}
		}

	}
}
