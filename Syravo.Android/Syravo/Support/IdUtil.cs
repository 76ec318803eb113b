/*
 * Binds a concrete Java utility class whose two static methods produce new identifiers, one as a
 * long and one as a string. Static calls go through the shared peer members, keyed by method name
 * and JNI signature, and the results are converted to managed values.
 */
using System;
using Android.Runtime;

namespace Syravo.Support
{

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='IdUtil']"
	[global::Android.Runtime.Register ("syravo/support/IdUtil", DoNotGenerateAcw=true)]
	public class IdUtil : global::Java.Lang.Object {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/IdUtil", typeof (IdUtil));

		/// <summary>
		/// Unlike in the invokers, the class reference here is static and shared, taken from the
		/// peer members.
		/// </summary>
		internal static IntPtr class_ref {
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

		protected IdUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support']/class[@name='IdUtil']/constructor[@name='IdUtil' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe IdUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, so no second Java instance
			// is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creation takes two steps: allocate the Java object and bind its local reference
				// to this wrapper, then run the Java no-argument constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='IdUtil']/method[@name='newLongId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("newLongId", "()J", "")]
		public static unsafe long NewLongId ()
		{
			// The key is the method name, a dot, then the JNI signature, where J marks a long
			// return.
			const string __id = "newLongId.()J";
			try {
				var __rm = _members.StaticMethods.InvokeInt64Method(__id, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='IdUtil']/method[@name='newStringId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("newStringId", "()Ljava/lang/String;", "")]
		public static unsafe string NewStringId ()
		{
			const string __id = "newStringId.()Ljava/lang/String;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
				// The returned Java string is copied into a managed string and its local reference
				// is released.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
