/*
 * Exposes a Java activity class to .NET through JNI. A static member table finds the Java class
 * and its methods by JNI name and signature, and each call puts managed arguments into
 * JniArgumentValue slots before invoking the Java side. Builder() returns a Java configuration
 * builder wrapped as a managed peer. Refresh passes a context and a handler registry to a static
 * Java method. The parameterless constructor creates a Java object only when no handle is attached
 * yet.
 */
using System;
using Syravo.Support.Requestlist;


using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListActivity']"
	[global::Android.Runtime.Register ("syravo/support/requestlist/RequestListActivity", DoNotGenerateAcw=true)]
	public class RequestListActivity : global::AndroidX.AppCompat.App.AppCompatActivity {
		/// <summary>
		/// Caches the JNI class and method lookups, keyed by the strings in each __id. Every member
		/// of this type goes through it, so the class path must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestListActivity", typeof (RequestListActivity));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base peer which class this wrapper stands for,
		/// so calls bind to this Java class rather than to the base activity.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists. The
		/// transfer value decides whether this peer takes over the incoming reference.
		/// </summary>
		protected RequestListActivity (IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListActivity']/constructor[@name='RequestListActivity' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RequestListActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when Java built the object and the runtime is now creating
			// its managed peer. Creating another Java instance here would leave two objects for
			// one peer.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
				// StartCreateInstance allocates the Java object for the "()V" constructor.
				// SetHandle takes ownership of the returned local reference, and
				// FinishCreateInstance then runs the constructor, so the three calls must stay in
				// this order.
				var __result = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListActivity']/method[@name='builder' and count(parameter)=0]"
		[global::Android.Runtime.Register ("builder", "()Lsyravo/support/requestlist/RequestListConfiguration$Builder;", "")]
		public unsafe static global::Syravo.Support.Requestlist.RequestListConfiguration.Builder? Builder ()
		{
			// The id pairs the Java method name with its JNI signature. If the two do not match
			// the Java class, the lookup fails when the method is first invoked.
			const string __id = "builder.()Lsyravo/support/requestlist/RequestListConfiguration$Builder;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef gives the returned local reference to the wrapper, which
				// becomes responsible for releasing it.
				return global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.RequestListConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListActivity']/method[@name='refresh' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='syravo.core.ActionHandlerRegistry']]"
		[global::Android.Runtime.Register ("refresh", "(Landroid/content/Context;Lsyravo/core/ActionHandlerRegistry;)V", "")]
		public unsafe static void Refresh (global::Android.Content.Context? context, global::Syravo.Core.IActionHandlerRegistry? actionHandlerRegistry)
		{
			const string __id = "refresh.(Landroid/content/Context;Lsyravo/core/ActionHandlerRegistry;)V";
			try {
				// The two arguments go into a stack array in Java parameter order. A null argument
				// is sent as a zero handle, which Java sees as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((actionHandlerRegistry == null) ? IntPtr.Zero : ((global::Java.Lang.Object) actionHandlerRegistry).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps both managed wrappers reachable until the Java call has returned, so their
				// handles cannot be collected while Java is still using them.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (actionHandlerRegistry);
			}
		}

	}
}
