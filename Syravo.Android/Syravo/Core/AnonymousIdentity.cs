/*
 * Exposes a Java identity type and its builder to C#. AnonymousIdentity creates or wraps a Java
 * object, and its email, name and SdkGuid properties call the Java getters each time. Builder
 * methods send their string argument to Java and wrap the Builder that Java returns, so calls can
 * be chained until Build returns an IIdentity. Builder is not sealed and its methods are virtual,
 * so each is paired with a cached static delegate and an n_ entry point. Through these, Java calls
 * on a managed subclass reach the C# override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity']"
	[global::Android.Runtime.Register ("syravo/core/AnonymousIdentity", DoNotGenerateAcw=true)]
	public sealed class AnonymousIdentity : global::Java.Lang.Object, global::Syravo.Core.IIdentity {
		/// <summary>
		/// Metadata for the Java identity class; the constructor and every getter resolve their JNI
		/// method signatures through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/AnonymousIdentity", typeof (AnonymousIdentity));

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
		/// Wraps an existing Java object, for instance one returned by Build; transfer decides
		/// whether this wrapper takes over the reference.
		/// </summary>
		internal AnonymousIdentity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity']/constructor[@name='AnonymousIdentity' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AnonymousIdentity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached, so no second Java object is
			// created; otherwise allocation, handle binding and the Java no-argument constructor
			// run in that order.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference native_init = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (native_init.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity']/method[@name='getEmail' and count(parameter)=0]"
		public unsafe string? Email {
			[Register ("getEmail", "()Ljava/lang/String;", "")]
			get {
				// Each getter asks Java every time, and TransferLocalRef frees the returned local
				// string reference after it is read.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getEmail.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity']/method[@name='getName' and count(parameter)=0]"
		public unsafe string? Name {
			[Register ("getName", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity']/method[@name='getSdkGuid' and count(parameter)=0]"
		public unsafe string? SdkGuid {
			[Register ("getSdkGuid", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getSdkGuid.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity.Builder']"
		[global::Android.Runtime.Register ("syravo/core/AnonymousIdentity$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Separate metadata for the nested Java Builder class; it shadows the outer _members,
			/// so Builder calls never resolve against the identity class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/AnonymousIdentity$Builder", typeof (Builder));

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
			/// Protected rather than internal, so subclasses can also be wrapped around an existing
			/// Java object.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity.Builder']/constructor[@name='AnonymousIdentity.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				JniObjectReference native_init = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (native_init.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// Cached delegate for the Java-to-managed path of build; it is created on first
			/// request and reused after that.
			/// </summary>
			static Delegate? cb_build;
#pragma warning disable 0169
			/// <summary>
			/// The Register attribute on Build names this method, so the runtime can find the entry
			/// point when Java calls build on a managed subclass.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry point used when Java calls build: it finds the managed wrapper for the Java
			/// instance and calls the possibly overridden Build. The result becomes a local JNI
			/// reference that the Java caller owns.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Core.AnonymousIdentity.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Core.AnonymousIdentity.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lsyravo/core/Identity;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Core.IIdentity? Build ()
			{
				// Calls the Java build method and wraps the returned object as IIdentity, taking
				// over its local reference.
				return global::Java.Lang.Object.GetObject<global::Syravo.Core.IIdentity> (_members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lsyravo/core/Identity;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate? cb_withEmailIdentifier_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Same lazy caching as the build handler, here for withEmailIdentifier.
			/// </summary>
			static Delegate GetWithEmailIdentifier_Ljava_lang_String_Handler ()
			{
				if (cb_withEmailIdentifier_Ljava_lang_String_ == null)
					cb_withEmailIdentifier_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithEmailIdentifier_Ljava_lang_String_);
				return cb_withEmailIdentifier_Ljava_lang_String_;
			}

			/// <summary>
			/// DoNotTransfer is used for the incoming references because the Java caller still owns
			/// them; only the returned Builder is handed back as a new local reference.
			/// </summary>
			static IntPtr n_WithEmailIdentifier_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_email)
			{
				global::Syravo.Core.AnonymousIdentity.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Core.AnonymousIdentity.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? email = JNIEnv.GetString (native_email, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithEmailIdentifier (email));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity.Builder']/method[@name='withEmailIdentifier' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withEmailIdentifier", "(Ljava/lang/String;)Lsyravo/core/AnonymousIdentity$Builder;", "GetWithEmailIdentifier_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Core.AnonymousIdentity.Builder? WithEmailIdentifier (string? email)
			{
				// The email becomes a local JNI string that the finally block deletes even if the
				// Java call throws.
				IntPtr native_email = JNIEnv.NewString (email);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_email);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withEmailIdentifier.(Ljava/lang/String;)Lsyravo/core/AnonymousIdentity$Builder;", this, __args);
					// The Java method decides which Builder it returns; this code only wraps the
					// returned reference and takes it over.
					return global::Java.Lang.Object.GetObject<global::Syravo.Core.AnonymousIdentity.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_email);
				}
			}

			static Delegate? cb_withNameIdentifier_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithNameIdentifier_Ljava_lang_String_Handler ()
			{
				if (cb_withNameIdentifier_Ljava_lang_String_ == null)
					cb_withNameIdentifier_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithNameIdentifier_Ljava_lang_String_);
				return cb_withNameIdentifier_Ljava_lang_String_;
			}

			/// <summary>
			/// Mirrors the email entry point: it converts the Java name string and calls the
			/// managed WithNameIdentifier, which may be overridden.
			/// </summary>
			static IntPtr n_WithNameIdentifier_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
			{
				global::Syravo.Core.AnonymousIdentity.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Core.AnonymousIdentity.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithNameIdentifier (name));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='AnonymousIdentity.Builder']/method[@name='withNameIdentifier' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withNameIdentifier", "(Ljava/lang/String;)Lsyravo/core/AnonymousIdentity$Builder;", "GetWithNameIdentifier_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Core.AnonymousIdentity.Builder? WithNameIdentifier (string? name)
			{
				// Same steps as WithEmailIdentifier: create a local string, call the Java method,
				// wrap the returned Builder, and always delete the argument reference.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withNameIdentifier.(Ljava/lang/String;)Lsyravo/core/AnonymousIdentity$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Core.AnonymousIdentity.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}
		}
	}
}
