/*
 * Wraps a Java factory for an object built from four dependencies: Android Resources, a list of
 * Engine objects, a MessagingConfiguration and a conversation log typed only as Object. The
 * constructor and Create take one provider per dependency and pass them in a four-slot JNI array.
 * NewInstance takes the dependencies directly and is the only call here that converts a managed
 * collection, turning the engine list into a Java list before the call and deleting that reference
 * afterwards. Get asks an existing factory for its product, and every call goes through the shared
 * _members table by signature string.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	/// <summary>
	/// <para>Dagger generated factory class.</para>
	/// </summary>
	/// <java-name>syravo/messaging/MessagingModel_Factory</java-name>
	[global::Android.Runtime.Register ("syravo/messaging/MessagingModel_Factory", DoNotGenerateAcw=true)]
	public sealed class MessagingModel_Factory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
		/// <summary>
		/// Peer table shared by every method of this class; it holds the Java class reference and
		/// resolves methods by the signature strings in the __id constants.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingModel_Factory", typeof (MessagingModel_Factory));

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
		/// Wraps a reference that already exists on the Java side.
		/// </summary>
		internal MessagingModel_Factory (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingModel_Factory']/constructor[@name='MessagingModel_Factory' and count(parameter)=4 and parameter[1][@type='javax.inject.Provider&lt;android.content.res.Resources&gt;'] and parameter[2][@type='javax.inject.Provider&lt;java.util.List&lt;syravo.messaging.Engine&gt;&gt;'] and parameter[3][@type='javax.inject.Provider&lt;syravo.messaging.MessagingConfiguration&gt;'] and parameter[4][@type='javax.inject.Provider&lt;java.lang.Object&gt;']]"
		[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V", "")]
		public unsafe MessagingModel_Factory (global::Javax.Inject.IProvider resourcesProvider, global::Javax.Inject.IProvider enginesProvider, global::Javax.Inject.IProvider messagingConfigurationProvider, global::Javax.Inject.IProvider conversationLogProvider)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)V";

			// A set handle means this wrapper already has a Java object, so the constructor
			// returns without creating another.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Four slots in the order resources, engines, configuration, conversation log,
				// which must match the four Provider parameters in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((resourcesProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) resourcesProvider).Handle);
				__args [1] = new JniArgumentValue ((enginesProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enginesProvider).Handle);
				__args [2] = new JniArgumentValue ((messagingConfigurationProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) messagingConfigurationProvider).Handle);
				__args [3] = new JniArgumentValue ((conversationLogProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conversationLogProvider).Handle);
				// SetHandle takes over the local reference from StartCreateInstance, and
				// FinishCreateInstance follows only once the wrapper is bound.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Each provider stays alive until the constructor call returns, so its Java handle
				// cannot be released while Java still uses it.
				global::System.GC.KeepAlive (resourcesProvider);
				global::System.GC.KeepAlive (enginesProvider);
				global::System.GC.KeepAlive (messagingConfigurationProvider);
				global::System.GC.KeepAlive (conversationLogProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingModel_Factory']/method[@name='create' and count(parameter)=4 and parameter[1][@type='javax.inject.Provider&lt;android.content.res.Resources&gt;'] and parameter[2][@type='javax.inject.Provider&lt;java.util.List&lt;syravo.messaging.Engine&gt;&gt;'] and parameter[3][@type='javax.inject.Provider&lt;syravo.messaging.MessagingConfiguration&gt;'] and parameter[4][@type='javax.inject.Provider&lt;java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/messaging/MessagingModel_Factory;", "")]
		public static unsafe global::Syravo.Messaging.MessagingModel_Factory Create (global::Javax.Inject.IProvider resourcesProvider, global::Javax.Inject.IProvider enginesProvider, global::Javax.Inject.IProvider messagingConfigurationProvider, global::Javax.Inject.IProvider conversationLogProvider)
		{
			// Takes the same four providers in the same order as the constructor; the factory
			// comes back from a static Java call.
			const string __id = "create.(Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;Ljavax/inject/Provider;)Lsyravo/messaging/MessagingModel_Factory;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((resourcesProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) resourcesProvider).Handle);
				__args [1] = new JniArgumentValue ((enginesProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enginesProvider).Handle);
				__args [2] = new JniArgumentValue ((messagingConfigurationProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) messagingConfigurationProvider).Handle);
				__args [3] = new JniArgumentValue ((conversationLogProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conversationLogProvider).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned reference moves to the wrapper; a Java null gives
				// null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingModel_Factory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (resourcesProvider);
				global::System.GC.KeepAlive (enginesProvider);
				global::System.GC.KeepAlive (messagingConfigurationProvider);
				global::System.GC.KeepAlive (conversationLogProvider);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingModel_Factory']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Get ()
		{
			// Called on this instance with no arguments; the result is an untyped Java object
			// owned by the returned wrapper.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("get.()Ljava/lang/Object;", this, null);
			global::Java.Lang.Object __result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingModel_Factory']/method[@name='newInstance' and count(parameter)=4 and parameter[1][@type='android.content.res.Resources'] and parameter[2][@type='java.util.List&lt;syravo.messaging.Engine&gt;'] and parameter[3][@type='syravo.messaging.MessagingConfiguration'] and parameter[4][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("newInstance", "(Landroid/content/res/Resources;Ljava/util/List;Lsyravo/messaging/MessagingConfiguration;Ljava/lang/Object;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object NewInstance (global::Android.Content.Res.Resources resources, global::System.Collections.Generic.IList<global::Syravo.Messaging.IEngine> engines, global::Syravo.Messaging.MessagingConfiguration messagingConfiguration, global::Java.Lang.Object conversationLog)
		{
			const string __id = "newInstance.(Landroid/content/res/Resources;Ljava/util/List;Lsyravo/messaging/MessagingConfiguration;Ljava/lang/Object;)Ljava/lang/Object;";
			// Builds a Java list from the managed engine list and returns a local reference to it;
			// this happens before the try block, so if the conversion throws there is nothing to
			// release.
			IntPtr native_engines = global::Android.Runtime.JavaList<global::Syravo.Messaging.IEngine>.ToLocalJniHandle (engines);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((resources == null) ? IntPtr.Zero : ((global::Java.Lang.Object) resources).Handle);
				// The converted list handle is passed as it is, unlike the other arguments, whose
				// handles are read from their wrappers.
				__args [1] = new JniArgumentValue (native_engines);
				// MessagingConfiguration and the conversation log are already Java objects, so
				// their handles are read without a cast; null becomes Java null.
				__args [2] = new JniArgumentValue ((messagingConfiguration == null) ? IntPtr.Zero : messagingConfiguration.Handle);
				__args [3] = new JniArgumentValue ((conversationLog == null) ? IntPtr.Zero : conversationLog.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				global::Java.Lang.Object __result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				return __result;
			}
			finally {
				// Deletes the local reference made by the list conversion whether the call
				// succeeds or fails; without it each call would leave one more local reference in
				// the current JNI frame.
				JNIEnv.DeleteLocalRef (native_engines);
				global::System.GC.KeepAlive (resources);
				// Keeps the managed list and the other arguments alive until the Java call is
				// over.
				global::System.GC.KeepAlive (engines);
				global::System.GC.KeepAlive (messagingConfiguration);
				global::System.GC.KeepAlive (conversationLog);
			}

		}

	}
}
