/*
 * Binds a Java article-viewing activity to C#, based on AppCompatActivity and acting as an
 * item-click listener. Static Builder overloads return a configuration builder from Java, starting
 * from nothing, an article id or an Article object. The virtual instance methods OnItemClick,
 * ShowContactSyravo and ShowLoadingErrorState each have a cached delegate and an n_ entry point.
 * Through these, calls from the Java side reach C# overrides in a subclass, while managed calls go
 * to the Java implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Guide {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.guide']/class[@name='ViewArticleActivity']"
	[global::Android.Runtime.Register ("syravo/support/guide/ViewArticleActivity", DoNotGenerateAcw=true)]
	public class ViewArticleActivity : global::AndroidX.AppCompat.App.AppCompatActivity, global::Android.Widget.AdapterView.IOnItemClickListener {
		/// <summary>
		/// Java class metadata used by the constructor, the static builder calls and every virtual
		/// method to resolve their JNI signatures.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/guide/ViewArticleActivity", typeof (ViewArticleActivity));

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
		/// Wraps an existing Java activity; protected so subclasses can be created around a handle
		/// supplied by the runtime.
		/// </summary>
		protected ViewArticleActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The cached delegate is built on first request and reused; the Register attribute on
		/// OnItemClick names the getter below.
		/// </summary>
		static Delegate? cb_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ;
#pragma warning disable 0169
		static Delegate GetOnItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJHandler ()
		{
			if (cb_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ == null)
				cb_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIJ_V) n_OnItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ);
			return cb_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ;
		}

		/// <summary>
		/// Converts the parent and view handles to managed wrappers without taking over the
		/// caller's references; position and id pass through unchanged before the possibly
		/// overridden OnItemClick runs.
		/// </summary>
		static void n_OnItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ (IntPtr jnienv, IntPtr native__this, IntPtr native_parent, IntPtr native_view, int position, long id)
		{
			global::Syravo.Support.Guide.ViewArticleActivity __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.ViewArticleActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Widget.AdapterView? parent = global::Java.Lang.Object.GetObject<global::Android.Widget.AdapterView> (native_parent, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer)!;
			__this.OnItemClick (parent, view, position, id);
		}
#pragma warning restore 0169

		static Delegate? cb_showContactSyravo;
#pragma warning disable 0169
		static Delegate GetShowContactSyravoHandler ()
		{
			if (cb_showContactSyravo == null)
				cb_showContactSyravo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShowContactSyravo);
			return cb_showContactSyravo;
		}

		/// <summary>
		/// Entry point for Java calls to showContactSyravo; it only finds the managed wrapper and
		/// calls its virtual method.
		/// </summary>
		static void n_ShowContactSyravo (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Support.Guide.ViewArticleActivity __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.ViewArticleActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowContactSyravo ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support.guide']/class[@name='ViewArticleActivity']/constructor[@name='ViewArticleActivity' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ViewArticleActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer already exists, as when the activity is created
			// from the Java side, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference native_init = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (native_init.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.guide']/class[@name='ViewArticleActivity']/method[@name='builder' and count(parameter)=0]"
		[Register ("builder", "()Lsyravo/support/guide/ArticleConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Support.Guide.ArticleConfiguration.Builder? Builder ()
		{
			// Static Java call; the empty handler name in Register means no managed override can
			// intercept it, and the returned builder's local reference is taken over by the
			// wrapper.
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.ArticleConfiguration.Builder> (_members.StaticMethods.InvokeObjectMethod ("builder.()Lsyravo/support/guide/ArticleConfiguration$Builder;", null).Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.guide']/class[@name='ViewArticleActivity']/method[@name='builder' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("builder", "(J)Lsyravo/support/guide/ArticleConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Support.Guide.ArticleConfiguration.Builder? Builder (long articleId)
		{
			// The article id is passed as a Java long, so the full 64-bit value reaches Java
			// unchanged.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (articleId);
			return global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.ArticleConfiguration.Builder> (_members.StaticMethods.InvokeObjectMethod ("builder.(J)Lsyravo/support/guide/ArticleConfiguration$Builder;", __args).Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.guide']/class[@name='ViewArticleActivity']/method[@name='builder' and count(parameter)=1 and parameter[1][@type='syravo.support.Article']]"
		[Register ("builder", "(Lsyravo/support/Article;)Lsyravo/support/guide/ArticleConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Support.Guide.ArticleConfiguration.Builder? Builder (global::Syravo.Support.Article? article)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null article is sent to Java as a null reference, not as a wrapper.
				__args [0] = new JniArgumentValue ((article == null) ? IntPtr.Zero : ((global::Java.Lang.Object) article).Handle);
				JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("builder.(Lsyravo/support/Article;)Lsyravo/support/guide/ArticleConfiguration$Builder;", __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.ArticleConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the article wrapper alive until after the JNI call, so its handle cannot
				// be released by finalization while Java is using it.
				GC.KeepAlive (article);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.guide']/class[@name='ViewArticleActivity']/method[@name='onItemClick' and count(parameter)=4 and parameter[1][@type='android.widget.AdapterView'] and parameter[2][@type='android.view.View'] and parameter[3][@type='int'] and parameter[4][@type='long']]"
		[Register ("onItemClick", "(Landroid/widget/AdapterView;Landroid/view/View;IJ)V", "GetOnItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJHandler")]
		public virtual unsafe void OnItemClick (global::Android.Widget.AdapterView? parent, global::Android.Views.View? view, int position, long id)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Null parent or view becomes a null Java reference; position and id are passed as
				// Java int and long.
				__args [0] = new JniArgumentValue ((parent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parent).Handle);
				__args [1] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [2] = new JniArgumentValue (position);
				__args [3] = new JniArgumentValue (id);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onItemClick.(Landroid/widget/AdapterView;Landroid/view/View;IJ)V", this, __args);
			} finally {
				// Both wrappers stay reachable until the Java call returns, for the same reason as
				// in Builder(article).
				GC.KeepAlive (parent);
				GC.KeepAlive (view);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.guide']/class[@name='ViewArticleActivity']/method[@name='showContactSyravo' and count(parameter)=0]"
		[Register ("showContactSyravo", "()V", "GetShowContactSyravoHandler")]
		public virtual unsafe void ShowContactSyravo ()
		{
			// Managed callers reach the Java implementation through a virtual invocation on this
			// instance.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("showContactSyravo.()V", this, null);
		}

		static Delegate? cb_showLoadingErrorState_I;
#pragma warning disable 0169
		static Delegate GetShowLoadingErrorState_IHandler ()
		{
			if (cb_showLoadingErrorState_I == null)
				cb_showLoadingErrorState_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_ShowLoadingErrorState_I);
			return cb_showLoadingErrorState_I;
		}

		/// <summary>
		/// Passes the int from Java straight to the virtual ShowLoadingErrorState without
		/// conversion.
		/// </summary>
		static void n_ShowLoadingErrorState_I (IntPtr jnienv, IntPtr native__this, int snackbarText)
		{
			global::Syravo.Support.Guide.ViewArticleActivity __this = global::Java.Lang.Object.GetObject<global::Syravo.Support.Guide.ViewArticleActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowLoadingErrorState (snackbarText);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.guide']/class[@name='ViewArticleActivity']/method[@name='showLoadingErrorState' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("showLoadingErrorState", "(I)V", "GetShowLoadingErrorState_IHandler")]
		public virtual unsafe void ShowLoadingErrorState (int snackbarText)
		{
			// The single int argument is sent unchanged to the Java showLoadingErrorState method.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (snackbarText);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("showLoadingErrorState.(I)V", this, __args);
		}
	}
}
