/*
 * Binds the Java enum syravo/chat/PushData$Type as a class nested in the partial PushData class.
 * Its constants End and Message are read from Java static fields on each access. The "$" in the
 * JNI names is the JNI form for a nested Java class. ValueOf and Values call the enum's static
 * methods through the shared _members table and wrap the returned references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	public sealed partial class PushData {

		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/class[@name='PushData.Type']"
		[global::Android.Runtime.Register ("syravo/chat/PushData$Type", DoNotGenerateAcw=true)]
		public sealed partial class Type : global::Java.Lang.Enum {
			/// <summary>
			/// The class name keeps the "$" separator because that is how JNI names nested classes.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/PushData$Type", typeof (PushData.Type));

			// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/class[@name='PushData.Type']/field[@name='END']"
			[Register ("END")]
			public static global::Syravo.Chat.PushData.Type End {
				get {
					// A static field id is the field name, a dot, then its JNI type descriptor,
					// here an object of this nested enum.
					const string __id = "END.Lsyravo/chat/PushData$Type;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// The wrapper takes over the local reference from the field read, so nothing
					// is left to free.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PushData.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/class[@name='PushData.Type']/field[@name='MESSAGE']"
			[Register ("MESSAGE")]
			public static global::Syravo.Chat.PushData.Type Message {
				get {
					const string __id = "MESSAGE.Lsyravo/chat/PushData$Type;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PushData.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handle of the Java enum class from _members.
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

			/// <summary>
			/// Runtime-only constructor; enum values come from Java, not from managed construction.
			/// </summary>
			internal Type (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/class[@name='PushData.Type']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/chat/PushData$Type;", "")]
			public static unsafe global::Syravo.Chat.PushData.Type ValueOf (string name)
			{
				// Java copy of the name, freed in the finally block whether or not valueOf
				// succeeds.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Invokes the static Java valueOf with the single string argument packed into
					// the stack buffer.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsyravo/chat/PushData$Type;", __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PushData.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/class[@name='PushData.Type']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lsyravo/chat/PushData$Type;", "")]
			public static unsafe global::Syravo.Chat.PushData.Type[] Values ()
			{
				const string __id = "values.()[Lsyravo/chat/PushData$Type;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the returned Java array into a managed array of wrappers and takes over
				// its local reference.
				return (global::Syravo.Chat.PushData.Type[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Chat.PushData.Type));
			}
		}
	}
}
