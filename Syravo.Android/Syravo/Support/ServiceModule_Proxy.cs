/*
 * Binds the Java class syravo/support/ServiceModule_Proxy to a managed peer so C# code can call
 * its static newInstance through JNI; one shared peer-member table supplies the class handle,
 * managed type and method lookup.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	[Register("syravo/support/ServiceModule_Proxy", DoNotGenerateAcw = true)]
	public sealed class ServiceModule_Proxy : Java.Lang.Object
	{
		private static readonly JniPeerMembers _members = new XAPeerMembers("syravo/support/ServiceModule_Proxy", typeof(ServiceModule_Proxy));

		internal static nint class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		protected override nint ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this peer takes over that
		/// handle.
		/// </summary>
		internal ServiceModule_Proxy(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register("newInstance", "()Ljava/lang/Object;", "")]
		public static unsafe Java.Lang.Object NewInstance()
		{
            // The lookup key joins the method name and JNI signature, and TransferLocalRef lets
            // GetObject take ownership of the returned local reference.
            return GetObject<Java.Lang.Object>(_members.StaticMethods.InvokeObjectMethod("newInstance.()Ljava/lang/Object;", null).Handle, JniHandleOwnership.TransferLocalRef);
        }

    }
}
