/*
 * Binds the Java enum syravo/chat/PreChatFormFieldStatus to a sealed managed class whose constants
 * are read from Java static fields on demand rather than stored. All JNI access goes through the
 * single static _members table, which finds members by "name.signature" strings. ValueOf and
 * Values call the Java enum's static methods and wrap the returned references. The only
 * constructor is internal and wraps a reference that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='PreChatFormFieldStatus']"
	[global::Android.Runtime.Register ("syravo/chat/PreChatFormFieldStatus", DoNotGenerateAcw=true)]
	public sealed partial class PreChatFormFieldStatus : global::Java.Lang.Enum {

		/// <summary>
		/// Key to every field read and method call below; the class name must match the Java one
		/// exactly, slashes included.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/PreChatFormFieldStatus", typeof (PreChatFormFieldStatus));

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='PreChatFormFieldStatus']/field[@name='HIDDEN']"
		[Register ("HIDDEN")]
		public static global::Syravo.Chat.PreChatFormFieldStatus Hidden {
			get {
				const string __id = "HIDDEN.Lsyravo/chat/PreChatFormFieldStatus;";
				// Each access reads the Java static field through JNI again; nothing is cached on
				// the managed side.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef hands the local reference from the field read to the wrapper,
				// so the caller has nothing to free.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='PreChatFormFieldStatus']/field[@name='OPTIONAL']"
		[Register ("OPTIONAL")]
		public static global::Syravo.Chat.PreChatFormFieldStatus Optional {
			get {
				const string __id = "OPTIONAL.Lsyravo/chat/PreChatFormFieldStatus;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='PreChatFormFieldStatus']/field[@name='REQUIRED']"
		[Register ("REQUIRED")]
		public static global::Syravo.Chat.PreChatFormFieldStatus Required {
			get {
				const string __id = "REQUIRED.Lsyravo/chat/PreChatFormFieldStatus;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}
		/// <summary>
		/// Handle of the Java class object held by _members, for code that needs the raw class in
		/// JNI calls.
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
		/// Used by the runtime when wrapping a Java reference; transfer says whether this wrapper
		/// takes over that reference.
		/// </summary>
		internal PreChatFormFieldStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='PreChatFormFieldStatus']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/chat/PreChatFormFieldStatus;", "")]
		public static unsafe global::Syravo.Chat.PreChatFormFieldStatus ValueOf (string name)
		{
			// The managed string is copied into a new Java string whose local reference must be
			// freed. The finally block frees it even when the call throws, for example when Java's
			// valueOf rejects an unknown name.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The id joins the Java method name and its JNI signature with a dot; any mismatch
				// with the Java class fails when the method is looked up.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsyravo/chat/PreChatFormFieldStatus;", __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='PreChatFormFieldStatus']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lsyravo/chat/PreChatFormFieldStatus;", "")]
		public static unsafe global::Syravo.Chat.PreChatFormFieldStatus[] Values ()
		{
			const string __id = "values.()[Lsyravo/chat/PreChatFormFieldStatus;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray copies the Java array into a managed array of wrappers and takes over the
			// returned local reference.
			return (global::Syravo.Chat.PreChatFormFieldStatus[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Chat.PreChatFormFieldStatus));
		}
	}
}
