// Stand-in for Mono.Android's Java.Lang.Throwable/Exception/RuntimeException (no Android runtime here):
// Java exceptions are .NET exceptions with a Java peer.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {

	[Register ("java/lang/Throwable", DoNotGenerateAcw=true)]
	public class Throwable : System.Exception, IJavaObject, IJavaPeerable {
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Throwable", typeof (Throwable));

		IntPtr handle;

		/// <summary>
		/// These constructors create no Java object, so Handle stays zero, unlike Mono.Android,
		/// where constructing a Throwable also creates its Java peer.
		/// </summary>
		public Throwable ()
		{
		}

		public Throwable (string message) : base (message)
		{
		}

		public Throwable (string message, System.Exception innerException) : base (message, innerException)
		{
		}

		public Throwable (IntPtr handle, JniHandleOwnership transfer)
		{
			this.handle = JavaVM.Bind (null, handle, transfer);
		}

		public IntPtr Handle => handle;

		public JniObjectReference PeerReference => new JniObjectReference (handle);

		public virtual JniPeerMembers JniPeerMembers => _members;

		// A .NET exception handed to Java (e.g. to a crash reporter) as a Throwable.
		public static Throwable FromException (System.Exception e)
		{
			if (e == null)
				return null;
			// A non-Java exception becomes a plain Throwable here, whereas Mono.Android wraps it
			// in a JavaProxyThrowable.
			return e as Throwable ?? new Throwable (e.Message, e);
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			JavaVM.DeleteRef (handle);
			handle = IntPtr.Zero;
		}
	}

	[Register ("java/lang/Exception", DoNotGenerateAcw=true)]
	public class Exception : Throwable {
		public Exception ()
		{
		}

		public Exception (string message) : base (message)
		{
		}

		public Exception (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}

	[Register ("java/lang/RuntimeException", DoNotGenerateAcw=true)]
	public class RuntimeException : Exception {
		public RuntimeException ()
		{
		}

		public RuntimeException (string message) : base (message)
		{
		}

		public RuntimeException (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
