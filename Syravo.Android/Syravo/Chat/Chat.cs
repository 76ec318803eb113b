 /*
  * Exposes the Java enum syravo/chat/Chat to C#, reached mainly through its INSTANCE constant.
  * Each instance method looks up the Java method by its name and signature and forwards the call
  * through JNI. String arguments become Java strings that are freed in finally blocks whether or
  * not the call throws. Object results are wrapped with TransferLocalRef, so the wrapper takes
  * over the local reference and releases it.
  */
 namespace Syravo.Chat {

	/// <java-name>syravo/chat/Chat</java-name>
	[global::Android.Runtime.Register ("syravo/chat/Chat", DoNotGenerateAcw=true)]
	public sealed class Chat : global::Java.Lang.Enum {

		/// <java-name>INSTANCE</java-name>
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Syravo.Chat.Chat Instance {
			get {
				// Reads the static field afresh on every access rather than caching a wrapper, and
				// hands the local reference to the wrapper that is returned.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.Chat> (_members.StaticFields.GetObjectValue ("INSTANCE.Lsyravo/chat/Chat;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}
		
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal Chat (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Binds the Java class name to this type. Both the static and instance calls below resolve
		/// their methods through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/chat/Chat", typeof (Chat));

		/// <java-name>clearCache</java-name>
		[global::Android.Runtime.Register ("clearCache", "()V", "")]
		public unsafe void ClearCache ()
		{
			// The id is the Java method name and its JNI signature joined by a dot. Both parts
			// must match the Java method exactly, or the lookup fails when the call is made.
			const string __id = "clearCache.()V";
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <java-name>init</java-name>
		[global::Android.Runtime.Register ("init", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public unsafe void Init (global::Android.Content.Context? context, string accountKey)
		{
			const string __id = "init.(Landroid/content/Context;Ljava/lang/String;)V";
			// The Java string is created before the try block so that the finally block can always
			// delete its local reference, even if the call throws.
			global::System.IntPtr native_accountKey = global::Android.Runtime.JNIEnv.NewString (accountKey);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null context is passed as a zero handle, which Java receives as null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_accountKey);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed context wrapper reachable until the Java call returns, so its
				// handle is not released while the call is still running.
				global::System.GC.KeepAlive (context);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_accountKey);
			}
		}

		/// <java-name>providers</java-name>
		[global::Android.Runtime.Register ("providers", "()Lsyravo/chat/Providers;", "")]
		public unsafe global::Syravo.Chat.IProviders Providers ()
		{
			const string __id = "providers.()Lsyravo/chat/Providers;";
			try {
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The returned object is wrapped as the managed IProviders interface, and the
				// wrapper takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <java-name>resetIdentity</java-name>
		[global::Android.Runtime.Register ("resetIdentity", "()V", "")]
		public unsafe void ResetIdentity ()
		{
			const string __id = "resetIdentity.()V";
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <java-name>valueOf</java-name>
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lsyravo/chat/Chat;", "")]
		public static unsafe global::Syravo.Chat.Chat? ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/chat/Chat;";
			// The name is converted to a Java string and released in the finally block. The
			// matching enum constant comes back wrapped as Chat.
			global::System.IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.Chat> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <java-name>values</java-name>
		[global::Android.Runtime.Register ("values", "()[Lsyravo/chat/Chat;", "")]
		public static unsafe global::Syravo.Chat.Chat?[]? Values ()
		{
			const string __id = "values.()[Lsyravo/chat/Chat;";
			try {
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the returned Java array into a new managed array of Chat wrappers, then
				// releases the array's local reference.
				return (global::Syravo.Chat.Chat?[]?) global::Android.Runtime.JNIEnv.GetArray (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Chat.Chat));
			} finally {
			}
		}

	}
}
