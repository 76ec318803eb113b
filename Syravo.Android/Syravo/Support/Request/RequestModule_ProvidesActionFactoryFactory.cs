/*
 * Binds the Java class syravo/support/request/RequestModule_ProvidesActionFactoryFactory, which
 * implements both the factory interface and javax.inject Provider. Its one operation, Get, asks
 * the Java object for its provided value and returns it as an untyped Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Request
{
	[Register ("syravo/support/request/RequestModule_ProvidesActionFactoryFactory", DoNotGenerateAcw = true)]
	public sealed class RequestModule_ProvidesActionFactoryFactory : Java.Lang.Object, Dagger.Internal.IFactory, Javax.Inject.IProvider
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/request/RequestModule_ProvidesActionFactoryFactory", typeof (RequestModule_ProvidesActionFactoryFactory));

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

		internal RequestModule_ProvidesActionFactoryFactory (nint javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe Java.Lang.Object Get ()
		{
			const string id = "get.()Ljava/lang/Object;";
			// InvokeAbstractObjectMethod dispatches virtually with no arguments. The returned
			// local reference is handed to the wrapper, and a zero result comes back as null.
			var result = _members.InstanceMethods.InvokeAbstractObjectMethod (id, this, null);
			return Java.Lang.Object.GetObject<Java.Lang.Object> (result.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
