/*
 * Binds the Java class syravo/support/requestlist/RequestListModule_PresenterFactory, a factory
 * and javax.inject Provider built from a view provider and a model provider. Instances come from
 * the public constructor or the static Create, and both pass the providers' handles to Java. Get
 * returns the provided object. The static Presenter calls the Java method of that name with a view
 * and a model and wraps the untyped result.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist
{
	[Register ("syravo/support/requestlist/RequestListModule_PresenterFactory", DoNotGenerateAcw = true)]
	public sealed class RequestListModule_PresenterFactory : Java.Lang.Object, Dagger.Internal.IFactory, Javax.Inject.IProvider
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestListModule_PresenterFactory", typeof (RequestListModule_PresenterFactory));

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

		internal RequestListModule_PresenterFactory (nint javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe RequestListModule_PresenterFactory (Javax.Inject.IProvider viewProvider, Javax.Inject.IProvider modelProvider)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Ljavax/inject/Provider;Ljavax/inject/Provider;)V";

			// If a Java instance is already attached, construction stops here so a second Java
			// object is not made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				// Each IProvider is cast to Java.Lang.Object to reach its handle, so a provider
				// that is not a Java.Lang.Object fails this cast with InvalidCastException. Null
				// providers become zero handles.
				args [0] = new JniArgumentValue (viewProvider == null ? IntPtr.Zero : ((Java.Lang.Object) viewProvider).Handle);
				args [1] = new JniArgumentValue (modelProvider == null ? IntPtr.Zero : ((Java.Lang.Object) modelProvider).Handle);
				// The same argument array is passed to both create steps so the Java constructor
				// receives the two providers.
				var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (signature, this, args);
			} finally {
				// The providers stay reachable until both create steps have finished using their
				// handles.
				GC.KeepAlive (viewProvider);
				GC.KeepAlive (modelProvider);
			}
		}

		[Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/support/requestlist/RequestListModule_PresenterFactory;", "")]
		public static unsafe RequestListModule_PresenterFactory Create (Javax.Inject.IProvider viewProvider, Javax.Inject.IProvider modelProvider)
		{
			// Calls the static Java create method instead of the constructor; the Java side
			// decides how the instance is made.
			const string id = "create.(Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/support/requestlist/RequestListModule_PresenterFactory;";
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				args [0] = new JniArgumentValue (viewProvider == null ? IntPtr.Zero : ((Java.Lang.Object) viewProvider).Handle);
				args [1] = new JniArgumentValue (modelProvider == null ? IntPtr.Zero : ((Java.Lang.Object) modelProvider).Handle);
				var result = _members.StaticMethods.InvokeObjectMethod (id, args);
				// The result is wrapped as RequestListModule_PresenterFactory with ownership of
				// the local reference; a zero result becomes null.
				return Java.Lang.Object.GetObject<RequestListModule_PresenterFactory> (result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (viewProvider);
				GC.KeepAlive (modelProvider);
			}
		}

		[Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe Java.Lang.Object Get ()
		{
			const string id = "get.()Ljava/lang/Object;";
			// Returns whatever the Java get implementation produces, typed only as
			// Java.Lang.Object.
			var result = _members.InstanceMethods.InvokeAbstractObjectMethod (id, this, null);
			return Java.Lang.Object.GetObject<Java.Lang.Object> (result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("presenter", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe Java.Lang.Object Presenter (Java.Lang.Object view, Java.Lang.Object model)
		{
			// Static call keyed by name and signature. view and model go in that order as handles,
			// with null sent as zero.
			const string id = "presenter.(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				args [0] = new JniArgumentValue (view == null ? IntPtr.Zero : view.Handle);
				args [1] = new JniArgumentValue (model == null ? IntPtr.Zero : model.Handle);
				var result = _members.StaticMethods.InvokeObjectMethod (id, args);
				return Java.Lang.Object.GetObject<Java.Lang.Object> (result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps view and model reachable until the static call returns, so their handles
				// remain valid during it.
				GC.KeepAlive (view);
				GC.KeepAlive (model);
			}
		}
	}
}
