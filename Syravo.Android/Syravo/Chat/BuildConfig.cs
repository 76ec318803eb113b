 /*
  * Makes the Java class syravo/chat/BuildConfig usable from C#. Its build values are copied in as
  * C# constants, so reading them never calls into Java. The peer members below let the runtime
  * create a Java instance or bind an existing one.
  */
 namespace Syravo.Chat {

	/// <summary>
	/// DoNotGenerateAcw maps this type onto the existing Java class rather than producing a new
	/// Java wrapper class for it.
	/// </summary>
	[global::Android.Runtime.Register ("syravo/chat/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {
		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("APPLICATION_ID")]
		public const string ApplicationId = (string) "syravo.chat";
		/// <summary>
		/// Each Register ties a constant to the Java field of that name. Because these are C# const
		/// values, they are compiled into callers, so changed values reach callers only when they
		/// are rebuilt.
		/// </summary>
		[global::Android.Runtime.Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";
		[global::Android.Runtime.Register ("DEBUG")]
		public const bool Debug = (bool) false;
		[global::Android.Runtime.Register ("FLAVOR")]
		public const string Flavor = (string) "";
		[global::Android.Runtime.Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "syravo.chat";
		[global::Android.Runtime.Register ("VERSION_CODE")]
		public const int VersionCode = (int) 53;
		[global::Android.Runtime.Register ("VERSION_NAME")]
		public const string VersionName = (string) "2.0.0";
		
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

		internal BuildConfig (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Resolves the Java class by this name and caches it. Every handle and type property above
		/// reads from this field.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/chat/BuildConfig", typeof (BuildConfig));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already attached to this wrapper, so a
			// second one must not be created.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// Starts the Java no-argument constructor. SetHandle takes ownership of the returned
			// local reference before FinishCreateInstance completes construction, and this order
			// must be kept.
			global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
