/*
 * Wraps a Java factory whose product needs three dependencies: an AppCompatActivity, a
 * MessagingViewModel and a DateProvider. The constructor and static Create take providers of
 * these, while NewInstance takes the dependencies themselves; in each case the arguments are
 * written into a three-slot JNI array in the same order as the Java signature. Get asks an
 * existing factory for its product. The shared _members table resolves every call by its signature
 * string and supplies the class handle used by class_ref and the threshold properties.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	/// <summary>
	/// <para>Dagger generated factory class.</para>
	/// </summary>
	/// <java-name>syravo/messaging/MessagingDialog_Factory</java-name>
	[global::Android.Runtime.Register ("syravo/messaging/MessagingDialog_Factory", DoNotGenerateAcw=true)]
	public sealed class MessagingDialog_Factory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
		/// <summary>
		/// Created once per type; every method below looks up its Java counterpart through this
		/// table, so the class name string must match the Java class exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingDialog_Factory", typeof (MessagingDialog_Factory));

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
		/// Used when a Java reference already exists, for instance one returned from Create;
		/// transfer decides who owns that reference.
		/// </summary>
		internal MessagingDialog_Factory (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingDialog_Factory']/constructor[@name='MessagingDialog_Factory' and count(parameter)=3 and parameter[1][@type='javax.inject.Provider&lt;androidx.appcompat.app.AppCompatActivity&gt;'] and parameter[2][@type='javax.inject.Provider&lt;syravo.messaging.MessagingViewModel&gt;'] and parameter[3][@type='javax.inject.Provider&lt;syravo.messaging.components.DateProvider&gt;']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe MessagingDialog_Factory (global::Javax.Inject.IProvider appCompatActivityProvider, global::Javax.Inject.IProvider messagingViewModelProvider, global::Javax.Inject.IProvider dateProvider)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V";

			// Skips construction when a handle is already set, so the wrapper is never bound to a
			// second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Three slots, one per constructor parameter; slot order must follow the signature
				// in __id, since JNI matches arguments by position, not by name.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((appCompatActivityProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCompatActivityProvider).Handle);
				__args [1] = new JniArgumentValue ((messagingViewModelProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) messagingViewModelProvider).Handle);
				__args [2] = new JniArgumentValue ((dateProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dateProvider).Handle);
				// StartCreateInstance produces the Java reference that SetHandle then binds;
				// FinishCreateInstance runs only after the wrapper holds it.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// All three providers stay reachable until the Java call is over, even on an
				// exception, so none of their Java handles is released mid-call.
				global::System.GC.KeepAlive (appCompatActivityProvider);
				global::System.GC.KeepAlive (messagingViewModelProvider);
				global::System.GC.KeepAlive (dateProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingDialog_Factory']/method[@name='create' and count(parameter)=3 and parameter[1][@type='javax.inject.Provider&lt;androidx.appcompat.app.AppCompatActivity&gt;'] and parameter[2][@type='javax.inject.Provider&lt;syravo.messaging.MessagingViewModel&gt;'] and parameter[3][@type='javax.inject.Provider&lt;syravo.messaging.components.DateProvider&gt;']]"
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/messaging/MessagingDialog_Factory;", "")]
		public static unsafe global::Syravo.Messaging.MessagingDialog_Factory Create (global::Javax.Inject.IProvider appCompatActivityProvider, global::Javax.Inject.IProvider messagingViewModelProvider, global::Javax.Inject.IProvider dateProvider)
		{
			// Create must receive the same three providers in the same order as the constructor;
			// it returns the factory from a static Java call instead of allocating through this
			// wrapper's constructor.
			const string __id = "create.(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/messaging/MessagingDialog_Factory;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((appCompatActivityProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCompatActivityProvider).Handle);
				__args [1] = new JniArgumentValue ((messagingViewModelProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) messagingViewModelProvider).Handle);
				__args [2] = new JniArgumentValue ((dateProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dateProvider).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes over the local reference; a null reference from Java yields
				// null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingDialog_Factory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (appCompatActivityProvider);
				global::System.GC.KeepAlive (messagingViewModelProvider);
				global::System.GC.KeepAlive (dateProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingDialog_Factory']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			// No arguments are passed; the product comes back as a plain Java object whose
			// ownership moves to the returned wrapper.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("get.()Ljava/lang/Object;", this, null);
			global::Java.Lang.Object __result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingDialog_Factory']/method[@name='newInstance' and count(parameter)=3 and parameter[1][@type='androidx.appcompat.app.AppCompatActivity'] and parameter[2][@type='syravo.messaging.MessagingViewModel'] and parameter[3][@type='syravo.messaging.components.DateProvider']]"
		[global::Android.Runtime.Register ("newInstance", "(Landroidx/appcompat/app/AppCompatActivity;Lsyravo/messaging/MessagingViewModel;Lsyravo/messaging/components/DateProvider;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object NewInstance (global::AndroidX.AppCompat.App.AppCompatActivity appCompatActivity, global::Syravo.Messaging.MessagingViewModel messagingViewModel, global::Syravo.Messaging.Components.DateProvider dateProvider)
		{
			// Unlike the other calls, this signature names the concrete dependency types, so Java
			// receives an activity, a view model and a date provider rather than providers of
			// them.
			const string __id = "newInstance.(Landroidx/appcompat/app/AppCompatActivity;Lsyravo/messaging/MessagingViewModel;Lsyravo/messaging/components/DateProvider;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Each dependency is cast to Java.Lang.Object to read its handle; a null
				// dependency becomes Java null.
				__args [0] = new JniArgumentValue ((appCompatActivity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCompatActivity).Handle);
				__args [1] = new JniArgumentValue ((messagingViewModel == null) ? IntPtr.Zero : ((global::Java.Lang.Object) messagingViewModel).Handle);
				__args [2] = new JniArgumentValue ((dateProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dateProvider).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the activity, view model and date provider alive until the static call
				// returns.
				global::System.GC.KeepAlive (appCompatActivity);
				global::System.GC.KeepAlive (messagingViewModel);
				global::System.GC.KeepAlive (dateProvider);
			}
		}

	}
}
