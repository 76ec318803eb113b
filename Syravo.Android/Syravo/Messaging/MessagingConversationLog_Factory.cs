/*
 * Wraps a Java dependency-injection factory so managed code can construct it, obtain it through
 * the static Create method, ask it for an instance with Get, or build an instance directly from
 * one dependency with NewInstance. Every call goes through the shared _members table, which
 * resolves Java methods by their JNI signature strings. Arguments are packed into stack-allocated
 * JNI argument arrays, and each managed argument is kept alive until the Java call returns.
 * Results come back as local references whose ownership passes to a managed wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	/// <summary>
	/// <para>Dagger generated factory class.</para>
	/// </summary>
	/// <java-name>syravo/messaging/MessagingConversationLog_Factory</java-name>
	[global::Android.Runtime.Register("syravo/messaging/MessagingConversationLog_Factory", DoNotGenerateAcw=true)]
	public sealed class MessagingConversationLog_Factory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
		/// <summary>
		/// One peer table per class, keyed by the Java class name; it holds the class reference
		/// read by class_ref and ThresholdClass and caches method lookups for the signature strings
		/// below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingConversationLog_Factory", typeof (MessagingConversationLog_Factory));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this wrapper's own Java class and managed type
		/// to the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}


		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		internal MessagingConversationLog_Factory (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingConversationLog_Factory']/constructor[@name='MessagingConversationLog_Factory' and count(parameter)=1 and parameter[1][@type='javax.inject.Provider&lt;java.lang.Object&gt;']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;)V", "")]
		public unsafe MessagingConversationLog_Factory (global::Javax.Inject.IProvider messagingEventSerializerProvider)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljavax/inject/Provider;)V";

			// A non-zero handle means a Java object is already bound to this wrapper, so creating
			// another one here would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null provider is passed to Java as null; a non-null one must be a
				// Java.Lang.Object, or the cast throws InvalidCastException before any Java call.
				__args [0] = new JniArgumentValue ((messagingEventSerializerProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) messagingEventSerializerProvider).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// The new local reference is bound to this wrapper before FinishCreateInstance
				// completes construction, so the wrapper owns it from that point on.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the managed provider, and with it its Java handle, alive until the
				// constructor call has returned, including when it throws.
				global::System.GC.KeepAlive (messagingEventSerializerProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingConversationLog_Factory']/method[@name='create' and count(parameter)=1 and parameter[1][@type='javax.inject.Provider&lt;java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;)Lsyravo/messaging/MessagingConversationLog_Factory;", "")]
		public static unsafe global::Syravo.Messaging.MessagingConversationLog_Factory Create (global::Javax.Inject.IProvider messagingEventSerializerProvider)
		{
			const string __id = "create.(Ljavax/inject/Provider;)Lsyravo/messaging/MessagingConversationLog_Factory;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((messagingEventSerializerProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) messagingEventSerializerProvider).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Takes ownership of the returned local reference; a Java null comes back as null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingConversationLog_Factory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (messagingEventSerializerProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingConversationLog_Factory']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			// Invoked through the interface method with no arguments; the result is typed only as
			// Object, so callers convert it to the concrete type themselves.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("get.()Ljava/lang/Object;", this, null);
			global::Java.Lang.Object __result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingConversationLog_Factory']/method[@name='newInstance' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("newInstance", "(Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object NewInstance (global::Java.Lang.Object messagingEventSerializer)
		{
			const string __id = "newInstance.(Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The dependency is declared as plain Object in the JNI signature, so any
				// Java.Lang.Object fits here; null is passed as Java null.
				__args [0] = new JniArgumentValue ((messagingEventSerializer == null) ? IntPtr.Zero : messagingEventSerializer.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (messagingEventSerializer);
			}
		}

	}
}
