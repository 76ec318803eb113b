/*
 * Wraps the Java class syravo.messaging.Attachment, which carries a name, a size as a 64-bit long,
 * a URL and a java.io.File. The constructor turns the managed arguments into JNI values, creates
 * and binds the Java object, then releases what it allocated. Getters read each value back by
 * calling the Java method. The n_ callbacks let Java calls to those methods reach managed
 * overrides, each through a delegate built lazily by the Get...Handler named in the matching
 * Register attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Attachment']"
	[global::Android.Runtime.Register ("syravo/messaging/Attachment", DoNotGenerateAcw=true)]
	public class Attachment : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Runtime entry point for wrapping an Attachment already created on the Java side.
		/// </summary>
		protected Attachment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/Attachment", typeof (Attachment));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Attachment']/constructor[@name='Attachment' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.io.File']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;JLjava/lang/String;Ljava/io/File;)V", "")]
		public unsafe Attachment (string name, long size, string url, global::Java.IO.File file) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when this peer already has a handle.
			if (Handle != IntPtr.Zero)
				return;

			// Only the two strings need fresh local references; size goes by value and file passes
			// its existing handle.
			IntPtr native_name = JNIEnv.NewString (name);
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (size);
				__args [2] = new JniArgumentValue (native_url);
				// A null file becomes a null JNI reference, so Java receives null for the File
				// parameter.
				__args [3] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				// The argument array must match the signature order String, long (J), String, File
				// slot for slot; for example, size sits at index 1.
				var __o = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;JLjava/lang/String;Ljava/io/File;)V", GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;JLjava/lang/String;Ljava/io/File;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_url);
				// Keeps the managed File wrapper reachable until the Java constructor has run, so
				// collection cannot release its handle mid-call.
				GC.KeepAlive (file);
			}
		}

		/// <summary>
		/// Null until GetGetFileHandler first runs; the same delegate is reused afterwards.
		/// </summary>
		static Delegate cb_getFile;
		static Delegate GetGetFileHandler ()
		{
			if (cb_getFile == null)
				cb_getFile = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFile);
			return cb_getFile;
		}

		static IntPtr n_GetFile (IntPtr jnienv, IntPtr native__this)
		{
			// ToLocalJniHandle gives Java a new local reference to the File's Java object, leaving
			// the managed wrapper's own handle untouched.
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Syravo.Messaging.Attachment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).File);
		}

		static Delegate cb_getName;
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (Java.Lang.Object.GetObject<Syravo.Messaging.Attachment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Name);
		}

		static Delegate cb_getSize;
		static Delegate GetGetSizeHandler ()
		{
			if (cb_getSize == null)
				cb_getSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetSize);
			return cb_getSize;
		}

		static long n_GetSize (IntPtr jnienv, IntPtr native__this)
		{
			// The long goes back to Java as is, matching the J in getSize's signature.
			return Java.Lang.Object.GetObject<Syravo.Messaging.Attachment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Size;
		}

		static Delegate cb_getUrl;
		static Delegate GetGetUrlHandler ()
		{
			if (cb_getUrl == null)
				cb_getUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUrl);
			return cb_getUrl;
		}

		static IntPtr n_GetUrl (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (Java.Lang.Object.GetObject<Syravo.Messaging.Attachment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Url);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Attachment']/method[@name='getFile' and count(parameter)=0]"
		public virtual unsafe global::Java.IO.File File {
			[Register ("getFile", "()Ljava/io/File;", "GetGetFileHandler")]
			get {
				// GetObject with TransferLocalRef returns a managed File wrapper for the Java
				// result and takes over its local reference.
				return Java.Lang.Object.GetObject<Java.IO.File> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFile.()Ljava/io/File;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Attachment']/method[@name='getName' and count(parameter)=0]"
		public virtual unsafe string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Attachment']/method[@name='getSize' and count(parameter)=0]"
		public virtual unsafe long Size {
			[Register ("getSize", "()J", "GetGetSizeHandler")]
			get {
				// Invokes getSize through the shared _members table; the 64-bit result needs no
				// conversion.
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getSize.()J", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Attachment']/method[@name='getUrl' and count(parameter)=0]"
		public virtual unsafe string Url {
			[Register ("getUrl", "()Ljava/lang/String;", "GetGetUrlHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getUrl.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
