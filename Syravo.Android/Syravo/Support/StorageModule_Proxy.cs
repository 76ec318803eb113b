/*
 * Wraps the JVM class syravo/support/StorageModule_Proxy for managed code. One static peer-members
 * object supplies the class handle and managed type that the binding runtime reads. NewInstance
 * calls the class's static Java factory and wraps the result.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Syravo.Support;

namespace Syravo.Support {
	/// <summary>
	/// Proxy to the Syravo StorageModule object on the JVM.</summary>
	[global::Android.Runtime.Register ("syravo/support/StorageModule_Proxy", DoNotGenerateAcw=true)]
	public sealed class StorageModule_Proxy : global::Java.Lang.Object {
		/// <summary>
		/// Resolves the JNI class handle through the shared peer members, so ThresholdClass needs
		/// no separate lookup.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides who releases that handle.
		/// </summary>
		internal StorageModule_Proxy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("newInstance", "()Ljava/lang/Object;", "")]
		public unsafe static Java.Lang.Object NewInstance ()
		{
			// Invokes the static method by its name and JNI signature with no arguments;
			// TransferLocalRef hands the returned local reference to the wrapper.
			return Java.Lang.Object.GetObject<Java.Lang.Object> (_members.StaticMethods.InvokeObjectMethod ("newInstance.()Ljava/lang/Object;", null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Created once per type; every member lookup here reads it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/support/StorageModule_Proxy", typeof (StorageModule_Proxy));
	}
}
