/*
 * Wraps a Java factory that yields a model object from four providers: a request-info repository,
 * a memory cache, a blips provider and a settings provider. An instance can come from the
 * constructor or from the static Create, and both pass the four provider handles to Java in the
 * same order. Get then asks the Java factory for its object. The static Model builds one directly
 * from dependencies that are already resolved rather than from providers. Every result is typed as
 * Java.Lang.Object, so callers cast it to the type they expect.
 */
using System;
using Syravo.Support.Requestlist;


using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListModule_ModelFactory']"
	[global::Android.Runtime.Register ("syravo/support/requestlist/RequestListModule_ModelFactory", DoNotGenerateAcw=true)]
	public sealed class RequestListModule_ModelFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
		/// <summary>
		/// Keys all JNI lookups for the factory class, including the static Create and Model calls.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestListModule_ModelFactory", typeof (RequestListModule_ModelFactory));

		internal static new IntPtr class_ref {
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
		/// Internal, so only this assembly can wrap an existing Java factory handle directly.
		/// </summary>
		internal RequestListModule_ModelFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListModule_ModelFactory']/constructor[@name='RequestListModule_ModelFactory' and count(parameter)=4 and parameter[1][@type='javax.inject.Provider&lt;syravo.support.requestlist.RequestInfoDataSource.Repository&gt;'] and parameter[2][@type='javax.inject.Provider&lt;syravo.core.MemoryCache&gt;'] and parameter[3][@type='javax.inject.Provider&lt;syravo.support.SupportBlipsProvider&gt;'] and parameter[4][@type='javax.inject.Provider&lt;syravo.support.SupportSettingsProvider&gt;']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe RequestListModule_ModelFactory (global::Javax.Inject.IProvider requestInfoDataSourceProvider, global::Javax.Inject.IProvider memoryCacheProvider, global::Javax.Inject.IProvider blipsProvider, global::Javax.Inject.IProvider settingsProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When Java already built the factory and the runtime is wrapping it, the providers
			// are not used.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The four slots follow the Java constructor's parameter order. All four have the
				// same erased type, Provider, so JNI cannot catch two swapped arguments; the
				// mistake would only show up once the model used the wrong dependency.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null provider is sent as a zero handle. A non-null provider that is not a
				// Java.Lang.Object fails the cast with InvalidCastException before Java is called.
				__args [0] = new JniArgumentValue ((requestInfoDataSourceProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) requestInfoDataSourceProvider).Handle);
				__args [1] = new JniArgumentValue ((memoryCacheProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) memoryCacheProvider).Handle);
				__args [2] = new JniArgumentValue ((blipsProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) blipsProvider).Handle);
				__args [3] = new JniArgumentValue ((settingsProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) settingsProvider).Handle);
				// The signature string is written out here instead of held in an __id constant.
				// The same text is passed to FinishCreateInstance, and both must match the Java
				// constructor.
				var __result = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", GetType (), __args);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this, __args);
			} finally {
				// Keeps every provider wrapper alive until Java has finished constructing the
				// factory with their handles.
				global::System.GC.KeepAlive (requestInfoDataSourceProvider);
				global::System.GC.KeepAlive (memoryCacheProvider);
				global::System.GC.KeepAlive (blipsProvider);
				global::System.GC.KeepAlive (settingsProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListModule_ModelFactory']/method[@name='create' and count(parameter)=4 and parameter[1][@type='javax.inject.Provider&lt;syravo.support.requestlist.RequestInfoDataSource.Repository&gt;'] and parameter[2][@type='javax.inject.Provider&lt;syravo.core.MemoryCache&gt;'] and parameter[3][@type='javax.inject.Provider&lt;syravo.support.SupportBlipsProvider&gt;'] and parameter[4][@type='javax.inject.Provider&lt;syravo.support.SupportSettingsProvider&gt;']]"
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/support/requestlist/RequestListModule_ModelFactory;", "")]
		public unsafe static global::Syravo.Support.Requestlist.RequestListModule_ModelFactory? Create (global::Javax.Inject.IProvider? requestInfoDataSourceProvider, global::Javax.Inject.IProvider? memoryCacheProvider, global::Javax.Inject.IProvider? blipsProvider, global::Javax.Inject.IProvider? settingsProvider)
		{
			// Static alternative to the constructor. It invokes the Java create method with the
			// same four providers in the same order and wraps the factory it returns, taking over
			// the local reference.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((requestInfoDataSourceProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) requestInfoDataSourceProvider).Handle);
				__args [1] = new JniArgumentValue ((memoryCacheProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) memoryCacheProvider).Handle);
				__args [2] = new JniArgumentValue ((blipsProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) blipsProvider).Handle);
				__args [3] = new JniArgumentValue ((settingsProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) settingsProvider).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/support/requestlist/RequestListModule_ModelFactory;", __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.RequestListModule_ModelFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the Java call throws, so the providers stay reachable for the whole
				// call.
				global::System.GC.KeepAlive (requestInfoDataSourceProvider);
				global::System.GC.KeepAlive (memoryCacheProvider);
				global::System.GC.KeepAlive (blipsProvider);
				global::System.GC.KeepAlive (settingsProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListModule_ModelFactory']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? Get ()
		{
			// get comes from the provider interface, so it is invoked as an abstract method on
			// this object and is resolved on the Java factory.
			const string __id = "get.()Ljava/lang/Object;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The object comes back as a plain Java.Lang.Object. Its concrete type is decided
				// by the Java factory, not by this wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListModule_ModelFactory']/method[@name='model' and count(parameter)=4 and parameter[1][@type='syravo.support.requestlist.RequestInfoDataSource.Repository'] and parameter[2][@type='syravo.core.MemoryCache'] and parameter[3][@type='syravo.support.SupportBlipsProvider'] and parameter[4][@type='syravo.support.SupportSettingsProvider']]"
		[global::Android.Runtime.Register ("model", "(Lsyravo/support/requestlist/RequestInfoDataSource$Repository;Lsyravo/core/MemoryCache;Lsyravo/support/SupportBlipsProvider;Lsyravo/support/SupportSettingsProvider;)Ljava/lang/Object;", "")]
		public unsafe static global::Java.Lang.Object? Model (global::Syravo.Support.Requestlist.RequestInfoDataSourceRepository? requestInfoDataSource, global::Syravo.Core.IMemoryCache? memoryCache, global::Syravo.Support.ISupportBlipsProvider? blipsProvider, global::Syravo.Support.ISupportSettingsProvider? settingsProvider)
		{
			// Builds the model directly from concrete dependencies instead of providers. The
			// repository is a class, while the other three are interfaces cast to Java.Lang.Object
			// to reach their handles.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((requestInfoDataSource == null) ? IntPtr.Zero : ((global::Java.Lang.Object) requestInfoDataSource).Handle);
				__args [1] = new JniArgumentValue ((memoryCache == null) ? IntPtr.Zero : ((global::Java.Lang.Object) memoryCache).Handle);
				__args [2] = new JniArgumentValue ((blipsProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) blipsProvider).Handle);
				__args [3] = new JniArgumentValue ((settingsProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) settingsProvider).Handle);
				// A static call with the four handles in Java parameter order. A null dependency
				// goes through as Java null.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("model.(Lsyravo/support/requestlist/RequestInfoDataSource$Repository;Lsyravo/core/MemoryCache;Lsyravo/support/SupportBlipsProvider;Lsyravo/support/SupportSettingsProvider;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps all four dependency wrappers alive across the Java call, so none of their
				// handles is freed while Java is reading them.
				global::System.GC.KeepAlive (requestInfoDataSource);
				global::System.GC.KeepAlive (memoryCache);
				global::System.GC.KeepAlive (blipsProvider);
				global::System.GC.KeepAlive (settingsProvider);
			}
		}

	}
}
