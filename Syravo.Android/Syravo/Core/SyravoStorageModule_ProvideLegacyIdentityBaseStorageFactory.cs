/*
 * Lets managed code create and use a Java Dagger factory built from two javax.inject.Provider
 * handles, a context provider and then a serializer provider. The constructor and Create both pass
 * those two handles in that order, and Get asks the Java instance for its object.
 * ProvideLegacyIdentityBaseStorage instead calls a static Java method directly with a Context and
 * a serializer. The shared _members table resolves each Java member by "name.signature", and every
 * call keeps its arguments reachable until JNI returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	/// <java-name>
	/// syravo/core/SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory
	/// </java-name>
	[global::Android.Runtime.Register ("syravo/core/SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory", DoNotGenerateAcw=true)]
	public sealed class SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
		/// <summary>
		/// Class handle from _members; hides the inherited member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification="Not required")]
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
		/// Wraps an existing Java reference, taking it over or not as transfer says, without
		/// creating a Java object.
		/// </summary>
		internal SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The Java class name given here must match Java exactly, because every member string
		/// below is looked up on this class.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/core/SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory", typeof (SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory));

		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory (global::Javax.Inject.IProvider contextProvider, global::Javax.Inject.IProvider serializerProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already-attached peer means the Java object exists, for example when Java created
			// it, so no second one is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Two slots, matching the two Provider parameters of the Java constructor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot 0 must be the context provider and slot 1 the serializer provider: both
				// share the Provider type, so swapping them still matches the signature. A null
				// provider becomes a Java null, and one not derived from Java.Lang.Object throws
				// InvalidCastException on the cast.
				__args [0] = new JniArgumentValue ((contextProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				__args [1] = new JniArgumentValue ((serializerProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializerProvider).Handle);
				// Allocates the Java object without running its constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this.GetType (), __args);
				// This wrapper owns the reference before the constructor runs, so any callback
				// from it finds this managed object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the allocated object.
				_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;Ljavax/inject/Provider;)V", this, __args);
			} finally {
				// Both providers stay reachable until the JNI calls have returned, even if they
				// throw.
				GC.KeepAlive (contextProvider);
				GC.KeepAlive (serializerProvider);
			}
		}

		/// <summary>
		/// Static Java factory taking the same two providers in the same order; the returned object
		/// is only wrapped.
		/// </summary>
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory;", "")]
		public static unsafe global::Syravo.Core.SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory Create (global::Javax.Inject.IProvider contextProvider, global::Javax.Inject.IProvider serializerProvider)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (contextProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				__args [1] = new JniArgumentValue (serializerProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) serializerProvider).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/core/SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory;", __args);
				// Takes ownership of the returned reference; a null Java result gives null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.SyravoStorageModule_ProvideLegacyIdentityBaseStorageFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (contextProvider);
				GC.KeepAlive (serializerProvider);
			}
		}

		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			const string __id = "get.()Ljava/lang/Object;";

			// Calls the Java get() on this instance with no arguments, through its own Java class.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Result is a plain Java.Lang.Object; convert it with a Java-aware cast such as
			// JavaCast to reach a specific type.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Takes a resolved Context and serializer instead of providers; the serializer is a plain
		/// Object in the Java signature, as is the return value.
		/// </summary>
		[global::Android.Runtime.Register ("provideLegacyIdentityBaseStorage", "(Landroid/content/Context;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ProvideLegacyIdentityBaseStorage (global::Android.Content.Context context, global::Java.Lang.Object serializer)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Context is cast to Java.Lang.Object to read its handle; null maps to a Java
				// null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (serializer == null ? IntPtr.Zero : serializer.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("provideLegacyIdentityBaseStorage.(Landroid/content/Context;Ljava/lang/Object;)Ljava/lang/Object;", __args);
				// Wraps and owns the returned reference, or gives null when Java returned null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps both arguments reachable until the static call returns or throws.
				GC.KeepAlive (context);
				GC.KeepAlive (serializer);
			}
		}

	}
}
