/*
 * Wraps a Java factory for an object built from an Android Context and a second dependency typed
 * only as Object, named timestampFactory here. The constructor and Create accept providers for the
 * two dependencies, NewInstance accepts the dependencies directly, and Get asks a factory for its
 * product. Each call packs its arguments into a two-slot JNI array in signature order, looks up
 * the Java method in the shared _members table, and keeps the managed arguments alive until the
 * call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	/// <summary>
	/// <para>Dagger generated factory class.</para>
	/// </summary>
	/// <java-name>syravo/messaging/MessagingEventSerializer_Factory</java-name>
	[global::Android.Runtime.Register ("syravo/messaging/MessagingEventSerializer_Factory", DoNotGenerateAcw=true)]
	public sealed class MessagingEventSerializer_Factory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
		/// <summary>
		/// Static peer table for this class; it holds the class reference and caches method lookups
		/// keyed by the signature strings used below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingEventSerializer_Factory", typeof (MessagingEventSerializer_Factory));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold properties come from _members, so they always describe this class rather
		/// than a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}


		/// <summary>
		/// Wraps an existing Java reference instead of creating one.
		/// </summary>
		internal MessagingEventSerializer_Factory (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingEventSerializer_Factory']/constructor[@name='MessagingEventSerializer_Factory' and count(parameter)=2 and parameter[1][@type='javax.inject.Provider&lt;android.content.Context&gt;'] and parameter[2][@type='javax.inject.Provider&lt;java.lang.Object&gt;']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe MessagingEventSerializer_Factory (global::Javax.Inject.IProvider contextProvider, global::Javax.Inject.IProvider timestampFactoryProvider)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljavax/inject/Provider;Ljavax/inject/Provider;)V";

			// Returns early when the wrapper is already bound to a Java object, so no second
			// instance is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot 0 is the context provider and slot 1 the timestamp provider, matching the
				// parameter order in __id; swapping them would hand Java the wrong provider in
				// each position.
				__args [0] = new JniArgumentValue ((contextProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				__args [1] = new JniArgumentValue ((timestampFactoryProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestampFactoryProvider).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// TransferLocalRef makes the wrapper the owner of the new reference before
				// FinishCreateInstance completes construction.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (contextProvider);
				global::System.GC.KeepAlive (timestampFactoryProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingEventSerializer_Factory']/method[@name='create' and count(parameter)=2 and parameter[1][@type='javax.inject.Provider&lt;android.content.Context&gt;'] and parameter[2][@type='javax.inject.Provider&lt;java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/messaging/MessagingEventSerializer_Factory;", "")]
		public static unsafe global::Syravo.Messaging.MessagingEventSerializer_Factory Create (global::Javax.Inject.IProvider contextProvider, global::Javax.Inject.IProvider timestampFactoryProvider)
		{
			// Static factory method: it needs no existing instance and returns a wrapped factory,
			// or null if Java returns null.
			const string __id = "create.(Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/messaging/MessagingEventSerializer_Factory;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((contextProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
				__args [1] = new JniArgumentValue ((timestampFactoryProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestampFactoryProvider).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingEventSerializer_Factory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (contextProvider);
				global::System.GC.KeepAlive (timestampFactoryProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingEventSerializer_Factory']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			// Invokes the interface method on this instance; the returned object is typed only as
			// Object and must be converted by the caller.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("get.()Ljava/lang/Object;", this, null);
			global::Java.Lang.Object __result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingEventSerializer_Factory']/method[@name='newInstance' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("newInstance", "(Landroid/content/Context;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object NewInstance (global::Android.Content.Context context, global::Java.Lang.Object timestampFactory)
		{
			const string __id = "newInstance.(Landroid/content/Context;Ljava/lang/Object;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Context is cast to Java.Lang.Object to read its handle, whereas timestampFactory
				// already is one and is read directly; either becomes Java null when null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((timestampFactory == null) ? IntPtr.Zero : timestampFactory.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both arguments stay reachable until after the static call, including when it
				// throws.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (timestampFactory);
			}
		}

	}
}
