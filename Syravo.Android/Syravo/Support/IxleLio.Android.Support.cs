/*
 * Exposes three Java classes from the syravo/support package to .NET as managed peers: a settings
 * object with one availability flag, a screen-size enum, and a UI helper class with static methods
 * and overridable instance methods. Each bound method fills a small JNI argument buffer, calls the
 * Java method through its class's peer-member table using a "name.signature" key, and wraps any
 * returned Java reference in a managed object. The overridable members also work in the other
 * direction: Java calls a static n_ method, which finds the managed peer and forwards to the
 * virtual member, so a managed subclass override runs. No public constructors exist, so instances
 * only come from wrapping Java objects that already exist.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Syravo.Support {
	/// <summary>
	/// The Register name must match the Java class's JNI name exactly, or the class lookup in
	/// _members fails; DoNotGenerateAcw means no Android callable wrapper is built for this type,
	/// because the Java class already exists.
	/// </summary>
	[Register ("syravo/support/TicketFormSettings", DoNotGenerateAcw=true)]
	public class TicketFormSettings : global::Java.Lang.Object {

		/// <summary>
		/// Cached delegate for the Java-to-managed isAvailable callback. It is held in a static
		/// field so the delegate handed to native code stays reachable for as long as the process
		/// runs.
		/// </summary>
		static Delegate cb_isAvailable;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in IsAvailable's Register attribute. The runtime calls it when it binds
		/// Java isAvailable to a managed implementation; the wrapper is created on the first
		/// request and the same instance is returned afterwards.
		/// </summary>
		static Delegate GetIsAvailableHandler ()
		{
			if (cb_isAvailable == null)
				cb_isAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAvailable);
			return cb_isAvailable;
		}

		/// <summary>
		/// Entry point Java reaches for isAvailable on an object with a managed peer. It resolves
		/// the peer from the raw handle without taking ownership of the caller's reference, then
		/// reads the virtual property so a subclass override decides the boolean.
		/// </summary>
		static bool n_IsAvailable (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.TicketFormSettings __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.TicketFormSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsAvailable;
		}
#pragma warning restore 0169

		/// <summary>
		/// Resolves the Java class and caches method and field lookups by their "name.signature"
		/// keys; class_ref, JniPeerMembers and both Threshold members all read from this one table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/TicketFormSettings", typeof (TicketFormSettings));

		/// <summary>
		/// Raw JNI handle of the Java class; `new` hides the inherited member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base object which Java class and managed type
		/// this binding stands for. Instance calls compare the object's runtime type against them
		/// to choose virtual or non-virtual dispatch, so a subclass override that calls base
		/// reaches the Java code instead of re-entering itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wrapping constructor used when a Java reference enters managed code; transfer says
		/// whether the new peer takes over the reference or leaves it with the caller.
		/// </summary>
		protected TicketFormSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Ties the getter to Java isAvailable with signature ()Z, which takes no arguments and
		/// returns a boolean, and names GetIsAvailableHandler as the connector for calls coming
		/// from Java.
		/// </summary>
		[Register ("isAvailable", "()Z", "GetIsAvailableHandler")]
		public virtual unsafe bool IsAvailable {
			get {
				// Passes null for the argument buffer because the method takes no parameters; the
				// key has to match the signature in the Register attribute above.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isAvailable.()Z", this, null);
			}
		}

	}
	/// <summary>
	/// Same mapping rules as TicketFormSettings: the JNI name must match the Java class, and no
	/// callable wrapper is built for it.
	/// </summary>
	[Register ("syravo/support/UiUtils", DoNotGenerateAcw=true)]
	public class UiUtils : global::Java.Lang.Object {

		/// <summary>
		/// Managed view of the Java enum nested in UiUtils (the $ marks the nesting in the JNI
		/// name). Its six constants are exposed as static properties.
		/// </summary>
		[Register ("syravo/support/UiUtils$ScreenSize", DoNotGenerateAcw=true)]
		public sealed class ScreenSize : global::Java.Lang.Enum {

			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/UiUtils$ScreenSize", typeof (ScreenSize));

			/// <summary>
			/// Each constant property reads the Java static field again on every access and wraps
			/// the local reference it returns. TransferLocalRef hands that reference to the
			/// wrapper, which releases it. The field key joins the constant's name with the enum's
			/// type descriptor.
			/// </summary>
			[Register ("LARGE")]
			public static global::Syravo.Support.UiUtils.ScreenSize Large {
				get {
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils.ScreenSize> (_members.StaticFields.GetObjectValue ("LARGE.Lsyravo/support/UiUtils$ScreenSize;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NORMAL")]
			public static global::Syravo.Support.UiUtils.ScreenSize Normal {
				get {
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils.ScreenSize> (_members.StaticFields.GetObjectValue ("NORMAL.Lsyravo/support/UiUtils$ScreenSize;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("SMALL")]
			public static global::Syravo.Support.UiUtils.ScreenSize Small {
				get {
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils.ScreenSize> (_members.StaticFields.GetObjectValue ("SMALL.Lsyravo/support/UiUtils$ScreenSize;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("UNDEFINED")]
			public static global::Syravo.Support.UiUtils.ScreenSize Undefined {
				get {
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils.ScreenSize> (_members.StaticFields.GetObjectValue ("UNDEFINED.Lsyravo/support/UiUtils$ScreenSize;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("UNKNOWN")]
			public static global::Syravo.Support.UiUtils.ScreenSize Unknown {
				get {
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils.ScreenSize> (_members.StaticFields.GetObjectValue ("UNKNOWN.Lsyravo/support/UiUtils$ScreenSize;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("X_LARGE")]
			public static global::Syravo.Support.UiUtils.ScreenSize XLarge {
				get {
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils.ScreenSize> (_members.StaticFields.GetObjectValue ("X_LARGE.Lsyravo/support/UiUtils$ScreenSize;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI handle of the enum's own Java class, separate from UiUtils.class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The enum's threshold pair points at its own class and type, so its inherited
			/// instance calls dispatch against the enum rather than UiUtils.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only this assembly, through the runtime's wrapping, creates instances;
			/// combined with sealed, no outside code can construct or derive a ScreenSize.
			/// </summary>
			internal ScreenSize (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Converts name to a Java string, calls the enum's static valueOf, and wraps the
			/// constant it returns. The name must equal a constant name exactly, so "LARGE" matches
			/// and "Large" makes Java's valueOf throw.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/support/UiUtils$ScreenSize;", "")]
			public static unsafe global::Syravo.Support.UiUtils.ScreenSize ValueOf (string name)
			{
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsyravo/support/UiUtils$ScreenSize;", __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils.ScreenSize> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs on both return and throw, so the temporary Java string's local
					// reference is always released.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// Asks Java for an array of every constant in declaration order and turns it into a
			/// managed array of wrappers. A new array is fetched on each call; TransferLocalRef
			/// releases the Java array's local reference.
			/// </summary>
			[Register ("values", "()[Lsyravo/support/UiUtils$ScreenSize;", "")]
			public static unsafe global::Syravo.Support.UiUtils.ScreenSize[] Values ()
			{
				const string __id = "values.()[Lsyravo/support/UiUtils$ScreenSize;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Syravo.Support.UiUtils.ScreenSize[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Support.UiUtils.ScreenSize));
				} finally {
				}
			}

		}


		/// <summary>
		/// One cached callback per overridable Java method, each named after that method's JNI
		/// signature and filled lazily like cb_isAvailable.
		/// </summary>
		static Delegate cb_internalDismissKeyboard_Landroid_app_Activity_;
#pragma warning disable 0169
		static Delegate GetInternalDismissKeyboard_Landroid_app_Activity_Handler ()
		{
			if (cb_internalDismissKeyboard_Landroid_app_Activity_ == null)
				cb_internalDismissKeyboard_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_InternalDismissKeyboard_Landroid_app_Activity_);
			return cb_internalDismissKeyboard_Landroid_app_Activity_;
		}

		/// <summary>
		/// Java-to-managed path for internalDismissKeyboard(Activity). It wraps the receiver and
		/// the argument without taking ownership, because those references belong to the JNI call,
		/// then dispatches virtually.
		/// </summary>
		static void n_InternalDismissKeyboard_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
		{
			global::Syravo.Support.UiUtils __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.InternalDismissKeyboard (activity);
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate cache for the View overload: Java tells the overloads apart by signature, so
		/// each one needs its own callback.
		/// </summary>
		static Delegate cb_internalDismissKeyboard_Landroid_view_View_;
#pragma warning disable 0169
		static Delegate GetInternalDismissKeyboard_Landroid_view_View_Handler ()
		{
			if (cb_internalDismissKeyboard_Landroid_view_View_ == null)
				cb_internalDismissKeyboard_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_InternalDismissKeyboard_Landroid_view_View_);
			return cb_internalDismissKeyboard_Landroid_view_View_;
		}

		/// <summary>
		/// Same forwarding as the Activity version, routed to the View overload of
		/// InternalDismissKeyboard.
		/// </summary>
		static void n_InternalDismissKeyboard_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_focusedView)
		{
			global::Syravo.Support.UiUtils __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View focusedView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_focusedView, JniHandleOwnership.DoNotTransfer);
			__this.InternalDismissKeyboard (focusedView);
		}
#pragma warning restore 0169

		static Delegate cb_internalResolveColor_ILandroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetInternalResolveColor_ILandroid_content_Context_Handler ()
		{
			if (cb_internalResolveColor_ILandroid_content_Context_ == null)
				cb_internalResolveColor_ILandroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_I) n_InternalResolveColor_ILandroid_content_Context_);
			return cb_internalResolveColor_ILandroid_content_Context_;
		}

		/// <summary>
		/// The int color id arrives as a plain JNI int and needs no wrapping; the managed result is
		/// returned to Java unchanged.
		/// </summary>
		static int n_InternalResolveColor_ILandroid_content_Context_ (IntPtr jnienv, IntPtr native__this, int colorId, IntPtr native_context)
		{
			global::Syravo.Support.UiUtils __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.InternalResolveColor (colorId, context);
		}
#pragma warning restore 0169

		static Delegate cb_internalSetTint_ILandroid_graphics_drawable_Drawable_Landroid_view_View_;
#pragma warning disable 0169
		static Delegate GetInternalSetTint_ILandroid_graphics_drawable_Drawable_Landroid_view_View_Handler ()
		{
			if (cb_internalSetTint_ILandroid_graphics_drawable_Drawable_Landroid_view_View_ == null)
				cb_internalSetTint_ILandroid_graphics_drawable_Drawable_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_V) n_InternalSetTint_ILandroid_graphics_drawable_Drawable_Landroid_view_View_);
			return cb_internalSetTint_ILandroid_graphics_drawable_Drawable_Landroid_view_View_;
		}

		/// <summary>
		/// Unpacks the arguments in Java's parameter order (int, Drawable, View) before forwarding;
		/// a Java null for either object reaches the override as the wrapped value of a null
		/// handle.
		/// </summary>
		static void n_InternalSetTint_ILandroid_graphics_drawable_Drawable_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, int color, IntPtr native_drawable, IntPtr native_view)
		{
			global::Syravo.Support.UiUtils __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Drawables.Drawable drawable = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_drawable, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			__this.InternalSetTint (color, drawable, view);
		}
#pragma warning restore 0169

		static Delegate cb_internalShowKeyboard_Landroid_view_View_;
#pragma warning disable 0169
		static Delegate GetInternalShowKeyboard_Landroid_view_View_Handler ()
		{
			if (cb_internalShowKeyboard_Landroid_view_View_ == null)
				cb_internalShowKeyboard_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_InternalShowKeyboard_Landroid_view_View_);
			return cb_internalShowKeyboard_Landroid_view_View_;
		}

		/// <summary>
		/// Forwards internalShowKeyboard from Java to the virtual managed method, using the same
		/// non-owning wrap of the View as the dismiss callbacks.
		/// </summary>
		static void n_InternalShowKeyboard_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
		{
			global::Syravo.Support.UiUtils __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			__this.InternalShowKeyboard (view);
		}
#pragma warning restore 0169

		static Delegate cb_internalThemeAttributeToColor_ILandroid_content_Context_I;
#pragma warning disable 0169
		static Delegate GetInternalThemeAttributeToColor_ILandroid_content_Context_IHandler ()
		{
			if (cb_internalThemeAttributeToColor_ILandroid_content_Context_I == null)
				cb_internalThemeAttributeToColor_ILandroid_content_Context_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILI_I) n_InternalThemeAttributeToColor_ILandroid_content_Context_I);
			return cb_internalThemeAttributeToColor_ILandroid_content_Context_I;
		}

		/// <summary>
		/// Both int arguments pass straight through, and only the Context needs a peer lookup.
		/// </summary>
		static int n_InternalThemeAttributeToColor_ILandroid_content_Context_I (IntPtr jnienv, IntPtr native__this, int themeAttributeId, IntPtr native_context, int fallbackColorId)
		{
			global::Syravo.Support.UiUtils __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.InternalThemeAttributeToColor (themeAttributeId, context, fallbackColorId);
		}
#pragma warning restore 0169

		static Delegate cb_internalThemeAttributeToPixels_ILandroid_content_Context_IF;
#pragma warning disable 0169
		static Delegate GetInternalThemeAttributeToPixels_ILandroid_content_Context_IFHandler ()
		{
			if (cb_internalThemeAttributeToPixels_ILandroid_content_Context_IF == null)
				cb_internalThemeAttributeToPixels_ILandroid_content_Context_IF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILIF_I) n_InternalThemeAttributeToPixels_ILandroid_content_Context_IF);
			return cb_internalThemeAttributeToPixels_ILandroid_content_Context_IF;
		}

		/// <summary>
		/// The float and both ints reach the managed method unchanged; the int it returns goes back
		/// to Java as the result.
		/// </summary>
		static int n_InternalThemeAttributeToPixels_ILandroid_content_Context_IF (IntPtr jnienv, IntPtr native__this, int themeAttributeId, IntPtr native_context, int fallbackUnitType, float fallbackUnitValue)
		{
			global::Syravo.Support.UiUtils __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.UiUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.InternalThemeAttributeToPixels (themeAttributeId, context, fallbackUnitType, fallbackUnitValue);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Java CharSequence as is; DecodeHtmlEntities below offers the string form.
		/// </summary>
		[Register ("decodeHtmlEntities", "(Ljava/lang/String;)Ljava/lang/CharSequence;", "")]
		public static unsafe global::Java.Lang.ICharSequence DecodeHtmlEntitiesFormatted (string html)
		{
			const string __id = "decodeHtmlEntities.(Ljava/lang/String;)Ljava/lang/CharSequence;";
			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the temporary Java string whether the call succeeds or throws.
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		/// <summary>
		/// ToString turns the CharSequence into a .NET string, and the null-conditional makes a
		/// null result from Java come back as null instead of throwing.
		/// </summary>
		public static string DecodeHtmlEntities (string html)
		{
			return DecodeHtmlEntitiesFormatted (html)?.ToString ();
		}

		/// <summary>
		/// Static call, so no UiUtils instance is needed; a null activity is sent as a Java null.
		/// DismissKeyboard(null) without a cast does not compile, because both overloads accept
		/// null, so cast to Activity or View to pick one.
		/// </summary>
		[Register ("dismissKeyboard", "(Landroid/app/Activity;)V", "")]
		public static unsafe void DismissKeyboard (global::Android.App.Activity activity)
		{
			const string __id = "dismissKeyboard.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) activity) == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the managed peer reachable until the Java call returns, so the handle
				// copied into the argument buffer stays valid for the whole call.
				GC.KeepAlive (activity);
			}
		}

		[Register ("dismissKeyboard", "(Landroid/view/View;)V", "")]
		public static unsafe void DismissKeyboard (global::Android.Views.View view)
		{
			const string __id = "dismissKeyboard.(Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) view) == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// Managed callers reach Java through a virtual call, or a non-virtual one from a subclass
		/// according to the threshold check. The connector in Register lets Java calls land in a
		/// managed override through n_InternalDismissKeyboard_Landroid_app_Activity_.
		/// </summary>
		[Register ("internalDismissKeyboard", "(Landroid/app/Activity;)V", "GetInternalDismissKeyboard_Landroid_app_Activity_Handler")]
		public virtual unsafe void InternalDismissKeyboard (global::Android.App.Activity activity)
		{
			const string __id = "internalDismissKeyboard.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) activity) == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		[Register ("internalDismissKeyboard", "(Landroid/view/View;)V", "GetInternalDismissKeyboard_Landroid_view_View_Handler")]
		public virtual unsafe void InternalDismissKeyboard (global::Android.Views.View focusedView)
		{
			// Differs from the Activity overload only in the key and argument type; the key
			// decides which Java overload runs.
			const string __id = "internalDismissKeyboard.(Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) focusedView) == null ? IntPtr.Zero : ((global::Java.Lang.Object) focusedView).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (focusedView);
			}
		}

		[Register ("internalResolveColor", "(ILandroid/content/Context;)I", "GetInternalResolveColor_ILandroid_content_Context_Handler")]
		public virtual unsafe int InternalResolveColor (int colorId, global::Android.Content.Context context)
		{
			const string __id = "internalResolveColor.(ILandroid/content/Context;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (colorId);
				__args [1] = new JniArgumentValue (((object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[Register ("internalSetTint", "(ILandroid/graphics/drawable/Drawable;Landroid/view/View;)V", "GetInternalSetTint_ILandroid_graphics_drawable_Drawable_Landroid_view_View_Handler")]
		public virtual unsafe void InternalSetTint (int color, global::Android.Graphics.Drawables.Drawable drawable, global::Android.Views.View view)
		{
			// The key must list the parameters as int, Drawable, View, matching the order in which
			// the three slots are filled below.
			const string __id = "internalSetTint.(ILandroid/graphics/drawable/Drawable;Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (color);
				__args [1] = new JniArgumentValue (((object) drawable) == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
				__args [2] = new JniArgumentValue (((object) view) == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both object arguments are kept alive; the int needs no such care.
				GC.KeepAlive (drawable);
				GC.KeepAlive (view);
			}
		}

		[Register ("internalShowKeyboard", "(Landroid/view/View;)V", "GetInternalShowKeyboard_Landroid_view_View_Handler")]
		public virtual unsafe void InternalShowKeyboard (global::Android.Views.View view)
		{
			// Same single-slot shape as InternalDismissKeyboard(View), aimed at Java
			// internalShowKeyboard.
			const string __id = "internalShowKeyboard.(Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) view) == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (view);
			}
		}

		[Register ("internalThemeAttributeToColor", "(ILandroid/content/Context;I)I", "GetInternalThemeAttributeToColor_ILandroid_content_Context_IHandler")]
		public virtual unsafe int InternalThemeAttributeToColor (int themeAttributeId, global::Android.Content.Context context, int fallbackColorId)
		{
			const string __id = "internalThemeAttributeToColor.(ILandroid/content/Context;I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (themeAttributeId);
				__args [1] = new JniArgumentValue (((object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [2] = new JniArgumentValue (fallbackColorId);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[Register ("internalThemeAttributeToPixels", "(ILandroid/content/Context;IF)I", "GetInternalThemeAttributeToPixels_ILandroid_content_Context_IFHandler")]
		public virtual unsafe int InternalThemeAttributeToPixels (int themeAttributeId, global::Android.Content.Context context, int fallbackUnitType, float fallbackUnitValue)
		{
			// Four slots in signature order I, L, I, F; the float is passed as a JNI float with no
			// conversion, and the int result comes back unchanged.
			const string __id = "internalThemeAttributeToPixels.(ILandroid/content/Context;IF)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (themeAttributeId);
				__args [1] = new JniArgumentValue (((object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [2] = new JniArgumentValue (fallbackUnitType);
				__args [3] = new JniArgumentValue (fallbackUnitValue);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Static counterpart of InternalResolveColor: same arguments and key shape, but invoked on
		/// the class instead of an instance, so no override is involved.
		/// </summary>
		[Register ("resolveColor", "(ILandroid/content/Context;)I", "")]
		public static unsafe int ResolveColor (int colorId, global::Android.Content.Context context)
		{
			const string __id = "resolveColor.(ILandroid/content/Context;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (colorId);
				__args [1] = new JniArgumentValue (((object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Static counterpart of InternalSetTint with the same argument order; null drawable or
		/// view are sent as Java nulls.
		/// </summary>
		[Register ("setTint", "(ILandroid/graphics/drawable/Drawable;Landroid/view/View;)V", "")]
		public static unsafe void SetTint (int color, global::Android.Graphics.Drawables.Drawable drawable, global::Android.Views.View view)
		{
			const string __id = "setTint.(ILandroid/graphics/drawable/Drawable;Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (color);
				__args [1] = new JniArgumentValue (((object) drawable) == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
				__args [2] = new JniArgumentValue (((object) view) == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (drawable);
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// Hands the given peer's Java handle, or a Java null for null, to the Java class's static
		/// setUiUtils.
		/// </summary>
		[Register ("setUiUtils", "(Lsyravo/support/UiUtils;)V", "")]
		public static unsafe void SetUiUtils (global::Syravo.Support.UiUtils uiUtils)
		{
			const string __id = "setUiUtils.(Lsyravo/support/UiUtils;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (uiUtils == null ? IntPtr.Zero : ((global::Java.Lang.Object) uiUtils).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (uiUtils);
			}
		}

		/// <summary>
		/// The view goes first and the int second, matching (Landroid/view/View;I)V;
		/// visibilityState is passed through without checks.
		/// </summary>
		[Register ("setVisibility", "(Landroid/view/View;I)V", "")]
		public static unsafe void SetVisibility (global::Android.Views.View view, int visibilityState)
		{
			const string __id = "setVisibility.(Landroid/view/View;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((object) view) == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue (visibilityState);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// Static counterpart of InternalShowKeyboard; a null view is sent as a Java null.
		/// </summary>
		[Register ("showKeyboard", "(Landroid/view/View;)V", "")]
		public static unsafe void ShowKeyboard (global::Android.Views.View view)
		{
			const string __id = "showKeyboard.(Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) view) == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// Static counterpart of InternalThemeAttributeToColor, with the fallback color id again in
		/// the third slot.
		/// </summary>
		[Register ("themeAttributeToColor", "(ILandroid/content/Context;I)I", "")]
		public static unsafe int ThemeAttributeToColor (int themeAttributeId, global::Android.Content.Context context, int fallbackColorId)
		{
			const string __id = "themeAttributeToColor.(ILandroid/content/Context;I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (themeAttributeId);
				__args [1] = new JniArgumentValue (((object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [2] = new JniArgumentValue (fallbackColorId);
				return _members.StaticMethods.InvokeInt32Method (__id, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Declared after the methods that use it; C# runs static field initializers before any
		/// static member of the type is used, so those methods never see it unset.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/UiUtils", typeof (UiUtils));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Points at UiUtils itself, so the internal* methods choose virtual or non-virtual
		/// dispatch by comparing against UiUtils, not against the nested enum.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected wrapping constructor: subclasses can derive from UiUtils, but instances still
		/// come only from existing Java references.
		/// </summary>
		protected UiUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
