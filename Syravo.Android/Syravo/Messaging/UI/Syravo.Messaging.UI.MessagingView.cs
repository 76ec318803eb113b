/*
 * Wraps the Java view class MessagingView, a CoordinatorLayout subclass, so it can be created and
 * referenced from .NET. It exposes one static constant and the three standard view constructors:
 * one taking a context, one adding an attribute set as used during layout inflation, and one
 * adding a default style attribute. Each constructor builds the Java object through the class's
 * JniPeerMembers and binds this peer to it, unless a handle is already present.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging.ui']/class[@name='MessagingView']"
	[global::Android.Runtime.Register ("syravo/messaging/ui/MessagingView", DoNotGenerateAcw=true)]
	public partial class MessagingView : global::AndroidX.CoordinatorLayout.Widget.CoordinatorLayout {
		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging.ui']/class[@name='MessagingView']/field[@name='DEFAULT_ANIMATION_DURATION']"
		[global::Android.Runtime.Register ("DEFAULT_ANIMATION_DURATION")]
		public static long DefaultAnimationDuration {
			get {
				// Reads the static long field on every access; the ".J" suffix is the JNI
				// descriptor for long, and the value is not cached.
				return _members.StaticFields.GetInt64Value ("DEFAULT_ANIMATION_DURATION.J");
			}
		}

		/// <summary>
		/// Exposes the JNI class handle of MessagingView to other code in this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// This member is explicitly implemented as no Metadata.xml XPath class reference path match was found.
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ui/MessagingView", typeof (MessagingView));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override unsafe global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a peer is made for a MessagingView that already exists in Java, for example
		/// one inflated from a layout.
		/// </summary>
		protected MessagingView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe MessagingView (global::Android.Content.Context? context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means Java already created this object and is binding the managed
			// peer, so building a second view would be wrong.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context is null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Passing the runtime type lets a managed subclass instantiate its own Java class,
				// and SetHandle binds the peer before the Java constructor runs in
				// FinishCreateInstance.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe MessagingView (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context is null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (attrs is null ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (attrs);
			}
		}

		/// <summary>
		/// defStyleAttr is passed as a plain JNI int. Only context and attrs are references that
		/// need to be kept alive during construction.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe MessagingView (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs, int defStyleAttr) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context is null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (attrs is null ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				__args [2] = new JniArgumentValue (defStyleAttr);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (attrs);
			}
		}
	}
}
