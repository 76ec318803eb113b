// Stand-in for Mono.Android's java.util types the bindings name (no Android runtime here).
using System;
using Android.Runtime;

namespace Java.Util {

	/// <summary>
	/// Mono.Android's Date has public constructors; this stub can only wrap a handle.
	/// </summary>
	[Register ("java/util/Date", DoNotGenerateAcw=true)]
	public class Date : Java.Lang.Object {
		protected Date (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	[Register ("java/util/Locale", DoNotGenerateAcw=true)]
	public sealed class Locale : Java.Lang.Object {
		internal Locale (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

namespace Java.Util.Concurrent {

	[Register ("java/util/concurrent/Executor", "", "Java.Util.Concurrent.IExecutorInvoker")]
	public interface IExecutor : IJavaObject {
	}

	[Register ("java/util/concurrent/ExecutorService", "", "Java.Util.Concurrent.IExecutorServiceInvoker")]
	public interface IExecutorService : IExecutor {
	}
}
