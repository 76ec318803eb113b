/*
 * Binds the Java class syravo/support/request/RequestModule_ProvidesComponentListenerFactory,
 * which is both a factory and a javax.inject Provider. The instance method Get returns the
 * provided object. The static ProvidesComponentListener passes three objects, named persistence,
 * attachment downloader and updates component, to the Java method of that name and wraps the
 * untyped result.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Request
{
	[Register ("syravo/support/request/RequestModule_ProvidesComponentListenerFactory", DoNotGenerateAcw = true)]
	public sealed class RequestModule_ProvidesComponentListenerFactory : Java.Lang.Object, Dagger.Internal.IFactory, Javax.Inject.IProvider
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/request/RequestModule_ProvidesComponentListenerFactory", typeof (RequestModule_ProvidesComponentListenerFactory));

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

		internal RequestModule_ProvidesComponentListenerFactory (nint javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe Java.Lang.Object Get ()
		{
			const string id = "get.()Ljava/lang/Object;";
			// Virtual dispatch means the Java object's own get implementation supplies the value.
			var result = _members.InstanceMethods.InvokeAbstractObjectMethod (id, this, null);
			return Java.Lang.Object.GetObject<Java.Lang.Object> (result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("providesComponentListener", "(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe Java.Lang.Object ProvidesComponentListener (Java.Lang.Object persistence, Java.Lang.Object attachmentDownloader, Java.Lang.Object updatesComponent)
		{
			// The id combines the Java method name and its JNI signature, and the peer table uses
			// it to find and cache the static method ID.
			const string id = "providesComponentListener.(Ljava/lang/Object;Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [3];
				// Each argument is sent by its handle, and a null argument becomes a zero handle
				// that Java sees as null. The three slots keep the parameter order the Java
				// signature expects.
				args [0] = new JniArgumentValue (persistence == null ? IntPtr.Zero : persistence.Handle);
				args [1] = new JniArgumentValue (attachmentDownloader == null ? IntPtr.Zero : attachmentDownloader.Handle);
				args [2] = new JniArgumentValue (updatesComponent == null ? IntPtr.Zero : updatesComponent.Handle);
				var result = _members.StaticMethods.InvokeObjectMethod (id, args);
				return Java.Lang.Object.GetObject<Java.Lang.Object> (result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeping the three wrappers alive until the JNI call has returned stops their
				// handles from being released while Java still uses them.
				GC.KeepAlive (persistence);
				GC.KeepAlive (attachmentDownloader);
				GC.KeepAlive (updatesComponent);
			}
		}
	}
}
