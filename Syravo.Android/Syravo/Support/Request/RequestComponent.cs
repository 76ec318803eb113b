/*
 * Declares the managed view of the Java interface syravo/support/request/RequestComponent and an
 * invoker that calls it on a Java object through JNI. The interface has three inject overloads,
 * taking a RequestActivity or one of two conversation views. Managed calls go through the invoker,
 * which resolves each method ID lazily against the object's own class and passes the argument's
 * handle. Java calls into a managed implementation arrive through static n_ callbacks, which the
 * Register connector strings reach via the Get..._Handler methods. The invoker holds a global
 * reference to the instance's class from construction until Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Request
{
	/// <summary>
	/// The third Register argument names the invoker type used to wrap a Java object that
	/// implements this interface but has no managed peer.
	/// </summary>
	[Register ("syravo/support/request/RequestComponent", "", "Syravo.Support.Request.IRequestComponentInvoker")]
	public interface IRequestComponent : IJavaObject, IJavaPeerable
	{
		/// <summary>
		/// The connector string names the handler method and the assembly that holds the invoker,
		/// so Java-side calls to inject with a RequestActivity reach
		/// n_Inject_Lsyravo_support_request_RequestActivity_.
		/// </summary>
		[Register ("inject", "(Lsyravo/support/request/RequestActivity;)V", "GetInject_Lsyravo_support_request_RequestActivity_Handler:Syravo.Support.Request.IRequestComponentInvoker, IxleLio.Android.Support")]
		void Inject (RequestActivity p0);

		[Register ("inject", "(Lsyravo/support/request/RequestViewConversationsDisabled;)V", "GetInject_Lsyravo_support_request_RequestViewConversationsDisabled_Handler:Syravo.Support.Request.IRequestComponentInvoker, IxleLio.Android.Support")]
		void Inject (RequestViewConversationsDisabled p0);

		[Register ("inject", "(Lsyravo/support/request/RequestViewConversationsEnabled;)V", "GetInject_Lsyravo_support_request_RequestViewConversationsEnabled_Handler:Syravo.Support.Request.IRequestComponentInvoker, IxleLio.Android.Support")]
		void Inject (RequestViewConversationsEnabled p0);
	}

	[Register ("syravo/support/request/RequestComponent", DoNotGenerateAcw = true)]
	internal class IRequestComponentInvoker : Java.Lang.Object, IRequestComponent
	{
		/// <summary>
		/// This table is bound to the interface's Java class, so java_class_ref is the interface
		/// type and is used only by Validate. Method lookups use the instance class in class_ref
		/// instead.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/request/RequestComponent", typeof (IRequestComponentInvoker));

		static nint java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the concrete class of the wrapped instance, not the interface class.
		/// </summary>
		protected override nint ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete class. It is set in the constructor,
		/// released in Dispose, and zero after disposal.
		/// </summary>
		nint class_ref;

		public static IRequestComponent GetObject (nint handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IRequestComponent> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor. A handle whose object does not implement the interface
		/// fails here with an InvalidCastException naming both types, instead of becoming a
		/// mismatched wrapper.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "syravo.support.request.RequestComponent"));
			return handle;
		}

		/// <summary>
		/// Deletes the class reference before base disposal and then zeroes it, so a repeated
		/// Dispose skips the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IRequestComponentInvoker (nint handle, JniHandleOwnership transfer)
			: base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that lives only for the current JNI frame.
			// It is promoted to a global reference for class_ref, and the local one is freed at
			// once.
			nint localRef = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localRef);
			JNIEnv.DeleteLocalRef (localRef);
		}

		static Delegate cb_inject_Lsyravo_support_request_RequestActivity_;

		/// <summary>
		/// Builds the JNI-callable delegate on first request and keeps it in the static field, so
		/// later registrations reuse the same delegate.
		/// </summary>
		static Delegate GetInject_Lsyravo_support_request_RequestActivity_Handler ()
		{
			if (cb_inject_Lsyravo_support_request_RequestActivity_ == null)
				cb_inject_Lsyravo_support_request_RequestActivity_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Inject_Lsyravo_support_request_RequestActivity_));
			return cb_inject_Lsyravo_support_request_RequestActivity_;
		}

		/// <summary>
		/// Entry point for Java calls to inject(RequestActivity) on a managed implementation. Both
		/// handles are wrapped without taking ownership, because the Java caller still owns them,
		/// and the call is forwarded to the managed Inject.
		/// </summary>
		static void n_Inject_Lsyravo_support_request_RequestActivity_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<IRequestComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<RequestActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Inject (p0);
		}

		/// <summary>
		/// Method ID cached per invoker instance and resolved on first use against class_ref; zero
		/// means it has not been looked up yet.
		/// </summary>
		nint id_inject_Lsyravo_support_request_RequestActivity_;

		public unsafe void Inject (RequestActivity p0)
		{
			if (id_inject_Lsyravo_support_request_RequestActivity_ == IntPtr.Zero)
				id_inject_Lsyravo_support_request_RequestActivity_ = JNIEnv.GetMethodID (class_ref, "inject", "(Lsyravo/support/request/RequestActivity;)V");
			JValue* __args = stackalloc JValue [1];
			// A null argument is sent as a zero handle, which Java receives as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (Handle, id_inject_Lsyravo_support_request_RequestActivity_, __args);
		}

		static Delegate cb_inject_Lsyravo_support_request_RequestViewConversationsDisabled_;

		static Delegate GetInject_Lsyravo_support_request_RequestViewConversationsDisabled_Handler ()
		{
			// Same lazy caching as the RequestActivity handler, here for the
			// RequestViewConversationsDisabled overload.
			if (cb_inject_Lsyravo_support_request_RequestViewConversationsDisabled_ == null)
				cb_inject_Lsyravo_support_request_RequestViewConversationsDisabled_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Inject_Lsyravo_support_request_RequestViewConversationsDisabled_));
			return cb_inject_Lsyravo_support_request_RequestViewConversationsDisabled_;
		}

		static void n_Inject_Lsyravo_support_request_RequestViewConversationsDisabled_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<IRequestComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<RequestViewConversationsDisabled> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Inject (p0);
		}

		nint id_inject_Lsyravo_support_request_RequestViewConversationsDisabled_;

		public unsafe void Inject (RequestViewConversationsDisabled p0)
		{
			// The lookup uses the exact JNI signature, which selects the overload taking
			// RequestViewConversationsDisabled among the three inject methods.
			if (id_inject_Lsyravo_support_request_RequestViewConversationsDisabled_ == IntPtr.Zero)
				id_inject_Lsyravo_support_request_RequestViewConversationsDisabled_ = JNIEnv.GetMethodID (class_ref, "inject", "(Lsyravo/support/request/RequestViewConversationsDisabled;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (Handle, id_inject_Lsyravo_support_request_RequestViewConversationsDisabled_, __args);
		}

		static Delegate cb_inject_Lsyravo_support_request_RequestViewConversationsEnabled_;

		static Delegate GetInject_Lsyravo_support_request_RequestViewConversationsEnabled_Handler ()
		{
			if (cb_inject_Lsyravo_support_request_RequestViewConversationsEnabled_ == null)
				cb_inject_Lsyravo_support_request_RequestViewConversationsEnabled_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Inject_Lsyravo_support_request_RequestViewConversationsEnabled_));
			return cb_inject_Lsyravo_support_request_RequestViewConversationsEnabled_;
		}

		static void n_Inject_Lsyravo_support_request_RequestViewConversationsEnabled_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<IRequestComponent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A zero native_p0 is wrapped as null, so the managed Inject receives null.
			var p0 = Java.Lang.Object.GetObject<RequestViewConversationsEnabled> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Inject (p0);
		}

		nint id_inject_Lsyravo_support_request_RequestViewConversationsEnabled_;

		public unsafe void Inject (RequestViewConversationsEnabled p0)
		{
			if (id_inject_Lsyravo_support_request_RequestViewConversationsEnabled_ == IntPtr.Zero)
				id_inject_Lsyravo_support_request_RequestViewConversationsEnabled_ = JNIEnv.GetMethodID (class_ref, "inject", "(Lsyravo/support/request/RequestViewConversationsEnabled;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			// CallVoidMethod dispatches virtually, so the Java object's own inject implementation
			// runs.
			JNIEnv.CallVoidMethod (Handle, id_inject_Lsyravo_support_request_RequestViewConversationsEnabled_, __args);
		}
	}
}
