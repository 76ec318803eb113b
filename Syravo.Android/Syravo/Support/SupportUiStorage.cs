/*
 * Wraps a Java key-value storage object: Write stores a Java object under a string key, and Read
 * fetches one back given the key and a java.lang.reflect.Type argument. Each managed call converts
 * the key to a temporary Java string, passes object arguments as raw handles, and deletes the
 * string afterwards. The static n_ callbacks run the reverse path: when Java calls read or write
 * on an instance backed by a managed subclass, they turn the JNI arguments into managed values and
 * call the override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='SupportUiStorage']"
	[global::Android.Runtime.Register ("syravo/support/SupportUiStorage", DoNotGenerateAcw=true)]
	public class SupportUiStorage : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='SupportUiStorage']/field[@name='REQUEST_MAPPER']"
		[Register ("REQUEST_MAPPER")]
		public const string RequestMapper = (string) "request_id_mapper";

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

		/// <summary>
		/// The only constructor wraps an existing Java reference, so storage instances are obtained
		/// from Java rather than created here.
		/// </summary>
		protected SupportUiStorage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for read, created the first time the handler below is requested.
		/// </summary>
		static Delegate cb_read_Ljava_lang_String_Ljava_lang_reflect_Type_;
#pragma warning disable 0169
		static Delegate GetRead_Ljava_lang_String_Ljava_lang_reflect_Type_Handler ()
		{
			if (cb_read_Ljava_lang_String_Ljava_lang_reflect_Type_ == null)
				cb_read_Ljava_lang_String_Ljava_lang_reflect_Type_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_Read_Ljava_lang_String_Ljava_lang_reflect_Type_));
			return cb_read_Ljava_lang_String_Ljava_lang_reflect_Type_;
		}

		/// <summary>
		/// The incoming references still belong to the JNI caller, hence DoNotTransfer. The key is
		/// copied into a managed string and type is wrapped as an IType peer before the override
		/// runs.
		/// </summary>
		static IntPtr n_Read_Ljava_lang_String_Ljava_lang_reflect_Type_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_type)
		{
			global::Syravo.Support.SupportUiStorage __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.SupportUiStorage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Reflect.IType type = global::Java.Lang.Object.GetObject<global::Java.Lang.Reflect.IType> (native_type, JniHandleOwnership.DoNotTransfer);
			// The override's result goes back as a new local reference, or as a null reference
			// when it returns null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Read (key, type));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportUiStorage']/method[@name='read' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.reflect.Type']]"
		[Register ("read", "(Ljava/lang/String;Ljava/lang/reflect/Type;)Ljava/lang/Object;", "GetRead_Ljava_lang_String_Ljava_lang_reflect_Type_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E"})]
		public virtual unsafe global::Java.Lang.Object Read (string key, global::Java.Lang.Reflect.IType type)
		{
			const string __id = "read.(Ljava/lang/String;Ljava/lang/reflect/Type;)Ljava/lang/Object;";
			// native_key is a local reference this method owns. The finally block deletes it even
			// if the Java call throws, because each JNI frame can hold only a limited number of
			// local references.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// A null type is sent to Java as a null reference; it is not rejected here.
				__args [1] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is wrapped as a general Java.Lang.Object, since the Java method's
				// type parameter E is erased to Object; callers have to cast or convert it to the
				// stored type themselves.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				// Keeps the type wrapper alive until Java has finished using its handle.
				GC.KeepAlive (type);
			}
		}

		static Delegate cb_write_Ljava_lang_String_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetWrite_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_write_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_write_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_Write_Ljava_lang_String_Ljava_lang_Object_));
			return cb_write_Ljava_lang_String_Ljava_lang_Object_;
		}

		static void n_Write_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_data)
		{
			global::Syravo.Support.SupportUiStorage __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.SupportUiStorage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			// data is wrapped as Java.Lang.Object whatever its actual Java class, and a null
			// reference becomes null.
			global::Java.Lang.Object data = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_data, JniHandleOwnership.DoNotTransfer);
			// write returns void, so no handle flows back to Java.
			__this.Write (key, data);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportUiStorage']/method[@name='write' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("write", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetWrite_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public virtual unsafe void Write (string key, global::Java.Lang.Object data)
		{
			const string __id = "write.(Ljava/lang/String;Ljava/lang/Object;)V";
			// Follows the same ownership rule as Read: the key string is created here and always
			// deleted in the finally block.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// A null data value is sent as a null reference; what storing null does is decided
				// by the Java method.
				__args [1] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Ties this wrapper to the Java class syravo/support/SupportUiStorage; Read, Write and the
		/// handle properties all look up their methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/SupportUiStorage", typeof (SupportUiStorage));
	}
}
