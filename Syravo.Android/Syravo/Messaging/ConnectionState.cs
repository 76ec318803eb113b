/*
 * Mirrors the Java enum syravo/messaging/ConnectionState as a managed type. Each of its six static
 * properties fetches the matching Java constant over JNI whenever it is read. ValueOf and Values
 * call the enum's static Java methods, to look a constant up by name or to list them all. All of
 * these calls share one lookup table bound to the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']"
	[global::Android.Runtime.Register ("syravo/messaging/ConnectionState", DoNotGenerateAcw=true)]
	public sealed class ConnectionState : global::Java.Lang.Enum
	{

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']/field[@name='CONNECTED']"
		[Register ("CONNECTED")]
		public static global::Syravo.Messaging.ConnectionState Connected {
			get {
				// Every read fetches the CONNECTED static field and wraps the returned local
				// reference, taking ownership so that it is released. Nothing is cached on the
				// managed side, and the ! only asserts non-null to the compiler.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState> (_members.StaticFields.GetObjectValue ("CONNECTED.Lsyravo/messaging/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']/field[@name='CONNECTING']"
		[Register ("CONNECTING")]
		public static global::Syravo.Messaging.ConnectionState Connecting {
			get {
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState> (_members.StaticFields.GetObjectValue ("CONNECTING.Lsyravo/messaging/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']/field[@name='DISCONNECTED']"
		[Register ("DISCONNECTED")]
		public static global::Syravo.Messaging.ConnectionState Disconnected {
			get {
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState> (_members.StaticFields.GetObjectValue ("DISCONNECTED.Lsyravo/messaging/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']/field[@name='FAILED']"
		[Register ("FAILED")]
		public static global::Syravo.Messaging.ConnectionState Failed {
			get {
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState> (_members.StaticFields.GetObjectValue ("FAILED.Lsyravo/messaging/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']/field[@name='RECONNECTING']"
		[Register ("RECONNECTING")]
		public static global::Syravo.Messaging.ConnectionState Reconnecting {
			get {
				// The field name and type descriptor in the lookup string must match the Java
				// declaration. A mismatch makes the field lookup fail on first access.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState> (_members.StaticFields.GetObjectValue ("RECONNECTING.Lsyravo/messaging/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']/field[@name='UNREACHABLE']"
		[Register ("UNREACHABLE")]
		public static global::Syravo.Messaging.ConnectionState Unreachable {
			get {
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState> (_members.StaticFields.GetObjectValue ("UNREACHABLE.Lsyravo/messaging/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Shared lookup table for ConnectionState. The constant properties above read it, and
		/// static initialization ensures it is set before their first use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ConnectionState", typeof (ConnectionState));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares this Java class, and ThresholdType below, with an instance's actual
		/// type when it decides how calls are dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so code outside this assembly cannot create states. Instances come from
		/// wrapping references that Java returns.
		/// </summary>
		internal ConnectionState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/messaging/ConnectionState;", "")]
		public static unsafe global::Syravo.Messaging.ConnectionState ValueOf (string name)
		{
			// The name becomes a local Java string that is freed in finally. Java's valueOf
			// matches exact constant names: ValueOf("FAILED") gives the same constant as Failed,
			// while "failed" matches nothing and the Java call throws IllegalArgumentException.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsyravo/messaging/ConnectionState;", __args);
				// Unlike Duration.ValueOf, this result is asserted non-null with !.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ConnectionState']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lsyravo/messaging/ConnectionState;", "")]
		public new static unsafe global::Syravo.Messaging.ConnectionState[] Values ()
		{
			// Returns a managed copy of values(), one element per Java constant. The order follows
			// the Java declaration, which need not match the alphabetical order of the properties
			// above.
			return (global::Syravo.Messaging.ConnectionState[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lsyravo/messaging/ConnectionState;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Messaging.ConnectionState));
		}
	}
}
