/*
 * Exposes a Java help-center Activity class to managed code and lets managed subclasses override
 * its Java methods. Each bound method combines three members: a public virtual member that calls
 * into Java through the shared _members table using a JNI name-and-signature id, a static n_
 * callback that Java invokes when a subclass overrides the method, and a handler getter that
 * builds the callback delegate and caches it in a cb_ field on first request. Calls go from
 * managed code to Java through the InvokeVirtual methods. They come back through the n_ methods,
 * which find the managed peer for the Java this pointer and dispatch to the virtual member.
 * Argument handles created for a call are either released or kept alive until the call returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Guide
{
	/// <summary>
	/// An Activity that displays the Help Center interface.
	/// </summary>
	[global::Android.Runtime.Register("syravo/support/guide/HelpCenterActivity", DoNotGenerateAcw=true)]
	public class HelpCenterActivity : global::AndroidX.AppCompat.App.AppCompatActivity
	{
		/// <summary>
		/// Each cb_ field caches one callback delegate. It stays null until its handler getter
		/// first runs, and the same delegate is returned on every later request.
		/// </summary>
		static Delegate? cb_getContext;
		static Delegate? cb_isShowingHelp;
		static Delegate? cb_announceContentLoaded;
		static Delegate? cb_clearSearchResults;
		static Delegate? cb_dismissError;
		static Delegate? cb_exitActivity;
		static Delegate? cb_hideLoadingState;
		static Delegate? cb_setSearchEnabled_Z;
		static Delegate? cb_showContactUsButton;
		static Delegate? cb_showContactSyravo;
		static Delegate? cb_showHelp_Lsyravo_support_guide_HelpCenterConfiguration_;
		static Delegate? cb_showLoadingState;
		static Delegate? cb_showNoConnectionError;
		static Delegate? cb_showRequestList;
		static Delegate? cb_showSearchResults_Ljava_util_List_Ljava_lang_String_;
#pragma warning restore 0169

		/// <summary>
		/// JNI class handle of the bound Java class, read from the shared member table; new hides
		/// the base class's own class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class the member table that resolves every method id used in this type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the bound Java class and managed type to the
		/// base peer machinery.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the passed
		/// reference or leaves it with the caller.
		/// </summary>
		protected HelpCenterActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe HelpCenterActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this peer, so the
			// constructor stops and no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() is used rather than this class, so a managed subclass creates the Java
			// type registered for that subclass; both steps use the no-argument signature ()V.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef makes this wrapper the owner of the local reference returned by the
			// create step.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Construction is completed only after the handle has been attached to this peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Named in the Register attribute of Context; returns the cached delegate that Java binds
		/// to n_GetContext when a subclass overrides the property.
		/// </summary>
		static Delegate GetGetContextHandler ()
		{
			if (cb_getContext == null)
				cb_getContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContext);
			return cb_getContext;
		}

		/// <summary>
		/// Java-to-managed entry point: DoNotTransfer because Java still owns native__this, and the
		/// managed Context is returned to Java as a fresh local reference.
		/// </summary>
		static IntPtr n_GetContext (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Context);
		}

		public unsafe virtual global::Android.Content.Context? Context {
			[Register ("getContext", "()Landroid/content/Context;", "GetGetContextHandler")]
			get {
				const string __id = "getContext.()Landroid/content/Context;";
				// Calls getContext virtually on the Java object; the null argument pointer means
				// the method takes no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The wrapper returned here takes ownership of the local reference produced by the
				// call.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetIsShowingHelpHandler ()
		{
			if (cb_isShowingHelp == null)
				cb_isShowingHelp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsShowingHelp);
			return cb_isShowingHelp;
		}

		/// <summary>
		/// Resolves the managed peer without taking ownership of the Java reference, then reads the
		/// virtual property, so an override answers Java's call.
		/// </summary>
		static bool n_IsShowingHelp (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsShowingHelp;
		}

		public unsafe virtual bool IsShowingHelp {
			[Register ("isShowingHelp", "()Z", "GetIsShowingHelpHandler")]
			get {
				const string __id = "isShowingHelp.()Z";
				// The Java boolean is returned as is, with no handle conversion or release.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		static Delegate GetAnnounceContentLoadedHandler ()
		{
			if (cb_announceContentLoaded == null)
				cb_announceContentLoaded = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AnnounceContentLoaded);
			return cb_announceContentLoaded;
		}

		static void n_AnnounceContentLoaded (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AnnounceContentLoaded ();
		}

		/// <summary>
		/// The id string pairs the Java method name with its JNI signature and must match the
		/// Register attribute exactly, or the method lookup fails. The void, no-argument members
		/// below follow the same shape.
		/// </summary>
		[Register ("announceContentLoaded", "()V", "GetAnnounceContentLoadedHandler")]
		public virtual unsafe void AnnounceContentLoaded ()
		{
			const string __id = "announceContentLoaded.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Static Java method whose Register attribute names no handler, so managed code cannot
		/// override it; it goes through the static method table instead of the instance one.
		/// </summary>
		[Register ("builder", "()Lsyravo/support/guide/HelpCenterConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Support.Guide.HelpCenterConfiguration.Builder Builder ()
		{
			const string __id = "builder.()Lsyravo/support/guide/HelpCenterConfiguration$Builder;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The Builder wrapper takes ownership of the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate GetClearSearchResultsHandler ()
		{
			if (cb_clearSearchResults == null)
				cb_clearSearchResults = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearSearchResults);
			return cb_clearSearchResults;
		}

		/// <summary>
		/// Dispatches to the virtual ClearSearchResults, so a managed override runs when Java calls
		/// clearSearchResults on this object.
		/// </summary>
		static void n_ClearSearchResults (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ClearSearchResults ();
		}

		[Register ("clearSearchResults", "()V", "GetClearSearchResultsHandler")]
		public virtual unsafe void ClearSearchResults ()
		{
			const string __id = "clearSearchResults.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate GetDismissErrorHandler ()
		{
			if (cb_dismissError == null)
				cb_dismissError = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DismissError);
			return cb_dismissError;
		}

		static void n_DismissError (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DismissError ();
		}

		[Register ("dismissError", "()V", "GetDismissErrorHandler")]
		public virtual unsafe void DismissError ()
		{
			const string __id = "dismissError.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate GetExitActivityHandler ()
		{
			if (cb_exitActivity == null)
				cb_exitActivity = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ExitActivity);
			return cb_exitActivity;
		}

		static void n_ExitActivity (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ExitActivity ();
		}

		[Register ("exitActivity", "()V", "GetExitActivityHandler")]
		public virtual unsafe void ExitActivity ()
		{
			const string __id = "exitActivity.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate GetHideLoadingStateHandler ()
		{
			if (cb_hideLoadingState == null)
				cb_hideLoadingState = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideLoadingState);
			return cb_hideLoadingState;
		}

		static void n_HideLoadingState (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).HideLoadingState ();
		}

		[Register ("hideLoadingState", "()V", "GetHideLoadingStateHandler")]
		public virtual unsafe void HideLoadingState ()
		{
			const string __id = "hideLoadingState.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Unlike the no-argument handlers, this delegate type carries a third, boolean parameter
		/// for the enabled flag.
		/// </summary>
		static Delegate GetSetSearchEnabled_ZHandler ()
		{
			if (cb_setSearchEnabled_Z == null)
				cb_setSearchEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSearchEnabled_Z);
			return cb_setSearchEnabled_Z;
		}

		static void n_SetSearchEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetSearchEnabled (enabled);
		}

		[Register ("setSearchEnabled", "(Z)V", "GetSetSearchEnabled_ZHandler")]
		public virtual unsafe void SetSearchEnabled (bool enabled)
		{
			const string __id = "setSearchEnabled.(Z)V";
			try {
				// A single stack-allocated slot holds the boolean argument for the duration of the
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enabled);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate GetShowContactUsButtonHandler ()
		{
			if (cb_showContactUsButton == null)
				cb_showContactUsButton = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowContactUsButton);
			return cb_showContactUsButton;
		}

		static void n_ShowContactUsButton (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowContactUsButton ();
		}

		[Register ("showContactUsButton", "()V", "GetShowContactUsButtonHandler")]
		public virtual unsafe void ShowContactUsButton ()
		{
			const string __id = "showContactUsButton.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate GetShowContactSyravoHandler ()
		{
			if (cb_showContactSyravo == null)
				cb_showContactSyravo = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowContactSyravo);
			return cb_showContactSyravo;
		}

		static void n_ShowContactSyravo (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowContactSyravo ();
		}

		[Register ("showContactSyravo", "()V", "GetShowContactSyravoHandler")]
		public virtual unsafe void ShowContactSyravo ()
		{
			const string __id = "showContactSyravo.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// The delegate type takes a third IntPtr for the configuration object's handle.
		/// </summary>
		static Delegate GetShowHelp_Lsyravo_support_guide_HelpCenterConfiguration_Handler ()
		{
			if (cb_showHelp_Lsyravo_support_guide_HelpCenterConfiguration_ == null)
				cb_showHelp_Lsyravo_support_guide_HelpCenterConfiguration_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ShowHelp_Lsyravo_support_guide_HelpCenterConfiguration_);
			return cb_showHelp_Lsyravo_support_guide_HelpCenterConfiguration_;
		}

		static void n_ShowHelp_Lsyravo_support_guide_HelpCenterConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_helpCenterUiConfig)
		{
			global::Syravo.Support.Guide.HelpCenterActivity __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The configuration is wrapped without taking ownership, and the result is nullable.
			global::Syravo.Support.Guide.HelpCenterConfiguration? helpCenterUiConfig = global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterConfiguration> (native_helpCenterUiConfig, JniHandleOwnership.DoNotTransfer);
			__this.ShowHelp (helpCenterUiConfig);
		}

		[Register ("showHelp", "(Lsyravo/support/guide/HelpCenterConfiguration;)V", "GetShowHelp_Lsyravo_support_guide_HelpCenterConfiguration_Handler")]
		public virtual unsafe void ShowHelp (global::Syravo.Support.Guide.HelpCenterConfiguration? helpCenterUiConfig)
		{
			const string __id = "showHelp.(Lsyravo/support/guide/HelpCenterConfiguration;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null configuration is passed to Java as a zero handle, which Java sees as
				// null.
				__args [0] = new JniArgumentValue ((helpCenterUiConfig == null) ? IntPtr.Zero : ((global::Java.Lang.Object) helpCenterUiConfig).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed wrapper reachable until the call returns, so its handle stays
				// valid while Java uses it.
				GC.KeepAlive (helpCenterUiConfig);
			}
		}

		static Delegate GetShowLoadingStateHandler ()
		{
			if (cb_showLoadingState == null)
				cb_showLoadingState = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowLoadingState);
			return cb_showLoadingState;
		}

		static void n_ShowLoadingState (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowLoadingState ();
		}

		[Register ("showLoadingState", "()V", "GetShowLoadingStateHandler")]
		public virtual unsafe void ShowLoadingState ()
		{
			const string __id = "showLoadingState.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate GetShowNoConnectionErrorHandler ()
		{
			if (cb_showNoConnectionError == null)
				cb_showNoConnectionError = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowNoConnectionError);
			return cb_showNoConnectionError;
		}

		static void n_ShowNoConnectionError (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowNoConnectionError ();
		}

		[Register ("showNoConnectionError", "()V", "GetShowNoConnectionErrorHandler")]
		public virtual unsafe void ShowNoConnectionError ()
		{
			const string __id = "showNoConnectionError.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate GetShowRequestListHandler ()
		{
			if (cb_showRequestList == null)
				cb_showRequestList = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowRequestList);
			return cb_showRequestList;
		}

		static void n_ShowRequestList (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowRequestList ();
		}

		[Register ("showRequestList", "()V", "GetShowRequestListHandler")]
		public virtual unsafe void ShowRequestList ()
		{
			const string __id = "showRequestList.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Two extra IntPtr slots in the delegate type carry the list and string handles.
		/// </summary>
		static Delegate GetShowSearchResults_Ljava_util_List_Ljava_lang_String_Handler ()
		{
			if (cb_showSearchResults_Ljava_util_List_Ljava_lang_String_ == null)
				cb_showSearchResults_Ljava_util_List_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowSearchResults_Ljava_util_List_Ljava_lang_String_);
			return cb_showSearchResults_Ljava_util_List_Ljava_lang_String_;
		}

		static void n_ShowSearchResults_Ljava_util_List_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_searchArticles, IntPtr native_query)
		{
			global::Syravo.Support.Guide.HelpCenterActivity __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.HelpCenterActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java list is wrapped as an IList of SearchArticle without taking ownership of
			// its reference.
			global::System.Collections.Generic.IList<global::Syravo.Support.Guide.SearchArticle>? searchArticles = global::Android.Runtime.JavaList<global::Syravo.Support.Guide.SearchArticle>.FromJniHandle (native_searchArticles, JniHandleOwnership.DoNotTransfer);
			string? query = JNIEnv.GetString (native_query, JniHandleOwnership.DoNotTransfer);
			// The ! operators pass the list and query on unchanged even when either is null.
			__this.ShowSearchResults (searchArticles!, query!);
		}

		[Register ("showSearchResults", "(Ljava/util/List;Ljava/lang/String;)V", "GetShowSearchResults_Ljava_util_List_Ljava_lang_String_Handler")]
		public virtual unsafe void ShowSearchResults (global::System.Collections.Generic.IList<global::Syravo.Support.Guide.SearchArticle>? searchArticles, string? query)
		{
			const string __id = "showSearchResults.(Ljava/util/List;Ljava/lang/String;)V";
			// Both arguments become new local references before the call, and the finally block
			// below must release them.
			IntPtr native_searchArticles = global::Android.Runtime.JavaList<global::Syravo.Support.Guide.SearchArticle>.ToLocalJniHandle (searchArticles);
			IntPtr native_query = JNIEnv.NewString (query);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_searchArticles);
				__args [1] = new JniArgumentValue (native_query);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deleting both local references in finally releases them even when the Java call
				// throws, so repeated calls do not fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_searchArticles);
				JNIEnv.DeleteLocalRef (native_query);
				// Keeps the managed list reachable until the Java call has finished.
				GC.KeepAlive (searchArticles);
			}
		}

		/// <summary>
		/// Single member table shared by every instance. It resolves the constructor and method ids
		/// for the Java class named here, and every property and method above depends on it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/guide/HelpCenterActivity", typeof (HelpCenterActivity));
	}
}
