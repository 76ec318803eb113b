/*
 * Wraps a Java factory object that implements the Dagger Factory and javax.inject Provider
 * interfaces, so managed code can ask it for the value it supplies. Get calls the Java get()
 * method through abstract dispatch and returns the result typed only as Java.Lang.Object, leaving
 * any cast to the caller. Instances come only from wrapping existing Java references, since the
 * only constructor is internal.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='SupportApplicationModule_ProvideMetadataFactory']"
	[global::Android.Runtime.Register ("syravo/support/SupportApplicationModule_ProvideMetadataFactory", DoNotGenerateAcw=true)]
	public sealed class SupportApplicationModule_ProvideMetadataFactory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {

		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/SupportApplicationModule_ProvideMetadataFactory", typeof (SupportApplicationModule_ProvideMetadataFactory));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		internal SupportApplicationModule_ProvideMetadataFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportApplicationModule_ProvideMetadataFactory']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			const string __id = "get.()Ljava/lang/Object;";
			// get() is declared in Java to return Object, so the wrapper cannot be typed more
			// narrowly here; a null Java result comes back as null, and the local reference passes
			// to the returned wrapper.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
