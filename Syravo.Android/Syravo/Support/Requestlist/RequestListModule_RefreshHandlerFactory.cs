/*
 * Binds the Java class syravo/support/requestlist/RequestListModule_RefreshHandlerFactory, a
 * factory and javax.inject Provider built from a single presenter provider. Instances come from
 * the public constructor or the static Create, both of which pass that provider's handle to Java.
 * Get returns the provided object. The static RefreshHandler calls the Java method of that name
 * with a presenter object and wraps the untyped result.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist
{
	[Register ("syravo/support/requestlist/RequestListModule_RefreshHandlerFactory", DoNotGenerateAcw = true)]
	public sealed class RequestListModule_RefreshHandlerFactory : Java.Lang.Object, Dagger.Internal.IFactory, Javax.Inject.IProvider
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestListModule_RefreshHandlerFactory", typeof (RequestListModule_RefreshHandlerFactory));

		internal static nint class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal RequestListModule_RefreshHandlerFactory (nint javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Ljavax/inject/Provider;)V", "")]
		public unsafe RequestListModule_RefreshHandlerFactory (Javax.Inject.IProvider presenterProvider)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Ljavax/inject/Provider;)V";

			// A nonzero handle means a Java instance is already attached, so the constructor
			// returns without creating another.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				// The provider is cast to Java.Lang.Object to get its handle. A null provider is
				// sent as a zero handle, and a non-Java implementation fails the cast.
				args [0] = new JniArgumentValue (presenterProvider == null ? IntPtr.Zero : ((Java.Lang.Object) presenterProvider).Handle);
				var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (signature, this, args);
			} finally {
				GC.KeepAlive (presenterProvider);
			}
		}

		[Register ("create", "(Ljavax/inject/Provider;)Lsyravo/support/requestlist/RequestListModule_RefreshHandlerFactory;", "")]
		public static unsafe RequestListModule_RefreshHandlerFactory Create (Javax.Inject.IProvider presenterProvider)
		{
			const string id = "create.(Ljavax/inject/Provider;)Lsyravo/support/requestlist/RequestListModule_RefreshHandlerFactory;";
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (presenterProvider == null ? IntPtr.Zero : ((Java.Lang.Object) presenterProvider).Handle);
				var result = _members.StaticMethods.InvokeObjectMethod (id, args);
				// The returned local reference is wrapped as the typed factory, and a zero result
				// yields null.
				return Java.Lang.Object.GetObject<RequestListModule_RefreshHandlerFactory> (result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (presenterProvider);
			}
		}

		[Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe Java.Lang.Object Get ()
		{
			const string id = "get.()Ljava/lang/Object;";
			// Virtual call with no arguments; the result carries no static type beyond
			// Java.Lang.Object.
			var result = _members.InstanceMethods.InvokeAbstractObjectMethod (id, this, null);
			return Java.Lang.Object.GetObject<Java.Lang.Object> (result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("refreshHandler", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe Java.Lang.Object RefreshHandler (Java.Lang.Object presenter)
		{
			// Passes one presenter object to the Java refreshHandler method, with null sent as a
			// zero handle.
			const string id = "refreshHandler.(Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (presenter == null ? IntPtr.Zero : presenter.Handle);
				var result = _members.StaticMethods.InvokeObjectMethod (id, args);
				return Java.Lang.Object.GetObject<Java.Lang.Object> (result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds the presenter wrapper alive until the JNI call is done, so its handle is
				// not released mid-call.
				GC.KeepAlive (presenter);
			}
		}
	}
}
