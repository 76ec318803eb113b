/*
 * Wraps a Java configuration class and its nested Builder, so .NET code can build a request-list
 * configuration and either turn it into an Intent or show it. Calls from .NET go through the
 * static _members tables. The n_ methods carry calls the other way: Java reaches them through the
 * delegates returned by the Get...Handler methods named in each Register attribute, when a managed
 * subclass overrides a virtual member. Lists cross the boundary as java.util.List handles through
 * JavaList, and arrays as Java arrays through JNIEnv. Each temporary local reference made for an
 * argument is deleted in a finally block after the call.
 */
using System;
using System.Collections.Generic;
using Syravo.Support.Requestlist;


using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListConfiguration']"
	[global::Android.Runtime.Register ("syravo/support/requestlist/RequestListConfiguration", DoNotGenerateAcw=true)]
	public class RequestListConfiguration : global::Java.Lang.Object, global::Syravo.Configurations.IConfiguration, global::Java.IO.ISerializable {
		/// <summary>
		/// The JNI class path keys every lookup for the outer class. The nested Builder keeps its
		/// own table under the "$" path.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestListConfiguration", typeof (RequestListConfiguration));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reads the class handle directly rather than through class_ref; both return the same
		/// value.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java configuration object. This class has no
		/// public constructor, so instances come from Java, for example from a builder's Config.
		/// </summary>
		protected RequestListConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Holds the delegate Java calls for getConfigurations. It stays null until the handler is
		/// first requested and is then reused.
		/// </summary>
		static Delegate? cb_getConfigurations;
#pragma warning disable 0169
		/// <summary>
		/// The runtime asks for this handler when it registers native methods for a managed
		/// subclass. JNINativeWrapper wraps n_GetConfigurations so that exceptions are handled at
		/// the JNI boundary.
		/// </summary>
		static Delegate GetGetConfigurationsHandler ()
		{
			if (cb_getConfigurations == null)
				cb_getConfigurations = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConfigurations);
			return cb_getConfigurations;
		}

		/// <summary>
		/// Called from Java. It finds the managed peer for the Java object without taking its
		/// reference (DoNotTransfer, because the caller owns it). It then reads the possibly
		/// overridden Configurations property and returns a new local reference to a Java list
		/// built from it.
		/// </summary>
		static IntPtr n_GetConfigurations (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RequestListConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (__this.Configurations);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java getConfigurations through a virtual invoke, so an override on the Java side
		/// still runs. The returned list handle is wrapped as a JavaList that takes ownership of
		/// the local reference, so reads go to the Java list.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> Configurations {
				[global::Android.Runtime.Register ("getConfigurations", "()Ljava/util/List;", "GetGetConfigurationsHandler")]
				get {
					const string __id = "getConfigurations.()Ljava/util/List;";
					try {
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
						return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListConfiguration.Builder']"
		[global::Android.Runtime.Register ("syravo/support/requestlist/RequestListConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestListConfiguration$Builder", typeof (Builder));

			internal static new IntPtr class_ref {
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
			/// Wraps a Java builder that already exists, such as the one returned by
			/// RequestListActivity.Builder().
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same pattern as the other constructors: skip creation when the runtime has
				// already attached a Java object.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				// Start, set handle, finish: the Java builder is allocated, owned by this peer,
				// and only then constructed.
				var __result = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			/// <summary>
			/// Delegate cache for config. It is created on first request, like the other cb_ fields
			/// in this class.
			/// </summary>
			static Delegate? cb_config;
#pragma warning disable 0169
			static Delegate GetConfigHandler ()
			{
				if (cb_config == null)
					cb_config = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Config);
				return cb_config;
			}

			/// <summary>
			/// Java calls this entry for config when a managed subclass overrides Config. The
			/// managed result is returned as a new local reference that Java then owns.
			/// </summary>
			static IntPtr n_Config (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<RequestListConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Config ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Asks the Java builder for its finished configuration. The JNI signature returns a
			/// Configuration, exposed here as the IConfiguration interface.
			/// </summary>
			[global::Android.Runtime.Register ("config", "()Lsyravo/configurations/Configuration;", "GetConfigHandler")]
			public virtual unsafe global::Syravo.Configurations.IConfiguration? Config ()
			{
				const string __id = "config.()Lsyravo/configurations/Configuration;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Syravo.Configurations.IConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for the List overload of intent. The array overload keeps a separate
			/// cache, because JNI tells the two apart by signature.
			/// </summary>
			static Delegate? cb_intent_Landroid_content_Context_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetIntent_Landroid_content_Context_Ljava_util_List_Handler ()
			{
				if (cb_intent_Landroid_content_Context_Ljava_util_List_ == null)
					cb_intent_Landroid_content_Context_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Intent_Landroid_content_Context_Ljava_util_List_);
				return cb_intent_Landroid_content_Context_Ljava_util_List_;
			}

			/// <summary>
			/// Java calls this entry for the List overload of intent. The context and the list are
			/// wrapped without taking their references, because Java still holds them, and the
			/// resulting Intent goes back as a fresh local reference.
			/// </summary>
			static IntPtr n_Intent_Landroid_content_Context_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_configurations)
			{
				var __this = global::Java.Lang.Object.GetObject<RequestListConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
				var configurations = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (native_configurations, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Intent (context, configurations));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Passes a context and a list of configurations to Java and wraps the Intent it
			/// returns. A null context is sent as a zero handle.
			/// </summary>
			[global::Android.Runtime.Register ("intent", "(Landroid/content/Context;Ljava/util/List;)Landroid/content/Intent;", "GetIntent_Landroid_content_Context_Ljava_util_List_Handler")]
			public virtual unsafe global::Android.Content.Intent? Intent (global::Android.Content.Context? context, global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration>? configurations)
			{
				const string __id = "intent.(Landroid/content/Context;Ljava/util/List;)Landroid/content/Intent;";
				// The managed list is turned into a Java list before the try block. Its local
				// reference is therefore always released in finally, whether or not the Java call
				// throws.
				var native_configurations = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (configurations);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// The list goes in as a raw handle because it is a temporary local reference
					// that this method owns, not a peer's handle.
					__args [1] = new JniArgumentValue (native_configurations);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the temporary list reference. Without this, each call would hold a JNI
					// local reference until control returns to Java, and the local reference table
					// has limited room.
					JNIEnv.DeleteLocalRef (native_configurations);
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (configurations);
				}
			}

			/// <summary>
			/// Delegate cache for the array overload of intent.
			/// </summary>
			static Delegate? cb_intent_Landroid_content_Context_arrayLsyravo_configurations_Configuration_;
#pragma warning disable 0169
			static Delegate GetIntent_Landroid_content_Context_arrayLsyravo_configurations_Configuration_Handler ()
			{
				if (cb_intent_Landroid_content_Context_arrayLsyravo_configurations_Configuration_ == null)
					cb_intent_Landroid_content_Context_arrayLsyravo_configurations_Configuration_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Intent_Landroid_content_Context_arrayLsyravo_configurations_Configuration_);
				return cb_intent_Landroid_content_Context_arrayLsyravo_configurations_Configuration_;
			}

			/// <summary>
			/// Java calls this entry for the array overload. The Java array is copied into a
			/// managed array. After the managed Intent call, its elements are written back into the
			/// Java array, so element changes made by a managed override are visible to the Java
			/// caller.
			/// </summary>
			static IntPtr n_Intent_Landroid_content_Context_arrayLsyravo_configurations_Configuration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_configurations)
			{
				var __this = global::Java.Lang.Object.GetObject<RequestListConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
				var configurations = (global::Syravo.Configurations.IConfiguration[]?) JNIEnv.GetArray (native_configurations, JniHandleOwnership.DoNotTransfer, typeof (global::Syravo.Configurations.IConfiguration));
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Intent (context, configurations));
				// Write-back happens only when Java passed a non-null array; a null array has
				// nothing to copy into.
				if (configurations != null)
					JNIEnv.CopyArray (configurations, native_configurations);
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The params overload lets callers list configurations inline. For example,
			/// Intent(ctx, a, b) sends a two-element Java array holding a and b.
			/// </summary>
			[global::Android.Runtime.Register ("intent", "(Landroid/content/Context;[Lsyravo/configurations/Configuration;)Landroid/content/Intent;", "GetIntent_Landroid_content_Context_arrayLsyravo_configurations_Configuration_Handler")]
			public virtual unsafe global::Android.Content.Intent? Intent (global::Android.Content.Context? context, params global::Syravo.Configurations.IConfiguration?[]? configurations)
			{
				const string __id = "intent.(Landroid/content/Context;[Lsyravo/configurations/Configuration;)Landroid/content/Intent;";
				// NewArray makes a Java array with the managed elements; Java receives this array
				// rather than the managed one.
				var native_configurations = JNIEnv.NewArray (configurations);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_configurations);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Copies elements back from the Java array into the caller's array, so any
					// replacement Java made is visible, then frees the local reference. Both steps
					// are skipped when the caller passed a null array.
					if (configurations != null) {
						JNIEnv.CopyArray (native_configurations, configurations);
						JNIEnv.DeleteLocalRef (native_configurations);
					}
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (configurations);
				}
			}

			/// <summary>
			/// Delegate cache for the List overload of show.
			/// </summary>
			static Delegate? cb_show_Landroid_content_Context_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetShow_Landroid_content_Context_Ljava_util_List_Handler ()
			{
				if (cb_show_Landroid_content_Context_Ljava_util_List_ == null)
					cb_show_Landroid_content_Context_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Show_Landroid_content_Context_Ljava_util_List_);
				return cb_show_Landroid_content_Context_Ljava_util_List_;
			}

			/// <summary>
			/// Java calls this entry for the List overload of show when a managed subclass
			/// overrides it. Nothing is returned, so no handle is created for Java.
			/// </summary>
			static void n_Show_Landroid_content_Context_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_configurations)
			{
				var __this = global::Java.Lang.Object.GetObject<RequestListConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
				var configurations = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (native_configurations, JniHandleOwnership.DoNotTransfer)!;
				__this.Show (context, configurations);
			}
#pragma warning restore 0169

			/// <summary>
			/// Uses the same marshalling as the List overload of Intent, but calls a void Java
			/// method, so only side effects on the Java side remain.
			/// </summary>
			[global::Android.Runtime.Register ("show", "(Landroid/content/Context;Ljava/util/List;)V", "GetShow_Landroid_content_Context_Ljava_util_List_Handler")]
			public virtual unsafe void Show (global::Android.Content.Context? context, global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration>? configurations)
			{
				const string __id = "show.(Landroid/content/Context;Ljava/util/List;)V";
				// A temporary Java list is built from the managed list and deleted in finally
				// after the call.
				var native_configurations = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (configurations);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_configurations);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_configurations);
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (configurations);
				}
			}

			/// <summary>
			/// Delegate cache for the array overload of show.
			/// </summary>
			static Delegate? cb_show_Landroid_content_Context_arrayLsyravo_configurations_Configuration_;
#pragma warning disable 0169
			static Delegate GetShow_Landroid_content_Context_arrayLsyravo_configurations_Configuration_Handler ()
			{
				if (cb_show_Landroid_content_Context_arrayLsyravo_configurations_Configuration_ == null)
					cb_show_Landroid_content_Context_arrayLsyravo_configurations_Configuration_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Show_Landroid_content_Context_arrayLsyravo_configurations_Configuration_);
				return cb_show_Landroid_content_Context_arrayLsyravo_configurations_Configuration_;
			}

			/// <summary>
			/// Same copy-in and copy-back as the array overload of intent. Elements changed by a
			/// managed override are written back into the Java array.
			/// </summary>
			static void n_Show_Landroid_content_Context_arrayLsyravo_configurations_Configuration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_configurations)
			{
				var __this = global::Java.Lang.Object.GetObject<RequestListConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
				var configurations = (global::Syravo.Configurations.IConfiguration[]?) JNIEnv.GetArray (native_configurations, JniHandleOwnership.DoNotTransfer, typeof (global::Syravo.Configurations.IConfiguration));
				__this.Show (context, configurations);
				if (configurations != null)
					JNIEnv.CopyArray (configurations, native_configurations);
			}
#pragma warning restore 0169

			/// <summary>
			/// params form of Show. An empty argument list sends a zero-length Java array rather
			/// than null.
			/// </summary>
			[global::Android.Runtime.Register ("show", "(Landroid/content/Context;[Lsyravo/configurations/Configuration;)V", "GetShow_Landroid_content_Context_arrayLsyravo_configurations_Configuration_Handler")]
			public virtual unsafe void Show (global::Android.Content.Context? context, params global::Syravo.Configurations.IConfiguration?[]? configurations)
			{
				const string __id = "show.(Landroid/content/Context;[Lsyravo/configurations/Configuration;)V";
				// The Java array built here is both the argument and the source of the copy-back
				// in finally.
				var native_configurations = JNIEnv.NewArray (configurations);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_configurations);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// When configurations is null there is no array to sync or free, so both steps
					// are skipped.
					if (configurations != null) {
						JNIEnv.CopyArray (native_configurations, configurations);
						JNIEnv.DeleteLocalRef (native_configurations);
					}
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (configurations);
				}
			}

			/// <summary>
			/// Delegate cache for withContactUsButtonVisible, typed with a bool parameter to match
			/// the "(Z)" signature.
			/// </summary>
			static Delegate? cb_withContactUsButtonVisible_Z;
#pragma warning disable 0169
			static Delegate GetWithContactUsButtonVisible_ZHandler ()
			{
				if (cb_withContactUsButtonVisible_Z == null)
					cb_withContactUsButtonVisible_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithContactUsButtonVisible_Z);
				return cb_withContactUsButtonVisible_Z;
			}

			/// <summary>
			/// The flag arrives as a plain JNI boolean and needs no peer lookup, unlike the object
			/// arguments of the other entries.
			/// </summary>
			static IntPtr n_WithContactUsButtonVisible_Z (IntPtr jnienv, IntPtr native__this, bool showContactUsButton)
			{
				var __this = global::Java.Lang.Object.GetObject<RequestListConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithContactUsButtonVisible (showContactUsButton));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Sends the flag as the one boolean argument and wraps the builder that Java returns.
			/// Because a builder comes back, calls can be chained, for example
			/// WithContactUsButtonVisible(false).Config().
			/// </summary>
			[global::Android.Runtime.Register ("withContactUsButtonVisible", "(Z)Lsyravo/support/requestlist/RequestListConfiguration$Builder;", "GetWithContactUsButtonVisible_ZHandler")]
			public virtual unsafe global::Syravo.Support.Requestlist.RequestListConfiguration.Builder? WithContactUsButtonVisible (bool showContactUsButton)
			{
				const string __id = "withContactUsButtonVisible.(Z)Lsyravo/support/requestlist/RequestListConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A bool fits straight into a JniArgumentValue slot, so no temporary reference
					// is made and the finally block has nothing to release.
					__args [0] = new JniArgumentValue (showContactUsButton);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.RequestListConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}
}
