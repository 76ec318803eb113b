/*
 * Binds Java classes and interfaces of the core package so C# can call them through JNI. These are
 * two Dagger factories for storage objects, a proxy with a static instance method, and interfaces
 * for action handlers, their registry and an authentication provider. Each class keeps one static
 * member table keyed by its Java name. Calls that take arguments pack them as raw JNI handles,
 * invoke the Java method by a name-and-signature key, wrap the returned reference, and keep the
 * managed arguments alive until the call ends. The interfaces carry the Java names, the signatures
 * and the invoker types used to wrap Java implementations.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyIdentityStorageFactory']"
	[Register("syravo/core/SyravoStorageModule_ProvideLegacyIdentityStorageFactory", DoNotGenerateAcw = true)]
	public sealed class SyravoStorageModule_ProvideLegacyIdentityStorageFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory
	{
		/// <summary>
		/// Every JNI call in this class goes through this one table, keyed by the Java class name.
		/// That covers the constructor, Create, Get and ProvideLegacyIdentityStorage, so the string
		/// must match the Java class exactly or every lookup fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/SyravoStorageModule_ProvideLegacyIdentityStorageFactory", typeof (SyravoStorageModule_ProvideLegacyIdentityStorageFactory));

		/// <summary>
		/// The Java class handle itself, for callers that need the class object rather than an
		/// instance.
		/// </summary>
		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// ThresholdClass and ThresholdType identify the Java class and managed type this binding
		/// covers, for the base Java.Lang.Object.
		/// </summary>
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Activation constructor that wraps an existing Java reference. GetObject in Create builds
		/// this managed type through it.
		/// </summary>
		internal SyravoStorageModule_ProvideLegacyIdentityStorageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyIdentityStorageFactory']/constructor[@name='SyravoStorageModule_ProvideLegacyIdentityStorageFactory' and count(parameter)=5 and parameter[1][@type='javax.inject.Provider'] and parameter[2][@type='javax.inject.Provider'] and parameter[3][@type='javax.inject.Provider'] and parameter[4][@type='javax.inject.Provider'] and parameter[5][@type='javax.inject.Provider']]"
		[Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe SyravoStorageModule_ProvideLegacyIdentityStorageFactory (global::Javax.Inject.IProvider legacyIdentityBaseStorageProvider, global::Javax.Inject.IProvider legacyPushBaseStorageProvider, global::Javax.Inject.IProvider identityStorageProvider, global::Javax.Inject.IProvider identityManagerProvider, global::Javax.Inject.IProvider pushDeviceIdStorageProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this peer was already bound to a Java object, so no new Java
			// instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// The try spans the whole creation, so the KeepAlive calls in finally run even if the
			// Java constructor throws.
			try {
				// Five stack slots, one per Java constructor parameter, in the order of the JNI
				// signature. The memory only lives until this method returns, so it is used only
				// by the calls below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// Each provider is cast to Java.Lang.Object to read its JNI handle, so an
				// IProvider that is not a Java.Lang.Object makes the cast throw
				// InvalidCastException. A null provider reaches Java as a null reference.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) legacyIdentityBaseStorageProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyIdentityBaseStorageProvider).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) legacyPushBaseStorageProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyPushBaseStorageProvider).Handle);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) identityStorageProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityStorageProvider).Handle);
				__args [3] = new JniArgumentValue (((global::Java.Lang.Object) identityManagerProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityManagerProvider).Handle);
				__args [4] = new JniArgumentValue (((global::Java.Lang.Object) pushDeviceIdStorageProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) pushDeviceIdStorageProvider).Handle);

				// StartCreateInstance and FinishCreateInstance must get the same signature string
				// and the same arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", GetType (), __args);
				// SetHandle runs between the two steps, which binds the Java object to this peer
				// before construction completes. TransferLocalRef gives the peer ownership of the
				// returned local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this, __args);
			} finally {
				// __args holds only raw handles copied out of the wrappers. Keeping each wrapper
				// reachable until here stops a collection during the JNI calls from releasing the
				// Java objects those handles point to.
				global::System.GC.KeepAlive (legacyIdentityBaseStorageProvider);
				global::System.GC.KeepAlive (legacyPushBaseStorageProvider);
				global::System.GC.KeepAlive (identityStorageProvider);
				global::System.GC.KeepAlive (identityManagerProvider);
				global::System.GC.KeepAlive (pushDeviceIdStorageProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyIdentityStorageFactory']/method[@name='create' and count(parameter)=5 and parameter[1][@type='javax.inject.Provider'] and parameter[2][@type='javax.inject.Provider'] and parameter[3][@type='javax.inject.Provider'] and parameter[4][@type='javax.inject.Provider'] and parameter[5][@type='javax.inject.Provider']]"
		[Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoStorageModule_ProvideLegacyIdentityStorageFactory;", "")]
		public unsafe static global::Syravo.Core.SyravoStorageModule_ProvideLegacyIdentityStorageFactory Create (global::Javax.Inject.IProvider legacyIdentityBaseStorageProvider, global::Javax.Inject.IProvider legacyPushBaseStorageProvider, global::Javax.Inject.IProvider identityStorageProvider, global::Javax.Inject.IProvider identityManagerProvider, global::Javax.Inject.IProvider pushDeviceIdStorageProvider)
		{
			// Calls the Java static create with the same five providers in the same order as the
			// constructor, and returns the factory Java builds, wrapped as this managed type.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// The packing rules match the constructor: every provider must be castable to
				// Java.Lang.Object, and null becomes a Java null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) legacyIdentityBaseStorageProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyIdentityBaseStorageProvider).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) legacyPushBaseStorageProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyPushBaseStorageProvider).Handle);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) identityStorageProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityStorageProvider).Handle);
				__args [3] = new JniArgumentValue (((global::Java.Lang.Object) identityManagerProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityManagerProvider).Handle);
				__args [4] = new JniArgumentValue (((global::Java.Lang.Object) pushDeviceIdStorageProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) pushDeviceIdStorageProvider).Handle);
				// The key is the Java method name and its full JNI signature joined by a dot. It
				// has to match the Register attribute above, or the static method lookup fails.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoStorageModule_ProvideLegacyIdentityStorageFactory;", __args);
				// GetObject takes ownership of the returned local reference and yields the managed
				// wrapper, using the handle-accepting constructor above.
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.SyravoStorageModule_ProvideLegacyIdentityStorageFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the five providers reachable until the static call has returned.
				global::System.GC.KeepAlive (legacyIdentityBaseStorageProvider);
				global::System.GC.KeepAlive (legacyPushBaseStorageProvider);
				global::System.GC.KeepAlive (identityStorageProvider);
				global::System.GC.KeepAlive (identityManagerProvider);
				global::System.GC.KeepAlive (pushDeviceIdStorageProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyIdentityStorageFactory']/method[@name='get' and count(parameter)=0]"
		[Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			// JNI key for the parameterless get that returns java.lang.Object, the Provider method
			// this factory exposes.
			const string __id = "get.()Ljava/lang/Object;";

			try {

				// An abstract call dispatches to the Java object's own get implementation. There
				// are no arguments, so null is passed.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The result is typed only as Java.Lang.Object, and callers must convert it to the
				// concrete Java type they expect.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyIdentityStorageFactory']/method[@name='provideLegacyIdentityStorage' and count(parameter)=5 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='java.lang.Object'] and parameter[4][@type='java.lang.Object'] and parameter[5][@type='java.lang.Object']]"
		[Register ("provideLegacyIdentityStorage", "(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public unsafe static global::Java.Lang.Object ProvideLegacyIdentityStorage (global::Java.Lang.Object legacyIdentityBaseStorage, global::Java.Lang.Object legacyPushBaseStorage, global::Java.Lang.Object identityStorage, global::Java.Lang.Object identityManager, global::Java.Lang.Object pushDeviceIdStorage)
		{
			// The arguments are plain Java.Lang.Object values, so unlike Create, no cast is needed
			// before reading each handle.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// The five slots follow the Java parameter order. For example, passing null as
				// identityManager puts IntPtr.Zero in slot 3, which Java receives as null.
				__args [0] = new JniArgumentValue (legacyIdentityBaseStorage == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyIdentityBaseStorage).Handle);
				__args [1] = new JniArgumentValue (legacyPushBaseStorage == null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyPushBaseStorage).Handle);
				__args [2] = new JniArgumentValue (identityStorage == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityStorage).Handle);
				__args [3] = new JniArgumentValue (identityManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) identityManager).Handle);
				__args [4] = new JniArgumentValue (pushDeviceIdStorage == null ? IntPtr.Zero : ((global::Java.Lang.Object) pushDeviceIdStorage).Handle);
				// A static Java call in which every parameter and the result are java.lang.Object
				// in the JNI signature.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("provideLegacyIdentityStorage.(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;", __args);
				// Wraps the returned reference as a plain Java.Lang.Object, and its Java class is
				// not checked here.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// All five arguments stay alive while their raw handles are in use.
				global::System.GC.KeepAlive (legacyIdentityBaseStorage);
				global::System.GC.KeepAlive (legacyPushBaseStorage);
				global::System.GC.KeepAlive (identityStorage);
				global::System.GC.KeepAlive (identityManager);
				global::System.GC.KeepAlive (pushDeviceIdStorage);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyPushBaseStorageFactory']"
	[Register("syravo/core/SyravoStorageModule_ProvideLegacyPushBaseStorageFactory", DoNotGenerateAcw = true)]
	public sealed class SyravoStorageModule_ProvideLegacyPushBaseStorageFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory
	{
		/// <summary>
		/// Member table for this factory, keyed by its Java class name. The constructor, Create,
		/// Get and ProvideLegacyPushBaseStorage all look up their methods here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/SyravoStorageModule_ProvideLegacyPushBaseStorageFactory", typeof (SyravoStorageModule_ProvideLegacyPushBaseStorageFactory));

		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Activation constructor for wrapping a Java reference. GetObject in Create builds this
		/// type through it.
		/// </summary>
		internal SyravoStorageModule_ProvideLegacyPushBaseStorageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyPushBaseStorageFactory']/constructor[@name='SyravoStorageModule_ProvideLegacyPushBaseStorageFactory' and count(parameter)=2 and parameter[1][@type='javax.inject.Provider'] and parameter[2][@type='javax.inject.Provider']]"
		[Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe SyravoStorageModule_ProvideLegacyPushBaseStorageFactory (global::Javax.Inject.IProvider contextProvider, global::Javax.Inject.IProvider serializerProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If this peer already has a handle, no Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// The finally releases the providers only after construction ends, even if it throws.
			try {
				// Two slots: contextProvider at index 0 and serializerProvider at index 1,
				// matching the two Provider parameters of the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each provider must be castable to Java.Lang.Object to read its handle, and null
				// is passed as a Java null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) contextProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) serializerProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) serializerProvider).Handle);

				// Start, SetHandle and Finish must stay in this order and share the same signature
				// and arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this, __args);
			} finally {
				// __args holds these providers' handles as raw pointers, so the wrappers are kept
				// alive until construction is done.
				global::System.GC.KeepAlive (contextProvider);
				global::System.GC.KeepAlive (serializerProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyPushBaseStorageFactory']/method[@name='create' and count(parameter)=2 and parameter[1][@type='javax.inject.Provider'] and parameter[2][@type='javax.inject.Provider']]"
		[Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoStorageModule_ProvideLegacyPushBaseStorageFactory;", "")]
		public unsafe static global::Syravo.Core.SyravoStorageModule_ProvideLegacyPushBaseStorageFactory Create (global::Javax.Inject.IProvider contextProvider, global::Javax.Inject.IProvider serializerProvider)
		{
			// Static counterpart of the constructor, taking the same two providers in the same
			// order.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) contextProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) serializerProvider) == null ? IntPtr.Zero : ((global::Java.Lang.Object) serializerProvider).Handle);
				// The key joins the Java method name and its JNI signature with a dot, matching
				// the Register attribute.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoStorageModule_ProvideLegacyPushBaseStorageFactory;", __args);
				// GetObject takes ownership of the returned local reference and wraps it as this
				// factory type.
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.SyravoStorageModule_ProvideLegacyPushBaseStorageFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (contextProvider);
				global::System.GC.KeepAlive (serializerProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyPushBaseStorageFactory']/method[@name='get' and count(parameter)=0]"
		[Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			// Key for the parameterless get that returns java.lang.Object.
			const string __id = "get.()Ljava/lang/Object;";

			try {

				// Abstract dispatch runs the Java object's own get, and no arguments are passed.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The result comes back as a plain Java.Lang.Object, for the caller to convert.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_ProvideLegacyPushBaseStorageFactory']/method[@name='provideLegacyPushBaseStorage' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.Object']]"
		[Register ("provideLegacyPushBaseStorage", "(Landroid/content/Context;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public unsafe static global::Java.Lang.Object ProvideLegacyPushBaseStorage (global::Android.Content.Context context, global::Java.Lang.Object serializer)
		{
			// Unlike Create, this takes the context and serializer values themselves rather than
			// providers for them.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The Android Context is passed by its Java handle, and a null context becomes a
				// Java null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// serializer is already a Java.Lang.Object, so its handle is read without a cast.
				__args [1] = new JniArgumentValue (serializer == null ? IntPtr.Zero : serializer.Handle);
				// The JNI signature types the first parameter as android.content.Context, and
				// types the second and the result as java.lang.Object.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("provideLegacyPushBaseStorage.(Landroid/content/Context;Ljava/lang/Object;)Ljava/lang/Object;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both arguments stay reachable until the static call returns.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (serializer);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_Proxy']"
	[Register("syravo/core/SyravoStorageModule_Proxy", DoNotGenerateAcw = true)]
	public sealed class SyravoStorageModule_Proxy : global::Java.Lang.Object
	{
		/// <summary>
		/// Member table for the proxy class. This binding has no public constructor, so instances
		/// come only from wrapping an existing handle.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/SyravoStorageModule_Proxy", typeof (SyravoStorageModule_Proxy));

		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Wraps a Java reference that already exists. transfer decides whether the peer owns it.
		/// </summary>
		internal SyravoStorageModule_Proxy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoStorageModule_Proxy']/method[@name='newInstance' and count(parameter)=0]"
		[Register ("newInstance", "()Ljava/lang/Object;", "")]
		public unsafe static global::Java.Lang.Object NewInstance ()
		{
			// A static call with no parameters, so null is passed instead of an argument array.
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod ("newInstance.()Ljava/lang/Object;", null);
				// The Java result is wrapped as a plain Java.Lang.Object, and callers convert it
				// to the type they need.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandler']"
	[Register ("syravo/core/ActionHandler", "", "Syravo.Core.IActionHandlerInvoker")]
	public interface IActionHandler : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandler']/method[@name='getActionDescription' and count(parameter)=0]"
		global::Syravo.Core.ActionDescription ActionDescription {
			// Binds the getter to Java getActionDescription. The third string names the invoker
			// method that connects Java calls to a C# implementation of this interface, so it must
			// stay in step with the invoker type.
			[Register ("getActionDescription", "()Lsyravo/core/ActionDescription;", "GetGetActionDescriptionHandler:Syravo.Core.IActionHandlerInvoker, IxleLio.Android.Support")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandler']/method[@name='getPriority' and count(parameter)=0]"
		int Priority {
			// getPriority returns a Java int, exposed here as a read-only C# int property.
			[Register ("getPriority", "()I", "GetGetPriorityHandler:Syravo.Core.IActionHandlerInvoker, IxleLio.Android.Support")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandler']/method[@name='canHandle' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("canHandle", "(Ljava/lang/String;)Z", "GetCanHandle_Ljava_lang_String_Handler:Syravo.Core.IActionHandlerInvoker, IxleLio.Android.Support")]
		bool CanHandle (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandler']/method[@name='handle' and count(parameter)=2 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;'] and parameter[2][@type='android.content.Context']]"
		[Register ("handle", "(Ljava/util/Map;Landroid/content/Context;)V", "GetHandle_Ljava_util_Map_Landroid_content_Context_Handler:Syravo.Core.IActionHandlerInvoker, IxleLio.Android.Support")]
		void Handle (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0, global::Android.Content.Context p1);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandlerRegistry']"
	[Register ("syravo/core/ActionHandlerRegistry", "", "Syravo.Core.IActionHandlerRegistryInvoker")]
	public interface IActionHandlerRegistry : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandlerRegistry']/method[@name='add' and count(parameter)=1 and parameter[1][@type='syravo.core.ActionHandler']]"
		[Register ("add", "(Lsyravo/core/ActionHandler;)V", "GetAdd_Lsyravo_core_ActionHandler_Handler:Syravo.Core.IActionHandlerRegistryInvoker, IxleLio.Android.Support")]
		void Add (global::Syravo.Core.IActionHandler p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandlerRegistry']/method[@name='clear' and count(parameter)=0]"
		[Register ("clear", "()V", "GetClearHandler:Syravo.Core.IActionHandlerRegistryInvoker, IxleLio.Android.Support")]
		void Clear ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandlerRegistry']/method[@name='handlerByAction' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("handlerByAction", "(Ljava/lang/String;)Lsyravo/core/ActionHandler;", "GetHandlerByAction_Ljava_lang_String_Handler:Syravo.Core.IActionHandlerRegistryInvoker, IxleLio.Android.Support")]
		global::Syravo.Core.IActionHandler HandlerByAction (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandlerRegistry']/method[@name='handlersByAction' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("handlersByAction", "(Ljava/lang/String;)Ljava/util/List;", "GetHandlersByAction_Ljava_lang_String_Handler:Syravo.Core.IActionHandlerRegistryInvoker, IxleLio.Android.Support")]
		global::System.Collections.Generic.IList<global::Syravo.Core.IActionHandler> HandlersByAction (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='ActionHandlerRegistry']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='syravo.core.ActionHandler']]"
		[Register ("remove", "(Lsyravo/core/ActionHandler;)V", "GetRemove_Lsyravo_core_ActionHandler_Handler:Syravo.Core.IActionHandlerRegistryInvoker, IxleLio.Android.Support")]
		void Remove (global::Syravo.Core.IActionHandler p0);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.core']/interface[@name='AuthenticationProvider']"
	[Register ("syravo/core/AuthenticationProvider", "", "Syravo.Core.IAuthenticationProviderInvoker")]
	public interface IAuthenticationProvider : IJavaObject, IDisposable, IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/interface[@name='AuthenticationProvider']/method[@name='getIdentity' and count(parameter)=0]"
		global::Syravo.Core.IIdentity Identity {
			// Binds getIdentity, whose syravo.core.Identity result is exposed as IIdentity. Only a
			// getter is declared, so the property is read-only.
			[Register ("getIdentity", "()Lsyravo/core/Identity;", "GetGetIdentityHandler:Syravo.Core.IAuthenticationProviderInvoker, IxleLio.Android.Support")]
			get;
		}

	}
}
