/*
 * Wraps a Java Dagger factory class so managed code can build it and call it through JNI. An
 * instance comes either from the public constructor or from the static Create, and both hand eight
 * javax.inject.Provider handles to Java in one fixed order. Get then calls the Java get() on that
 * instance, while ProvideIxleLioSettingsProvider calls a static Java method directly with
 * already-resolved objects instead of providers. Every call goes through the shared _members
 * table, which finds Java members by "name.signature" strings, and every managed argument is kept
 * reachable until its call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	/// <java-name>
	/// syravo/core/SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory
	/// </java-name>
	[global::Android.Runtime.Register ("syravo/core/SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory", DoNotGenerateAcw=true)]
	public sealed class SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
		/// <summary>
		/// JNI handle of the Java class that _members is bound to; new hides the inherited member
		/// of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the static table, so all instances share one set of method lookups for this Java
		/// class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification="Not required")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and
		/// managed type this binding corresponds to, so it can tell this exact type from a subclass
		/// when dispatching.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass, taken from the same table so the two always
		/// describe the same binding.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a new Java object; transfer states
		/// whether this wrapper takes over ownership of that reference.
		/// </summary>
		internal SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds the JNI class name to this managed type; every method string below is looked up on
		/// this class, so the name and the signatures must match the Java side exactly.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/core/SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory", typeof (SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory));

		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory (global::Javax.Inject.IProvider sdkSettingsServiceProvider, global::Javax.Inject.IProvider settingsStorageProvider, global::Javax.Inject.IProvider coreSettingsStorageProvider, global::Javax.Inject.IProvider actionHandlerRegistryProvider, global::Javax.Inject.IProvider serializerProvider, global::Javax.Inject.IProvider syravoLocaleConverterProvider, global::Javax.Inject.IProvider configurationProvider, global::Javax.Inject.IProvider contextProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already present when a Java peer was attached before this body ran, for
			// instance when the Java side created the object itself; returning here avoids
			// creating a second Java object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// One JNI argument slot per Java constructor parameter, on the stack so the call
				// allocates nothing on the heap; the slot count must equal the eight parameters in
				// the signature string.
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				// A null provider becomes a Java null (handle zero), and each provider is cast to
				// Java.Lang.Object to reach its handle, so an IProvider that does not derive from
				// Java.Lang.Object throws InvalidCastException here. Slot order must follow the
				// Java parameter order: all eight slots have the type Provider, so swapping two
				// still matches the signature and silently passes the wrong dependency.
				__args [0] = new JniArgumentValue ((sdkSettingsServiceProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sdkSettingsServiceProvider).Handle);
				__args [1] = new JniArgumentValue ((settingsStorageProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) settingsStorageProvider).Handle);
				__args [2] = new JniArgumentValue ((coreSettingsStorageProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) coreSettingsStorageProvider).Handle);
				__args [3] = new JniArgumentValue ((actionHandlerRegistryProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) actionHandlerRegistryProvider).Handle);
				__args [4] = new JniArgumentValue ((serializerProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializerProvider).Handle);
				__args [5] = new JniArgumentValue ((syravoLocaleConverterProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) syravoLocaleConverterProvider).Handle);
				__args [6] = new JniArgumentValue ((configurationProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) configurationProvider).Handle);
				__args [7] = new JniArgumentValue ((contextProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				// Allocates the Java object for this runtime type without running its constructor
				// yet, and returns a local reference to it.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this.GetType (), __args);
				// This wrapper takes over the local reference before the Java constructor runs, so
				// the managed object is already linked to it if that constructor calls back into
				// managed code.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor, with the same signature and arguments, on the object
				// just allocated.
				_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this, __args);
			} finally {
				// Keeps each managed provider reachable until the JNI calls have returned, so no
				// handle stored in __args is released by a collection mid-call; this runs even
				// when a call throws.
				GC.KeepAlive (sdkSettingsServiceProvider);
				GC.KeepAlive (settingsStorageProvider);
				GC.KeepAlive (coreSettingsStorageProvider);
				GC.KeepAlive (actionHandlerRegistryProvider);
				GC.KeepAlive (serializerProvider);
				GC.KeepAlive (syravoLocaleConverterProvider);
				GC.KeepAlive (configurationProvider);
				GC.KeepAlive (contextProvider);
			}
		}

		/// <summary>
		/// Static Java factory method taking the same eight providers in the same order; the Java
		/// side builds the object and managed code only wraps what comes back.
		/// </summary>
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory;", "")]
		public static unsafe global::Syravo.Core.SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory Create (global::Javax.Inject.IProvider sdkSettingsServiceProvider, global::Javax.Inject.IProvider settingsStorageProvider, global::Javax.Inject.IProvider coreSettingsStorageProvider, global::Javax.Inject.IProvider actionHandlerRegistryProvider, global::Javax.Inject.IProvider serializerProvider, global::Javax.Inject.IProvider syravoLocaleConverterProvider, global::Javax.Inject.IProvider configurationProvider, global::Javax.Inject.IProvider contextProvider)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				// Same mapping as the constructor: null becomes a Java null, and each slot index
				// is the parameter position in the Java signature.
				__args [0] = new JniArgumentValue (sdkSettingsServiceProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) sdkSettingsServiceProvider).Handle);
				__args [1] = new JniArgumentValue (settingsStorageProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) settingsStorageProvider).Handle);
				__args [2] = new JniArgumentValue (coreSettingsStorageProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) coreSettingsStorageProvider).Handle);
				__args [3] = new JniArgumentValue (actionHandlerRegistryProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) actionHandlerRegistryProvider).Handle);
				__args [4] = new JniArgumentValue (serializerProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) serializerProvider).Handle);
				__args [5] = new JniArgumentValue (syravoLocaleConverterProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) syravoLocaleConverterProvider).Handle);
				__args [6] = new JniArgumentValue (configurationProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) configurationProvider).Handle);
				__args [7] = new JniArgumentValue (contextProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				// The lookup key is "name.signature"; its return part must name this exact factory
				// class, as the Java declaration does.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory;", __args);
				// Wraps the returned local reference and takes ownership of it; a null Java result
				// yields null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.SyravoProvidersModule_ProvideIxleLioSettingsProviderFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (sdkSettingsServiceProvider);
				GC.KeepAlive (settingsStorageProvider);
				GC.KeepAlive (coreSettingsStorageProvider);
				GC.KeepAlive (actionHandlerRegistryProvider);
				GC.KeepAlive (serializerProvider);
				GC.KeepAlive (syravoLocaleConverterProvider);
				GC.KeepAlive (configurationProvider);
				GC.KeepAlive (contextProvider);
			}
		}

		/// <summary>
		/// Calls the Java get() declared by javax.inject.Provider on this instance, dispatched
		/// through the object's own Java class so the Java implementation runs.
		/// </summary>
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			const string __id = "get.()Ljava/lang/Object;";

			// get() takes no arguments, hence null for the argument pointer.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// The result is typed only as Java.Lang.Object, so callers reach a more specific
			// binding type through a Java-aware conversion such as JavaCast, not a plain C# cast.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Static counterpart that takes resolved dependencies instead of providers; in the Java
		/// signature the slots at indexes 3, 5, 6 and 7 carry concrete types
		/// (ActionHandlerRegistry, SyravoLocaleConverter, ApplicationConfiguration, Context), and
		/// the other four are plain Object, as the managed parameter types mirror.
		/// </summary>
		[global::Android.Runtime.Register ("provideIxleLioSettingsProvider", "(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Lsyravo/core/ActionHandlerRegistry;Ljava/lang/Object;Lsyravo/core/SyravoLocaleConverter;Lsyravo/core/ApplicationConfiguration;Landroid/content/Context;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ProvideIxleLioSettingsProvider (global::Java.Lang.Object sdkSettingsService, global::Java.Lang.Object settingsStorage, global::Java.Lang.Object coreSettingsStorage, global::Syravo.Core.IActionHandlerRegistry actionHandlerRegistry, global::Java.Lang.Object serializer, global::Syravo.Core.SyravoLocaleConverter syravoLocaleConverter, global::Syravo.Core.ApplicationConfiguration configuration, global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				// Parameters already typed as Java.Lang.Object expose Handle directly; null still
				// maps to a Java null.
				__args [0] = new JniArgumentValue (sdkSettingsService == null ? IntPtr.Zero : sdkSettingsService.Handle);
				__args [1] = new JniArgumentValue (settingsStorage == null ? IntPtr.Zero : settingsStorage.Handle);
				__args [2] = new JniArgumentValue (coreSettingsStorage == null ? IntPtr.Zero : coreSettingsStorage.Handle);
				// The registry arrives as an interface, so it is cast to Java.Lang.Object for its
				// handle; a managed implementation that does not derive from Java.Lang.Object
				// throws InvalidCastException here.
				__args [3] = new JniArgumentValue (actionHandlerRegistry == null ? IntPtr.Zero : ((global::Java.Lang.Object) actionHandlerRegistry).Handle);
				__args [4] = new JniArgumentValue (serializer == null ? IntPtr.Zero : serializer.Handle);
				__args [5] = new JniArgumentValue (syravoLocaleConverter == null ? IntPtr.Zero : syravoLocaleConverter.Handle);
				__args [6] = new JniArgumentValue (configuration == null ? IntPtr.Zero : configuration.Handle);
				// Context is cast the same way before its handle is read.
				__args [7] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("provideIxleLioSettingsProvider.(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Lsyravo/core/ActionHandlerRegistry;Ljava/lang/Object;Lsyravo/core/SyravoLocaleConverter;Lsyravo/core/ApplicationConfiguration;Landroid/content/Context;)Ljava/lang/Object;", __args);
				// The provided object comes back untyped and owned by the new wrapper, or as null
				// if Java returned null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// All eight arguments stay reachable until the static call returns or throws, for
				// the same reason as in the constructor.
				GC.KeepAlive (sdkSettingsService);
				GC.KeepAlive (settingsStorage);
				GC.KeepAlive (coreSettingsStorage);
				GC.KeepAlive (actionHandlerRegistry);
				GC.KeepAlive (serializer);
				GC.KeepAlive (syravoLocaleConverter);
				GC.KeepAlive (configuration);
				GC.KeepAlive (context);
			}
		}

	}
}
