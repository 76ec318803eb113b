/*
 * Exposes a Java enum to .NET code and forwards each call across JNI through the shared _members
 * table. Instance returns the constant INSTANCE. Register sends a list of IEngine to Java and gets
 * back a string, and RetrieveEngineList takes such a string and returns a list of IEngine. Each
 * method turns its arguments into JNI local references, calls the Java method by name and
 * signature, wraps the returned reference, and deletes its own argument references in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;


namespace Syravo.Messaging {
	[global::Android.Runtime.Register ("syravo/messaging/EngineListRegistry", DoNotGenerateAcw=true)]
	public sealed class EngineListRegistry : global::Java.Lang.Enum {

		[Register ("INSTANCE")]
		public static global::Syravo.Messaging.EngineListRegistry Instance {
			get {
				// The static field read yields a local reference whose ownership passes to
				// GetObject, so nothing is released here.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineListRegistry> (_members.StaticFields.GetObjectValue ("INSTANCE.Lsyravo/messaging/EngineListRegistry;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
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

		internal EngineListRegistry (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("register", "(Ljava/util/List;)Ljava/lang/String;", "")]
		public unsafe string Register (global::System.Collections.Generic.IList<global::Syravo.Messaging.IEngine> engines)
		{
			// The id joins the Java method name and its JNI signature, and both must match the
			// Java method exactly or the lookup fails.
			const string __id = "register.(Ljava/util/List;)Ljava/lang/String;";
			// The managed list is copied into a Java list held by a local reference, which the
			// finally block deletes once the call returns.
			IntPtr native_engines = global::Android.Runtime.JavaList<global::Syravo.Messaging.IEngine>.ToLocalJniHandle (engines);	
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_engines);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_engines);
				// Keeps the managed list reachable until the Java call has finished with its copy.
				GC.KeepAlive (engines);
			}
		}

		[Register ("retrieveEngineList", "(Ljava/lang/String;)Ljava/util/List;", "")]
		public unsafe global::System.Collections.Generic.IList<global::Syravo.Messaging.IEngine> RetrieveEngineList (string registryKey)
		{
			const string __id = "retrieveEngineList.(Ljava/lang/String;)Ljava/util/List;";
			IntPtr native_registryKey = JNIEnv.NewString (registryKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_registryKey);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Ownership of the returned local reference moves to the wrapping list, so only
				// the argument string is deleted below.
				return global::Android.Runtime.JavaList<global::Syravo.Messaging.IEngine>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_registryKey);
			}
		}

		[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/messaging/EngineListRegistry;", "")]
		public static unsafe global::Syravo.Messaging.EngineListRegistry ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/messaging/EngineListRegistry;";
			// The name is resolved by the Java enum's static valueOf, which accepts only the exact
			// name of a declared constant.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineListRegistry> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[Register ("values", "()[Lsyravo/messaging/EngineListRegistry;", "")]
		public static unsafe global::Syravo.Messaging.EngineListRegistry[] Values ()
		{
			const string __id = "values.()[Lsyravo/messaging/EngineListRegistry;";
			try {
				// A static call with no arguments passes null for the argument array, and the
				// returned Java array is converted to a managed array of this type.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return (global::Syravo.Messaging.EngineListRegistry[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Messaging.EngineListRegistry));
			} finally {
			}
		}

		/// <summary>
		/// Binds the JNI class name to this managed type, and every property and method above
		/// reaches Java through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/EngineListRegistry", typeof (EngineListRegistry));
	}
}
