/*
 * Exposes a Java hierarchy of messaging updates to C#, so managed code can build, read and
 * dispatch the update objects that the Java side defines. Each class is bound to a Java class by
 * its JNI name and forwards its public constructors, getters and methods through its own
 * JniPeerMembers table, which caches JNI method IDs keyed by "name.signature". Calls go both ways:
 * managed callers reach Java through InstanceMethods or StaticMethods, while the lazily built n_
 * delegates let Java reach managed overrides. Each public constructor follows one order: convert
 * arguments to JNI values, create the Java instance, attach its handle, then finish construction,
 * releasing temporary local references and keeping argument wrappers alive until the call returns.
 * Action and State are the two abstract branches, and ActionInvoker and StateInvoker wrap Java
 * instances of them whose concrete class has no managed binding.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Util;
using System;
using System.Collections.Generic;
using Object = Java.Lang.Object;
using Android.App;

namespace Syravo.Messaging
{
	/// <summary>
	/// Binds to the existing Java class syravo/messaging/Update; DoNotGenerateAcw stops a Java
	/// callable wrapper from being produced for this type, so the runtime uses the Java class as it
	/// is. Being abstract, it is only created through a subclass or through the handle-wrapping
	/// constructor.
	/// </summary>
	[Register("syravo/messaging/Update", DoNotGenerateAcw = true)]
    public abstract class Update : Object
    {
        /// <summary>
        /// Each const mirrors the Java static field named in its Register attribute; as C#
        /// constants their values are compiled into callers, so reading them makes no JNI call.
        /// </summary>
        [Register("APPLY_MESSAGING_ITEMS")]
        public const string ApplyMessagingItems = "apply_messaging_items";

        [Register("HIDE_TYPING")]
        public const string HideTyping = "hide_typing";

        [Register("NAVIGATION")]
        public const string Navigation = "navigation";

        [Register("SHOW_TYPING")]
        public const string ShowTyping = "show_typing";

        [Register("UPDATE_CONNECTION_STATE")]
        public const string UpdateConnectionState = "update_connection_state";

        [Register("UPDATE_INPUT_FIELD_STATE")]
        public const string UpdateInputFieldState = "update_input_field_state";

        /// <summary>
        /// JNI lookup table for syravo/messaging/Update; every method and constructor call below
        /// finds its method ID here by the "name.signature" string and reuses the cached ID on
        /// later calls. Nested classes declare their own table because IDs are looked up per Java
        /// class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update", typeof(Update));

        /// <summary>
        /// Raw JNI handle of the Java class, for code in this assembly that needs the jclass
        /// directly, for example to test an object's type.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The Java.Lang.Object base resolves its own JNI calls through this property, so returning
        /// this class's table keeps those lookups on syravo/messaging/Update and not on a base
        /// class.
        /// </summary>
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType name the Java class and managed type this binding
        /// stands for; when the instance is a C# subclass, the runtime uses them to call the Java
        /// method non-virtually instead of dispatching back into the managed override and
        /// recursing.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists; the transfer value says
        /// whether the wrapper takes over the given reference or only borrows it.
        /// </summary>
        protected Update(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Reads the update's type string from the Java getType method.
        /// </summary>
        public virtual unsafe string Type
        {
            [Register("getType", "()Ljava/lang/String;", "GetGetTypeHandler")]
            get
            {
                // InvokeVirtualObjectMethod returns a local reference; GetString with
                // TransferLocalRef copies it into a managed string and releases that reference, so
                // nothing leaks per call.
                return global::Android.Runtime.JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getType.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached delegate for Java-to-managed calls of getType; created once on first request and
        /// reused after that.
        /// </summary>
        static Delegate cb_getType;
        /// <summary>
        /// Named in the Register attribute on Type; the runtime calls it when registering natives
        /// for a managed subclass, so Java calls to getType reach the C# Type override.
        /// </summary>
        static Delegate GetGetTypeHandler()
        {
            if (cb_getType == null)
            {
                cb_getType = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetType);
            }
            return cb_getType;
        }

        /// <summary>
        /// Java-side entry point: finds the managed wrapper for the calling Java object without
        /// taking over its reference, reads Type and returns the result as a new local Java string
        /// for the Java caller to own.
        /// </summary>
        static IntPtr n_GetType(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Messaging.Update __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.Type);
        }

        /// <summary>
        /// Creates a new Java Update with the given type string; the base call attaches no handle,
        /// so the body does the construction.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe Update(string type) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already present when the runtime built this managed object for a Java
            // instance that exists; creating a second Java object then would detach the pair, so
            // the body stops here.
            if (Handle != IntPtr.Zero)
                return;

            // The managed string becomes a JNI local reference that must be freed in the finally
            // block, because the local reference table has a limited size.
            IntPtr native_type = JNIEnv.NewString(type);
            try
            {
                // Arguments are packed into a stack buffer that matches the constructor signature,
                // one slot per parameter; it lives only for the duration of this method.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_type);
                // GetType() is the runtime type, so a C# subclass gets a Java instance of its own
                // Java class. SetHandle must come before FinishCreateInstance: the Java
                // constructor may call overridden methods, and those calls can only reach this
                // object once the handle is attached. TransferLocalRef lets the wrapper take over
                // the local reference.
                JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;)V", GetType(), __args);
                SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                // Runs even when construction throws, so the temporary Java string is always
                // released.
                JNIEnv.DeleteLocalRef(native_type);
            }
        }

        /// <summary>
        /// Abstract branch for updates that act on an Activity through navigate; it binds to the
        /// Java nested class Update$Action.
        /// </summary>
        [Register("syravo/messaging/Update$Action", DoNotGenerateAcw = true)]
        public abstract class Action : Update
        {
            /// <summary>
            /// Separate lookup table for Update$Action; without it, calls would be resolved against
            /// the outer class and would not find navigate.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$Action", typeof(Update.Action));

            /// <summary>
            /// "new" hides the outer class_ref so that Update.Action.class_ref gives the jclass of
            /// the nested Java class.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Handle-wrapping constructor passed up to Update's; it is used by ActionInvoker and
            /// by subclasses when the runtime wraps an existing Java object.
            /// </summary>
            protected Action(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// The single abstract member; concrete subclasses decide how the Activity is used, and
            /// ActionInvoker forwards it to Java.
            /// </summary>
            [Register("navigate", "(Landroid/app/Activity;)V", "GetNavigate_Landroid_app_Activity_Handler")]
            public abstract void Navigate(global::Android.App.Activity p0);

            /// <summary>
            /// Cached delegate for Java-to-managed navigate calls, created on first use by the
            /// handler below.
            /// </summary>
            static Delegate cb_navigate_Landroid_app_Activity_;
            /// <summary>
            /// Registered handler that lets Java's navigate reach a C# override of Navigate in a
            /// managed subclass.
            /// </summary>
            static Delegate GetNavigate_Landroid_app_Activity_Handler()
            {
                if (cb_navigate_Landroid_app_Activity_ == null)
                    cb_navigate_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_Navigate_Landroid_app_Activity_);
                return cb_navigate_Landroid_app_Activity_;
            }

            /// <summary>
            /// Turns both JNI references into managed wrappers without taking them over, since they
            /// belong to the Java caller, then dispatches virtually to the managed Navigate.
            /// </summary>
            static void n_Navigate_Landroid_app_Activity_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Syravo.Messaging.Update.Action __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.Action>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity>(native_p0, JniHandleOwnership.DoNotTransfer);
                __this.Navigate(p0);
            }

            /// <summary>
            /// Builds a Java Update$Action carrying the given type string, in the same order as the
            /// Update constructor: handle check, local string, create, attach, finish, release.
            /// </summary>
            [Register(".ctor", "(Ljava/lang/String;)V", "")]
            public unsafe Action(string type) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                IntPtr native_type = JNIEnv.NewString(type);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_type);
                    JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;)V", GetType(), __args);
                    SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;)V", this, __args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_type);
                }
            }

            /// <summary>
            /// Concrete action bound to Update$Action$Navigation; it carries an Intent and possibly
            /// a request code, and its Navigate runs the Java navigate implementation.
            /// </summary>
            [Register("syravo/messaging/Update$Action$Navigation", DoNotGenerateAcw = true)]
            public class Navigation : Update.Action {
                /// <summary>
                /// Lookup table for the Navigation Java class, which declares both constructors and
                /// navigate used below.
                /// </summary>
                static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$Action$Navigation", typeof(Update.Action.Navigation));

                internal static new IntPtr class_ref
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                public override JniPeerMembers JniPeerMembers
                {
                    get { return _members; }
                }

                protected override IntPtr ThresholdClass
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                protected override System.Type ThresholdType
                {
                    get { return _members.ManagedPeerType; }
                }

                /// <summary>
                /// Wraps an existing Java Navigation instance; the runtime uses it when Java
                /// returns one to managed code.
                /// </summary>
                protected Navigation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                /// <summary>
                /// Creates a Java Navigation from an Intent alone, without a request code.
                /// </summary>
                [Register(".ctor", "(Landroid/content/Intent;)V", "")]
                public unsafe Navigation(global::Android.Content.Intent intent) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    try {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        // A null intent is sent as a zero handle, which JNI treats as Java null;
                        // what the Java constructor does with it is up to that class.
                        __args [0] = new JniArgumentValue (intent == null ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
                        JniObjectReference _o = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Intent;)V", GetType (), __args);
                        SetHandle (_o.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Intent;)V", this, __args);
                    } finally {
                        // Keeps the Intent wrapper reachable until the JNI call has returned, so
                        // the garbage collector cannot release its handle while Java is still
                        // reading it.
                        GC.KeepAlive (intent);
                    }
                }

                /// <summary>
                /// Overload that also passes an int request code, sent as a primitive JNI int with
                /// no boxing.
                /// </summary>
                [Register(".ctor", "(Landroid/content/Intent;I)V", "")]
                public unsafe Navigation(global::Android.Content.Intent intent, int requestCode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    try {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                        __args [0] = new JniArgumentValue (intent == null ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
                        __args [1] = new JniArgumentValue (requestCode);
                        JniObjectReference _o = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Intent;I)V", GetType (), __args);
                        SetHandle (_o.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Intent;I)V", this, __args);
                    } finally {
                        GC.KeepAlive (intent);
                    }
                }

                /// <summary>
                /// Cached callback for Java-to-managed navigate on this class; it is separate from
                /// Action's field because each class registers its own handler.
                /// </summary>
                static Delegate cb_navigate_Landroid_app_Activity_;
                [Register("navigate", "(Landroid/app/Activity;)V", "GetNavigate_Landroid_app_Activity_Handler")]
                public override unsafe void Navigate(global::Android.App.Activity activity)
                {
                    try {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue (activity == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
                        // InvokeVirtualVoidMethod dispatches virtually for a plain Navigation, and
                        // for a C# subclass the threshold members make it call this class's Java
                        // implementation directly, avoiding recursion into the override.
                        _members.InstanceMethods.InvokeVirtualVoidMethod ("navigate.(Landroid/app/Activity;)V", this, __args);
                    } finally {
                        GC.KeepAlive (activity);
                    }
                }

                /// <summary>
                /// Registered handler that builds the navigate callback delegate once and returns
                /// the cached one after that.
                /// </summary>
                static Delegate GetNavigate_Landroid_app_Activity_Handler()
                {
                    if (cb_navigate_Landroid_app_Activity_ == null)
                        cb_navigate_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Navigate_Landroid_app_Activity_);
                    return cb_navigate_Landroid_app_Activity_;
                }

                /// <summary>
                /// Java-to-managed path for navigate: wraps the caller's references without taking
                /// them over and calls the managed Navigate, which can be a C# override.
                /// </summary>
                static void n_Navigate_Landroid_app_Activity_(IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
                {
                    global::Syravo.Messaging.Update.Action.Navigation __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.Action.Navigation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    global::Android.App.Activity activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
                    __this.Navigate (activity);
                }
            }
        }

        [global::Android.Runtime.Register ("syravo/messaging/Update$Action", DoNotGenerateAcw=true)]
        internal class ActionInvoker : global::Syravo.Messaging.Update.Action {

            /// <summary>
            /// The table is keyed to ActionInvoker's managed type while naming the Update$Action
            /// Java class, so ThresholdType reports the invoker and not Action.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Update$Action", typeof (Update.ActionInvoker));

            /// <summary>
            /// Only the runtime creates invokers, always around an existing Java handle, so there
            /// is no constructor that builds a new Java object.
            /// </summary>
            public ActionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            [global::Android.Runtime.Register ("navigate", "(Landroid/app/Activity;)V", "GetNavigate_Landroid_app_Activity_Handler")]
            public override unsafe void Navigate (global::Android.App.Activity p0)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod ("navigate.(Landroid/app/Activity;)V", this, __args);
                } finally {
                    GC.KeepAlive (p0);
                }
            }
        }

        /// <summary>
        /// State update carrying a list of menu items, bound to the Java nested class
        /// Update$ApplyMenuItems, which sits directly under Update while deriving from State.
        /// </summary>
        [Register("syravo/messaging/Update$ApplyMenuItems", DoNotGenerateAcw = true)]
        public class ApplyMenuItems : Update.State
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$ApplyMenuItems", typeof(Update.ApplyMenuItems));

            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java ApplyMenuItems; used when Java returns one to managed code.
            /// </summary>
            protected ApplyMenuItems(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Reads the menu items from Java's getMenuItems as a managed list that wraps the Java
            /// list.
            /// </summary>
            public virtual unsafe IList<MenuItem> MenuItems
            {
                [Register("getMenuItems", "()Ljava/util/List;", "GetGetMenuItemsHandler")]
                get
                {
                    // JavaList.FromJniHandle takes over the returned local reference and wraps the
                    // java.util.List, so reads go to the Java list rather than to a one-time copy.
                    return global::Android.Runtime.JavaList<global::Syravo.Messaging.MenuItem>.FromJniHandle(_members.InstanceMethods.InvokeVirtualObjectMethod("getMenuItems.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Cached callback delegate for getMenuItems, built by the handler below on first use.
            /// </summary>
            static Delegate cb_getMenuItems;
            static Delegate GetGetMenuItemsHandler()
            {
                if (cb_getMenuItems == null)
                {
                    cb_getMenuItems = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetMenuItems);
                }
                return cb_getMenuItems;
            }

            /// <summary>
            /// Java-to-managed getter: reads MenuItems from the managed object and turns it into a
            /// new local reference to a Java list for the caller.
            /// </summary>
            static IntPtr n_GetMenuItems(IntPtr jnienv, IntPtr native__this)
            {
                global::Syravo.Messaging.Update.ApplyMenuItems __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.ApplyMenuItems>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JavaList<global::Syravo.Messaging.MenuItem>.ToLocalJniHandle(__this.MenuItems);
            }

            /// <summary>
            /// params lets callers pass items one by one or as an array; they are sent as a Java
            /// MenuItem[] to the Java varargs constructor.
            /// </summary>
            [Register(".ctor", "([Lsyravo/messaging/MenuItem;)V", "")]
            public unsafe ApplyMenuItems(params MenuItem[] menuItems) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                // NewArray copies the managed items into a new Java array held as a local
                // reference.
                IntPtr native_menuItems = JNIEnv.NewArray(menuItems);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_menuItems);
                    JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("([Lsyravo/messaging/MenuItem;)V", GetType(), __args);
                    SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("([Lsyravo/messaging/MenuItem;)V", this, __args);
                }
                finally
                {
                    // With a non-null array, any element changes made by the Java constructor are
                    // copied back into the caller's managed array before the temporary Java array
                    // is released; with null, only the keep-alive runs.
                    if (menuItems != null)
                    {
                        JNIEnv.CopyArray(native_menuItems, menuItems);
                        JNIEnv.DeleteLocalRef(native_menuItems);
                    }
                    GC.KeepAlive(menuItems);
                }
            }
        }

        /// <summary>
        /// State update carrying a single Banner, bound to Update$ShowBanner, which sits directly
        /// under Update while deriving from State.
        /// </summary>
        [Register("syravo/messaging/Update$ShowBanner", DoNotGenerateAcw = true)]
        public class ShowBanner : Update.State
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$ShowBanner", typeof(Update.ShowBanner));

            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Handle-wrapping constructor the runtime uses to represent an existing Java
            /// ShowBanner.
            /// </summary>
            protected ShowBanner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "(Lsyravo/messaging/Banner;)V", "")]
            public unsafe ShowBanner(Banner banner) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((banner == null) ? IntPtr.Zero : banner.Handle);
                    JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Lsyravo/messaging/Banner;)V", GetType(), __args);
                    SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(Lsyravo/messaging/Banner;)V", this, __args);
                }
                finally
                {
                    GC.KeepAlive(banner);
                }
            }

            /// <summary>
            /// Returns the banner from Java getBanner, reusing an existing managed wrapper for that
            /// Java object or creating one, and taking over the returned local reference.
            /// </summary>
            public virtual unsafe Banner Banner
            {
                [Register("getBanner", "()Lsyravo/messaging/Banner;", "GetGetBannerHandler")]
                get
                {
                    return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Banner>(_members.InstanceMethods.InvokeVirtualObjectMethod("getBanner.()Lsyravo/messaging/Banner;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Cached callback for getBanner, filled on first request by the handler below.
            /// </summary>
            static Delegate cb_getBanner;
            static Delegate GetGetBannerHandler()
            {
                if (cb_getBanner == null)
                {
                    cb_getBanner = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetBanner);
                }
                return cb_getBanner;
            }

            /// <summary>
            /// Java-to-managed getter: reads the managed Banner and returns a new local reference
            /// to its Java object.
            /// </summary>
            static IntPtr n_GetBanner(IntPtr jnienv, IntPtr native__this)
            {
                global::Syravo.Messaging.Update.ShowBanner __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.ShowBanner>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.Banner);
            }
        }

        /// <summary>
        /// State update carrying dialog content, bound to Update$ShowDialog; its layout matches
        /// ShowBanner but with a DialogContent payload.
        /// </summary>
        [Register("syravo/messaging/Update$ShowDialog", DoNotGenerateAcw = true)]
        public class ShowDialog : Update.State
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$ShowDialog", typeof(Update.ShowDialog));

            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Handle-wrapping constructor for a ShowDialog the runtime gets from Java.
            /// </summary>
            protected ShowDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "(Lsyravo/messaging/DialogContent;)V", "")]
            public unsafe ShowDialog(global::Syravo.Messaging.DialogContent dialogContent) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((dialogContent == null) ? IntPtr.Zero : dialogContent.Handle);
                    JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Lsyravo/messaging/DialogContent;)V", GetType(), __args);
                    SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(Lsyravo/messaging/DialogContent;)V", this, __args);
                }
                finally
                {
                    GC.KeepAlive(dialogContent);
                }
            }

            /// <summary>
            /// Reads the dialog content from Java getDialogContent and returns its managed wrapper.
            /// </summary>
            public virtual unsafe DialogContent DialogContent
            {
                [Register("getDialogContent", "()Lsyravo/messaging/DialogContent;", "GetGetDialogContentHandler")]
                get
                {
                    return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.DialogContent>(_members.InstanceMethods.InvokeVirtualObjectMethod("getDialogContent.()Lsyravo/messaging/DialogContent;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Cached callback for getDialogContent, filled on first request.
            /// </summary>
            static Delegate cb_getDialogContent;
            static Delegate GetGetDialogContentHandler()
            {
                if (cb_getDialogContent == null)
                {
                    cb_getDialogContent = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetDialogContent);
                }
                return cb_getDialogContent;
            }

            /// <summary>
            /// Java-to-managed getter: returns the managed DialogContent as a new local JNI
            /// reference.
            /// </summary>
            static IntPtr n_GetDialogContent(IntPtr jnienv, IntPtr native__this)
            {
                global::Syravo.Messaging.Update.ShowDialog __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.ShowDialog>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.DialogContent);
            }
        }

        /// <summary>
        /// Abstract branch for updates that describe a state to apply; all the State subclasses
        /// here are built on it, and StateInvoker stands in for Java subclasses with no managed
        /// binding.
        /// </summary>
        [Register("syravo/messaging/Update$State", DoNotGenerateAcw = true)]
        public abstract class State : Update
        {
            /// <summary>
            /// Lookup table for Update$State; it is needed for the String constructor that this
            /// class declares.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$State", typeof(Update.State));

            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Handle-wrapping constructor that every State subclass and StateInvoker pass their
            /// handle through.
            /// </summary>
            protected State(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "(Ljava/lang/String;)V", "")]
            public unsafe State(string type) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                IntPtr native_type = JNIEnv.NewString(type);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_type);
                    JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;)V", GetType(), __args);
                    SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;)V", this, __args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_type);
                }
            }

            /// <summary>
            /// State update carrying a list of messaging items, bound to
            /// Update$State$ApplyMessagingItems.
            /// </summary>
            [Register("syravo/messaging/Update$State$ApplyMessagingItems", DoNotGenerateAcw = true)]
            public class ApplyMessagingItems : Update.State
            {
                static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$State$ApplyMessagingItems", typeof(Update.State.ApplyMessagingItems));

                internal static new IntPtr class_ref
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                public override JniPeerMembers JniPeerMembers
                {
                    get { return _members; }
                }

                protected override IntPtr ThresholdClass
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                protected override System.Type ThresholdType
                {
                    get { return _members.ManagedPeerType; }
                }

                /// <summary>
                /// Wraps an existing Java ApplyMessagingItems handed over by the runtime.
                /// </summary>
                protected ApplyMessagingItems(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                [Register(".ctor", "(Ljava/util/List;)V", "")]
                public unsafe ApplyMessagingItems(IList<MessagingItem> messagingItems) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    // ToLocalJniHandle gives a local reference to a Java list for the given
                    // managed list; that reference is released in the finally block once the
                    // constructor returns.
                    IntPtr native_messagingItems = global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem>.ToLocalJniHandle(messagingItems);
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                        __args[0] = new JniArgumentValue(native_messagingItems);
                        JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Ljava/util/List;)V", GetType(), __args);
                        SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance("(Ljava/util/List;)V", this, __args);
                    }
                    finally
                    {
                        // The local list reference is deleted before the keep-alive; the
                        // keep-alive covers the managed list that the local reference was made
                        // from.
                        JNIEnv.DeleteLocalRef(native_messagingItems);
                        GC.KeepAlive(messagingItems);
                    }
                }

                /// <summary>
                /// Reads the items from Java getMessagingItems as a managed IList that wraps the
                /// returned Java list.
                /// </summary>
                public virtual unsafe IList<MessagingItem> MessagingItems
                {
                    [Register("getMessagingItems", "()Ljava/util/List;", "GetGetMessagingItemsHandler")]
                    get
                    {
                        return global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem>.FromJniHandle(_members.InstanceMethods.InvokeVirtualObjectMethod("getMessagingItems.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// Cached callback for getMessagingItems, created on first request.
                /// </summary>
                static Delegate cb_getMessagingItems;
                static Delegate GetGetMessagingItemsHandler()
                {
                    if (cb_getMessagingItems == null)
                    {
                        cb_getMessagingItems = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetMessagingItems);
                    }
                    return cb_getMessagingItems;
                }

                /// <summary>
                /// Java-to-managed getter: returns the managed MessagingItems as a new local
                /// reference to a Java list.
                /// </summary>
                static IntPtr n_GetMessagingItems(IntPtr jnienv, IntPtr native__this)
                {
                    global::Syravo.Messaging.Update.State.ApplyMessagingItems __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.ApplyMessagingItems>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    return global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem>.ToLocalJniHandle(__this.MessagingItems);
                }
            }

            /// <summary>
            /// State update with no payload, bound to Update$State$HideTyping.
            /// </summary>
            [Register("syravo/messaging/Update$State$HideTyping", DoNotGenerateAcw = true)]
            public class HideTyping : Update.State
            {
                static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$State$HideTyping", typeof(Update.State.HideTyping));

                internal static new IntPtr class_ref
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                public override JniPeerMembers JniPeerMembers
                {
                    get { return _members; }
                }

                protected override IntPtr ThresholdClass
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                protected override System.Type ThresholdType
                {
                    get { return _members.ManagedPeerType; }
                }

                /// <summary>
                /// Handle-wrapping constructor for HideTyping instances that come from Java.
                /// </summary>
                protected HideTyping(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                [Register(".ctor", "()V", "")]
                public unsafe HideTyping() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                    SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("()V", this, null);
                }
            }

            /// <summary>
            /// State update carrying the details of the agent shown as typing, bound to
            /// Update$State$ShowTyping.
            /// </summary>
            [Register("syravo/messaging/Update$State$ShowTyping", DoNotGenerateAcw = true)]
            public class ShowTyping : Update.State
            {
                static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$State$ShowTyping", typeof(Update.State.ShowTyping));

                internal static new IntPtr class_ref
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                public override JniPeerMembers JniPeerMembers
                {
                    get { return _members; }
                }

                protected override IntPtr ThresholdClass
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                protected override System.Type ThresholdType
                {
                    get { return _members.ManagedPeerType; }
                }

                /// <summary>
                /// Handle-wrapping constructor for ShowTyping instances that come from Java.
                /// </summary>
                protected ShowTyping(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                [Register(".ctor", "(Lsyravo/messaging/AgentDetails;)V", "")]
                public unsafe ShowTyping(AgentDetails agentDetails) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                        __args[0] = new JniArgumentValue((agentDetails == null) ? IntPtr.Zero : agentDetails.Handle);
                        JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Lsyravo/messaging/AgentDetails;)V", GetType(), __args);
                        SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance("(Lsyravo/messaging/AgentDetails;)V", this, __args);
                    }
                    finally
                    {
                        GC.KeepAlive(agentDetails);
                    }
                }

                /// <summary>
                /// Reads the agent details from Java getAgentDetails and returns the managed
                /// wrapper, taking over the returned local reference.
                /// </summary>
                public virtual unsafe AgentDetails AgentDetails
                {
                    [Register("getAgentDetails", "()Lsyravo/messaging/AgentDetails;", "GetGetAgentDetailsHandler")]
                    get
                    {
                        return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.AgentDetails>(_members.InstanceMethods.InvokeVirtualObjectMethod("getAgentDetails.()Lsyravo/messaging/AgentDetails;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// Cached callback for getAgentDetails, built on first request.
                /// </summary>
                static Delegate cb_getAgentDetails;
                static Delegate GetGetAgentDetailsHandler()
                {
                    if (cb_getAgentDetails == null)
                    {
                        cb_getAgentDetails = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAgentDetails);
                    }
                    return cb_getAgentDetails;
                }

                /// <summary>
                /// Java-to-managed getter: reads AgentDetails and hands Java a new local reference
                /// to it.
                /// </summary>
                static IntPtr n_GetAgentDetails(IntPtr jnienv, IntPtr native__this)
                {
                    global::Syravo.Messaging.Update.State.ShowTyping __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.ShowTyping>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    return JNIEnv.ToLocalJniHandle(__this.AgentDetails);
                }
            }

            /// <summary>
            /// State update carrying a ConnectionState, bound to
            /// Update$State$UpdateConnectionState.
            /// </summary>
            [Register("syravo/messaging/Update$State$UpdateConnectionState", DoNotGenerateAcw = true)]
            public class UpdateConnectionState : Update.State
            {
                static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$State$UpdateConnectionState", typeof(Update.State.UpdateConnectionState));

                internal static new IntPtr class_ref
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                public override JniPeerMembers JniPeerMembers
                {
                    get { return _members; }
                }

                protected override IntPtr ThresholdClass
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                protected override System.Type ThresholdType
                {
                    get { return _members.ManagedPeerType; }
                }

                /// <summary>
                /// Handle-wrapping constructor for UpdateConnectionState instances that come from
                /// Java.
                /// </summary>
                protected UpdateConnectionState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                [Register(".ctor", "(Lsyravo/messaging/ConnectionState;)V", "")]
                public unsafe UpdateConnectionState(ConnectionState connectionState) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                        __args[0] = new JniArgumentValue((connectionState == null) ? IntPtr.Zero : ((global::Java.Lang.Object)connectionState).Handle);
                        JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Lsyravo/messaging/ConnectionState;)V", GetType(), __args);
                        SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance("(Lsyravo/messaging/ConnectionState;)V", this, __args);
                    }
                    finally
                    {
                        GC.KeepAlive(connectionState);
                    }
                }

                /// <summary>
                /// Reads the current connection state from Java getConnectionState and returns its
                /// managed wrapper.
                /// </summary>
                public virtual unsafe ConnectionState ConnectionState
                {
                    [Register("getConnectionState", "()Lsyravo/messaging/ConnectionState;", "GetGetConnectionStateHandler")]
                    get
                    {
                        return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.ConnectionState>(_members.InstanceMethods.InvokeVirtualObjectMethod("getConnectionState.()Lsyravo/messaging/ConnectionState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// Cached callback for getConnectionState, built on first request.
                /// </summary>
                static Delegate cb_getConnectionState;
                static Delegate GetGetConnectionStateHandler()
                {
                    if (cb_getConnectionState == null)
                    {
                        cb_getConnectionState = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetConnectionState);
                    }
                    return cb_getConnectionState;
                }

                /// <summary>
                /// Java-to-managed getter: returns the managed ConnectionState as a new local JNI
                /// reference.
                /// </summary>
                static IntPtr n_GetConnectionState(IntPtr jnienv, IntPtr native__this)
                {
                    global::Syravo.Messaging.Update.State.UpdateConnectionState __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.UpdateConnectionState>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    return JNIEnv.ToLocalJniHandle(__this.ConnectionState);
                }
            }

            /// <summary>
            /// State update describing the input field: its hint, whether it is enabled and its
            /// attachment settings. Bound to Update$State$UpdateInputFieldState, it also offers
            /// static factories that each set one of these.
            /// </summary>
            [Register("syravo/messaging/Update$State$UpdateInputFieldState", DoNotGenerateAcw = true)]
            public class UpdateInputFieldState : Update.State
            {
                static readonly JniPeerMembers _members = new XAPeerMembers("syravo/messaging/Update$State$UpdateInputFieldState", typeof(Update.State.UpdateInputFieldState));

                internal static new IntPtr class_ref
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                public override JniPeerMembers JniPeerMembers
                {
                    get { return _members; }
                }

                protected override IntPtr ThresholdClass
                {
                    get { return _members.JniPeerType.PeerReference.Handle; }
                }

                protected override System.Type ThresholdType
                {
                    get { return _members.ManagedPeerType; }
                }

                /// <summary>
                /// Handle-wrapping constructor, also used when the static factories below wrap the
                /// Java object they get back.
                /// </summary>
                protected UpdateInputFieldState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                [Register(".ctor", "(Ljava/lang/String;Ljava/lang/Boolean;Lsyravo/messaging/AttachmentSettings;)V", "")]
                public unsafe UpdateInputFieldState(string hint, Java.Lang.Boolean enabled, AttachmentSettings attachmentSettings) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    if (Handle != IntPtr.Zero)
                        return;

                    IntPtr native_hint = JNIEnv.NewString(hint);
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                        __args[0] = new JniArgumentValue(native_hint);
                        // Boxed Boolean and AttachmentSettings go as object handles, with zero for
                        // null; only hint needs a temporary JNI string.
                        __args[1] = new JniArgumentValue((enabled == null) ? IntPtr.Zero : ((global::Java.Lang.Object)enabled).Handle);
                        __args[2] = new JniArgumentValue((attachmentSettings == null) ? IntPtr.Zero : attachmentSettings.Handle);
                        JniObjectReference _o = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;Ljava/lang/Boolean;Lsyravo/messaging/AttachmentSettings;)V", GetType(), __args);
                        SetHandle(_o.Handle, JniHandleOwnership.TransferLocalRef);
                        _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;Ljava/lang/Boolean;Lsyravo/messaging/AttachmentSettings;)V", this, __args);
                    }
                    finally
                    {
                        // Frees the hint's local string and keeps both object arguments alive
                        // until after the constructor call, even if it throws.
                        JNIEnv.DeleteLocalRef(native_hint);
                        GC.KeepAlive(enabled);
                        GC.KeepAlive(attachmentSettings);
                    }
                }

                /// <summary>
                /// Mirrors the Java constant DEFAULT_HINT and is compiled into callers, so reading
                /// it makes no JNI call.
                /// </summary>
                [Register("DEFAULT_HINT")]
                public const string DefaultHint = "";

                /// <summary>
                /// Cached callback for getAttachmentSettings, built by the handler below.
                /// </summary>
                static Delegate cb_getAttachmentSettings;
                /// <summary>
                /// Reads the attachment settings from Java getAttachmentSettings and returns the
                /// managed wrapper, taking over the returned local reference.
                /// </summary>
                public virtual unsafe AttachmentSettings AttachmentSettings
                {
                    [Register("getAttachmentSettings", "()Lsyravo/messaging/AttachmentSettings;", "GetGetAttachmentSettingsHandler")]
                    get
                    {
                        return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.AttachmentSettings>(_members.InstanceMethods.InvokeVirtualObjectMethod("getAttachmentSettings.()Lsyravo/messaging/AttachmentSettings;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                /// <summary>
                /// Registered handler that lets Java's getAttachmentSettings reach a C# override of
                /// this property.
                /// </summary>
                static Delegate GetGetAttachmentSettingsHandler()
                {
                    if (cb_getAttachmentSettings == null)
                        cb_getAttachmentSettings = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAttachmentSettings);
                    return cb_getAttachmentSettings;
                }

                /// <summary>
                /// Java-to-managed getter: returns the managed AttachmentSettings as a new local
                /// JNI reference.
                /// </summary>
                static IntPtr n_GetAttachmentSettings(IntPtr jnienv, IntPtr native__this)
                {
                    global::Syravo.Messaging.Update.State.UpdateInputFieldState __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.UpdateInputFieldState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    return JNIEnv.ToLocalJniHandle (__this.AttachmentSettings);
                }

                /// <summary>
                /// Cached callback for getHint, built on first request.
                /// </summary>
                static Delegate cb_getHint;
                /// <summary>
                /// Reads the hint text from Java getHint and copies it into a managed string,
                /// releasing the returned local reference.
                /// </summary>
                public virtual unsafe string Hint {
                    [Register("getHint", "()Ljava/lang/String;", "GetGetHintHandler")]
                    get
                    {
                        return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getHint.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                    }
                }

                static Delegate GetGetHintHandler()
                {
                    if (cb_getHint == null)
                        cb_getHint = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_GetHint);
                    return cb_getHint;
                }

                /// <summary>
                /// Java-to-managed getter: turns the managed Hint into a new Java string that the
                /// Java caller owns.
                /// </summary>
                static IntPtr n_GetHint (IntPtr jnienv, IntPtr native__this)
                {
                    global::Syravo.Messaging.Update.State.UpdateInputFieldState __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.UpdateInputFieldState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    return JNIEnv.NewString (__this.Hint);
                }

                /// <summary>
                /// Cached callback for isEnabled, built on first request.
                /// </summary>
                static Delegate cb_isEnabled;
                [Register("isEnabled", "()Ljava/lang/Boolean;", "GetIsEnabledHandler")]
                public virtual unsafe Java.Lang.Boolean IsEnabled ()
                {
                    return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceMethods.InvokeVirtualObjectMethod ("isEnabled.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                static Delegate GetIsEnabledHandler()
                {
                    if (cb_isEnabled == null)
                        cb_isEnabled = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_IsEnabled);
                    return cb_isEnabled;
                }

                /// <summary>
                /// Java-to-managed path: returns the managed IsEnabled result as a new local
                /// reference to the boxed Boolean.
                /// </summary>
                static IntPtr n_IsEnabled(IntPtr jnienv, IntPtr native__this)
                {
                    global::Syravo.Messaging.Update.State.UpdateInputFieldState __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.UpdateInputFieldState>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    return JNIEnv.ToLocalJniHandle(__this.IsEnabled());
                }

                [Register("resetHintToDefault", "()Lsyravo/messaging/Update$State$UpdateInputFieldState;", "")]
                public static unsafe Update.State.UpdateInputFieldState ResetHintToDefault()
                {
                    return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.UpdateInputFieldState>(_members.StaticMethods.InvokeObjectMethod("resetHintToDefault.()Lsyravo/messaging/Update$State$UpdateInputFieldState;", null).Handle, JniHandleOwnership.TransferLocalRef);
                }

                [Register("updateAttachmentSettings", "(Lsyravo/messaging/AttachmentSettings;)Lsyravo/messaging/Update$State$UpdateInputFieldState;", "")]
                public static unsafe Update.State.UpdateInputFieldState UpdateAttachmentSettings(AttachmentSettings attachmentSettings)
                {
                    try {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue (attachmentSettings == null ? IntPtr.Zero : attachmentSettings.Handle);
                        JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("updateAttachmentSettings.(Lsyravo/messaging/AttachmentSettings;)Lsyravo/messaging/Update$State$UpdateInputFieldState;", __args);
                        return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.UpdateInputFieldState>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                    } finally {
                        // Keeps the settings wrapper alive until the static call has returned, so
                        // its handle stays valid while Java reads it.
                        GC.KeepAlive (attachmentSettings);
                    }
                }

                [Register("updateHint", "(Ljava/lang/String;)Lsyravo/messaging/Update$State$UpdateInputFieldState;", "")]
                public static unsafe Update.State.UpdateInputFieldState UpdateHint(string hint)
                {
                    IntPtr native_hint = JNIEnv.NewString (hint);
                    try {
                        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                        __args [0] = new JniArgumentValue (native_hint);
                        JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("updateHint.(Ljava/lang/String;)Lsyravo/messaging/Update$State$UpdateInputFieldState;", __args);
                        return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.UpdateInputFieldState>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                    } finally {
                        JNIEnv.DeleteLocalRef (native_hint);
                    }
                }

                [Register("updateInputFieldEnabled", "(Z)Lsyravo/messaging/Update$State$UpdateInputFieldState;", "")]
                public static unsafe Update.State.UpdateInputFieldState UpdateInputFieldEnabled(bool enabled)
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (enabled);
                    return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update.State.UpdateInputFieldState>(_members.StaticMethods.InvokeObjectMethod ("updateInputFieldEnabled.(Z)Lsyravo/messaging/Update$State$UpdateInputFieldState;", __args).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
        }

        [global::Android.Runtime.Register ("syravo/messaging/Update$State", DoNotGenerateAcw=true)]
        internal class StateInvoker : global::Syravo.Messaging.Update.State {

            /// <summary>
            /// Keyed to StateInvoker's managed type while naming the Update$State Java class, so
            /// ThresholdType reports the invoker.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Update$State", typeof (Update.StateInvoker));

            /// <summary>
            /// Only the runtime creates this wrapper, always around an existing handle; State has
            /// no abstract members of its own, so nothing else needs forwarding.
            /// </summary>
            public StateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }
        }
    }
}
