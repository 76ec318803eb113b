/*
 * Wraps a Java object so managed code can call it, and lets Java calls reach managed overrides.
 * Each public virtual method packs its arguments as JNI values and invokes the Java method with
 * the same name and signature through the shared _members table. It then wraps the returned Java
 * reference as an Event. In the other direction, each Get…Handler lazily builds a delegate around
 * a static n_ method, and the Register attribute names that handler as the method's connector. A
 * Java-side call on the peer can therefore reach the managed virtual, including a managed subclass
 * override. Peer arguments are kept alive with GC.KeepAlive until the Java call returns, and local
 * references made for strings and lists are deleted afterwards.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']"
	[global::Android.Runtime.Register ("syravo/messaging/EventFactory", DoNotGenerateAcw=true)]
	public class EventFactory : global::Java.Lang.Object {

		/// <summary>
		/// One member table for the Java class "syravo/messaging/EventFactory", shared by every
		/// instance and by every subclass that does not declare its own. Instance methods are
		/// resolved through it by "name.signature" strings such as
		/// "typingStop.()Lsyravo/messaging/Event;", so each string must match the Java method
		/// exactly or the lookup fails at call time.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/messaging/EventFactory", typeof (EventFactory));
		/// <summary>
		/// Hands the shared table to the Java.Lang.Object base, so base-class machinery resolves
		/// methods and the class handle against this Java class rather than java/lang/Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle this binding was registered for. The runtime compares it with the
		/// instance's actual class to tell a plain instance from one created for a managed
		/// subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass: the type the member table was built for,
		/// compared with the runtime type of the instance.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Raw JNI class handle for internal callers that need the jclass directly. It reads the
		/// same peer reference as ThresholdClass and hides the base member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. transfer says whether
		/// this peer takes over the javaReference (and must release it) or only borrows it.
		/// </summary>
		protected EventFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/constructor[@name='EventFactory' and count(parameter)=1 and parameter[1][@type='syravo.messaging.components.DateProvider']]"
		[Register (".ctor", "(Lsyravo/messaging/components/DateProvider;)V", "")]
		public unsafe EventFactory (global::Syravo.Messaging.Components.DateProvider dateProvider)
			: base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, for example when Java
			// constructed it and the runtime is now building its managed peer. Creating a second
			// Java instance here would detach this peer from that object, so the constructor
			// stops.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// One JNI argument slot on the stack. A null dateProvider is passed as a zero
				// reference, which reaches the Java constructor as null.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((dateProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dateProvider).Handle);
				// Allocation uses this object's runtime type rather than EventFactory, so a
				// managed subclass gets an instance of its own Java class. SetHandle binds the new
				// local reference to this peer before FinishCreateInstance runs the Java
				// constructor. Any callback into managed code from that constructor can then find
				// the peer.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/components/DateProvider;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/components/DateProvider;)V", this, __args);
			} finally {
				// Keeps dateProvider reachable until the constructor call has finished, so its
				// handle is not released while Java is still reading it.
				GC.KeepAlive (dateProvider);
			}
		}

		/// <summary>
		/// Cached marshaling delegate for actionOptionClick. It is built on first request by the
		/// handler below and reused for the life of the process.
		/// </summary>
		static Delegate cb_actionOptionClick_Lsyravo_messaging_MessagingItem_Action_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of ActionOptionClick. It creates the delegate
		/// once, wrapping n_ActionOptionClick… with JNINativeWrapper.CreateDelegate, and returns
		/// the cached copy on later calls. _JniMarshal_PPL_L marks the shape: environment and this
		/// pointers, one reference argument, one reference result.
		/// </summary>
		static Delegate GetActionOptionClick_Lsyravo_messaging_MessagingItem_Action_Handler ()
		{
			if (cb_actionOptionClick_Lsyravo_messaging_MessagingItem_Action_ == null)
				cb_actionOptionClick_Lsyravo_messaging_MessagingItem_Action_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ActionOptionClick_Lsyravo_messaging_MessagingItem_Action_);
			return cb_actionOptionClick_Lsyravo_messaging_MessagingItem_Action_;
		}

		/// <summary>
		/// Entry point when Java calls actionOptionClick on an object that has a managed peer. Both
		/// incoming references belong to the Java caller, so they are wrapped with DoNotTransfer
		/// and not released here. The call goes through the virtual ActionOptionClick, which
		/// reaches a subclass override when one exists.
		/// </summary>
		static IntPtr n_ActionOptionClick_Lsyravo_messaging_MessagingItem_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_selectedAction)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var selectedAction = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Action> (native_selectedAction, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The managed result is turned into a fresh local JNI reference, which the Java caller
			// receives as the method's return value.
			return JNIEnv.ToLocalJniHandle (__this.ActionOptionClick (selectedAction));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='actionOptionClick' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingItem.Action']]"
		[Register ("actionOptionClick", "(Lsyravo/messaging/MessagingItem$Action;)Lsyravo/messaging/Event;", "GetActionOptionClick_Lsyravo_messaging_MessagingItem_Action_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event ActionOptionClick (global::Syravo.Messaging.MessagingItem.Action selectedAction)
		{
			// The try/finally exists only for the KeepAlive below; the Java call itself is made
			// once with one argument.
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((selectedAction == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selectedAction).Handle);
				// Virtual invocation on the Java side, so a Java subclass's actionOptionClick runs
				// if the object is one. A null selectedAction arrives in Java as null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("actionOptionClick.(Lsyravo/messaging/MessagingItem$Action;)Lsyravo/messaging/Event;", this, __args);
				// The returned local reference is handed over with TransferLocalRef, so the
				// wrapper owns it and the caller must not delete it. A null result from Java comes
				// back as a null Event.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Prevents selectedAction from being collected, and its handle freed, between
				// reading Handle and the end of the Java call.
				GC.KeepAlive (selectedAction);
			}
		}

		/// <summary>
		/// Cached marshaling delegate for articleSuggestionClick, filled on first request.
		/// </summary>
		static Delegate cb_articleSuggestionClick_Lsyravo_messaging_MessagingItem_ArticlesResponse_ArticleSuggestion_;
#pragma warning disable 0169
		/// <summary>
		/// Builds and caches the delegate for articleSuggestionClick, in the same way as the
		/// actionOptionClick connector.
		/// </summary>
		static Delegate GetArticleSuggestionClick_Lsyravo_messaging_MessagingItem_ArticlesResponse_ArticleSuggestion_Handler ()
		{
			if (cb_articleSuggestionClick_Lsyravo_messaging_MessagingItem_ArticlesResponse_ArticleSuggestion_ == null)
				cb_articleSuggestionClick_Lsyravo_messaging_MessagingItem_ArticlesResponse_ArticleSuggestion_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ArticleSuggestionClick_Lsyravo_messaging_MessagingItem_ArticlesResponse_ArticleSuggestion_);
			return cb_articleSuggestionClick_Lsyravo_messaging_MessagingItem_ArticlesResponse_ArticleSuggestion_;
		}

		/// <summary>
		/// Java-to-managed path for articleSuggestionClick. The nested Java type
		/// MessagingItem$ArticlesResponse$ArticleSuggestion is wrapped as
		/// MessagingItem.ArticlesResponse.ArticleSuggestion, without taking ownership of the
		/// reference.
		/// </summary>
		static IntPtr n_ArticleSuggestionClick_Lsyravo_messaging_MessagingItem_ArticlesResponse_ArticleSuggestion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_articleSuggestion)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var articleSuggestion = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion> (native_articleSuggestion, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ArticleSuggestionClick (articleSuggestion));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='articleSuggestionClick' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingItem.ArticlesResponse.ArticleSuggestion']]"
		[Register ("articleSuggestionClick", "(Lsyravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion;)Lsyravo/messaging/Event;", "GetArticleSuggestionClick_Lsyravo_messaging_MessagingItem_ArticlesResponse_ArticleSuggestion_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event ArticleSuggestionClick (global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion articleSuggestion)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// The "$" separators in the signature string name Java nested classes. They must
				// stay as written even though the managed type uses dots.
				__args [0] = new JniArgumentValue ((articleSuggestion == null) ? IntPtr.Zero : ((global::Java.Lang.Object) articleSuggestion).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("articleSuggestionClick.(Lsyravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the suggestion's handle valid until Java has returned.
				GC.KeepAlive (articleSuggestion);
			}
		}

		/// <summary>
		/// Cached delegate for copyQueryClick.
		/// </summary>
		static Delegate cb_copyQueryClick_Lsyravo_messaging_MessagingItem_Query_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the copyQueryClick delegate with the PPL_L shape: environment, this, one
		/// reference in, one reference out.
		/// </summary>
		static Delegate GetCopyQueryClick_Lsyravo_messaging_MessagingItem_Query_Handler ()
		{
			if (cb_copyQueryClick_Lsyravo_messaging_MessagingItem_Query_ == null)
				cb_copyQueryClick_Lsyravo_messaging_MessagingItem_Query_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CopyQueryClick_Lsyravo_messaging_MessagingItem_Query_);
			return cb_copyQueryClick_Lsyravo_messaging_MessagingItem_Query_;
		}

		/// <summary>
		/// Called from Java with a Query reference. It resolves the peer for native__this, wraps
		/// the argument and forwards both to the virtual CopyQueryClick.
		/// </summary>
		static IntPtr n_CopyQueryClick_Lsyravo_messaging_MessagingItem_Query_ (IntPtr jnienv, IntPtr native__this, IntPtr native_textQuery)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var textQuery = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query> (native_textQuery, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CopyQueryClick (textQuery));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='copyQueryClick' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingItem.Query']]"
		[Register ("copyQueryClick", "(Lsyravo/messaging/MessagingItem$Query;)Lsyravo/messaging/Event;", "GetCopyQueryClick_Lsyravo_messaging_MessagingItem_Query_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event CopyQueryClick (global::Syravo.Messaging.MessagingItem.Query textQuery)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((textQuery == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textQuery).Handle);
				// Same Query parameter type as DeleteQueryClick and RetryQueryClick. Only the
				// method name in the id string selects which Java method runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("copyQueryClick.(Lsyravo/messaging/MessagingItem$Query;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (textQuery);
			}
		}

		/// <summary>
		/// Cached delegate for deleteQueryClick.
		/// </summary>
		static Delegate cb_deleteQueryClick_Lsyravo_messaging_MessagingItem_Query_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the deleteQueryClick delegate on first use and returns the same instance
		/// afterwards.
		/// </summary>
		static Delegate GetDeleteQueryClick_Lsyravo_messaging_MessagingItem_Query_Handler ()
		{
			if (cb_deleteQueryClick_Lsyravo_messaging_MessagingItem_Query_ == null)
				cb_deleteQueryClick_Lsyravo_messaging_MessagingItem_Query_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_DeleteQueryClick_Lsyravo_messaging_MessagingItem_Query_);
			return cb_deleteQueryClick_Lsyravo_messaging_MessagingItem_Query_;
		}

		/// <summary>
		/// Java-to-managed path for deleteQueryClick. The Query is wrapped with DoNotTransfer
		/// because the reference stays owned by the Java caller.
		/// </summary>
		static IntPtr n_DeleteQueryClick_Lsyravo_messaging_MessagingItem_Query_ (IntPtr jnienv, IntPtr native__this, IntPtr native_failedQuery)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var failedQuery = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query> (native_failedQuery, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DeleteQueryClick (failedQuery));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='deleteQueryClick' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingItem.Query']]"
		[Register ("deleteQueryClick", "(Lsyravo/messaging/MessagingItem$Query;)Lsyravo/messaging/Event;", "GetDeleteQueryClick_Lsyravo_messaging_MessagingItem_Query_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event DeleteQueryClick (global::Syravo.Messaging.MessagingItem.Query failedQuery)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((failedQuery == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failedQuery).Handle);
				// Invokes deleteQueryClick on the Java object and returns whatever Event it builds
				// for the given query.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("deleteQueryClick.(Lsyravo/messaging/MessagingItem$Query;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (failedQuery);
			}
		}

		/// <summary>
		/// Cached delegate for formOptionClick, the only callback here taking two arguments.
		/// </summary>
		static Delegate cb_formOptionClick_Lsyravo_messaging_MessagingItem_OptionsResponse_Lsyravo_messaging_MessagingItem_Option_;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLL_L differs from the single-argument handlers: environment, this, two
		/// references in, one reference out. It must match the parameter list of n_FormOptionClick…
		/// or marshaling breaks.
		/// </summary>
		static Delegate GetFormOptionClick_Lsyravo_messaging_MessagingItem_OptionsResponse_Lsyravo_messaging_MessagingItem_Option_Handler ()
		{
			if (cb_formOptionClick_Lsyravo_messaging_MessagingItem_OptionsResponse_Lsyravo_messaging_MessagingItem_Option_ == null)
				cb_formOptionClick_Lsyravo_messaging_MessagingItem_OptionsResponse_Lsyravo_messaging_MessagingItem_Option_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_FormOptionClick_Lsyravo_messaging_MessagingItem_OptionsResponse_Lsyravo_messaging_MessagingItem_Option_);
			return cb_formOptionClick_Lsyravo_messaging_MessagingItem_OptionsResponse_Lsyravo_messaging_MessagingItem_Option_;
		}

		/// <summary>
		/// Both incoming references are wrapped without ownership and passed in declared order: the
		/// options response first, then the clicked option.
		/// </summary>
		static IntPtr n_FormOptionClick_Lsyravo_messaging_MessagingItem_OptionsResponse_Lsyravo_messaging_MessagingItem_Option_ (IntPtr jnienv, IntPtr native__this, IntPtr native_optionsResponse, IntPtr native_clickedOption)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var optionsResponse = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.OptionsResponse> (native_optionsResponse, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var clickedOption = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Option> (native_clickedOption, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FormOptionClick (optionsResponse, clickedOption));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='formOptionClick' and count(parameter)=2 and parameter[1][@type='syravo.messaging.MessagingItem.OptionsResponse'] and parameter[2][@type='syravo.messaging.MessagingItem.Option']]"
		[Register ("formOptionClick", "(Lsyravo/messaging/MessagingItem$OptionsResponse;Lsyravo/messaging/MessagingItem$Option;)Lsyravo/messaging/Event;", "GetFormOptionClick_Lsyravo_messaging_MessagingItem_OptionsResponse_Lsyravo_messaging_MessagingItem_Option_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event FormOptionClick (global::Syravo.Messaging.MessagingItem.OptionsResponse optionsResponse, global::Syravo.Messaging.MessagingItem.Option clickedOption)
		{
			try {
				// Two slots, filled in the order the Java signature lists them. Swapping them
				// would pass an Option where Java expects an OptionsResponse.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((optionsResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) optionsResponse).Handle);
				__args [1] = new JniArgumentValue ((clickedOption == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clickedOption).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("formOptionClick.(Lsyravo/messaging/MessagingItem$OptionsResponse;Lsyravo/messaging/MessagingItem$Option;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Each argument is kept alive separately, since either handle alone could
				// otherwise be released during the call.
				GC.KeepAlive (optionsResponse);
				GC.KeepAlive (clickedOption);
			}
		}

		/// <summary>
		/// Cached delegate for reconnectButtonClick, which takes no arguments.
		/// </summary>
		static Delegate cb_reconnectButtonClick;
#pragma warning disable 0169
		/// <summary>
		/// Uses the _JniMarshal_PP_L shape: only the environment and this pointers come in, and one
		/// reference goes out.
		/// </summary>
		static Delegate GetReconnectButtonClickHandler ()
		{
			if (cb_reconnectButtonClick == null)
				cb_reconnectButtonClick = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReconnectButtonClick);
			return cb_reconnectButtonClick;
		}

		/// <summary>
		/// No argument to convert, so the peer is resolved and ReconnectButtonClick is called
		/// directly.
		/// </summary>
		static IntPtr n_ReconnectButtonClick (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ReconnectButtonClick ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='reconnectButtonClick' and count(parameter)=0]"
		[Register ("reconnectButtonClick", "()Lsyravo/messaging/Event;", "GetReconnectButtonClickHandler")]
		public virtual unsafe global::Syravo.Messaging.Event ReconnectButtonClick ()
		{
			// With no parameters, no argument buffer is built and null is passed as the argument
			// pointer. No try/finally is needed because there is nothing to keep alive.
			const string __id = "reconnectButtonClick.()Lsyravo/messaging/Event;";
			var __rm =  _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for retryQueryClick.
		/// </summary>
		static Delegate cb_retryQueryClick_Lsyravo_messaging_MessagingItem_Query_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the retryQueryClick delegate once and reuses it.
		/// </summary>
		static Delegate GetRetryQueryClick_Lsyravo_messaging_MessagingItem_Query_Handler ()
		{
			if (cb_retryQueryClick_Lsyravo_messaging_MessagingItem_Query_ == null)
				cb_retryQueryClick_Lsyravo_messaging_MessagingItem_Query_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RetryQueryClick_Lsyravo_messaging_MessagingItem_Query_);
			return cb_retryQueryClick_Lsyravo_messaging_MessagingItem_Query_;
		}

		/// <summary>
		/// Java-to-managed path for retryQueryClick. The Query is resolved without ownership and
		/// handed to the virtual RetryQueryClick.
		/// </summary>
		static IntPtr n_RetryQueryClick_Lsyravo_messaging_MessagingItem_Query_ (IntPtr jnienv, IntPtr native__this, IntPtr native_failedQuery)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var failedQuery = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query> (native_failedQuery, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.RetryQueryClick (failedQuery));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='retryQueryClick' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingItem.Query']]"
		[Register ("retryQueryClick", "(Lsyravo/messaging/MessagingItem$Query;)Lsyravo/messaging/Event;", "GetRetryQueryClick_Lsyravo_messaging_MessagingItem_Query_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event RetryQueryClick (global::Syravo.Messaging.MessagingItem.Query failedQuery)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((failedQuery == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failedQuery).Handle);
				// Invokes retryQueryClick on the Java object with the failed query and wraps the
				// Event it returns.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("retryQueryClick.(Lsyravo/messaging/MessagingItem$Query;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (failedQuery);
			}
		}

		/// <summary>
		/// Cached delegate for retrySendAttachmentClick.
		/// </summary>
		static Delegate cb_retrySendAttachmentClick_Lsyravo_messaging_MessagingItem_FileQuery_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the retrySendAttachmentClick delegate with the single-reference shape.
		/// </summary>
		static Delegate GetRetrySendAttachmentClick_Lsyravo_messaging_MessagingItem_FileQuery_Handler ()
		{
			if (cb_retrySendAttachmentClick_Lsyravo_messaging_MessagingItem_FileQuery_ == null)
				cb_retrySendAttachmentClick_Lsyravo_messaging_MessagingItem_FileQuery_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RetrySendAttachmentClick_Lsyravo_messaging_MessagingItem_FileQuery_);
			return cb_retrySendAttachmentClick_Lsyravo_messaging_MessagingItem_FileQuery_;
		}

		/// <summary>
		/// Java-to-managed path for retrySendAttachmentClick. Unlike the text-query callbacks, it
		/// wraps the argument as a FileQuery.
		/// </summary>
		static IntPtr n_RetrySendAttachmentClick_Lsyravo_messaging_MessagingItem_FileQuery_ (IntPtr jnienv, IntPtr native__this, IntPtr native_failedFileQuery)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var failedFileQuery = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery> (native_failedFileQuery, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.RetrySendAttachmentClick (failedFileQuery));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='retrySendAttachmentClick' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingItem.FileQuery']]"
		[Register ("retrySendAttachmentClick", "(Lsyravo/messaging/MessagingItem$FileQuery;)Lsyravo/messaging/Event;", "GetRetrySendAttachmentClick_Lsyravo_messaging_MessagingItem_FileQuery_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event RetrySendAttachmentClick (global::Syravo.Messaging.MessagingItem.FileQuery failedFileQuery)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((failedFileQuery == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failedFileQuery).Handle);
				// Calls retrySendAttachmentClick on the Java side, passing the FileQuery handle,
				// or zero when it is null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("retrySendAttachmentClick.(Lsyravo/messaging/MessagingItem$FileQuery;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (failedFileQuery);
			}
		}

		/// <summary>
		/// Cached delegate for sendAttachment, whose argument is a java.util.List rather than a
		/// single peer object.
		/// </summary>
		static Delegate cb_sendAttachment_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Builds and caches the sendAttachment delegate; the list still travels as one reference,
		/// so the PPL_L shape applies.
		/// </summary>
		static Delegate GetSendAttachment_Ljava_util_List_Handler ()
		{
			if (cb_sendAttachment_Ljava_util_List_ == null)
				cb_sendAttachment_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SendAttachment_Ljava_util_List_);
			return cb_sendAttachment_Ljava_util_List_;
		}

		/// <summary>
		/// Java-to-managed path for sendAttachment. The java.util.List reference is wrapped as a
		/// JavaList of java.io.File without taking ownership, then passed on as an IList.
		/// </summary>
		static IntPtr n_SendAttachment_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_attachments)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var attachments = global::Android.Runtime.JavaList<global::Java.IO.File>.FromJniHandle (native_attachments, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendAttachment (attachments));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='sendAttachment' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.io.File&gt;']]"
		[Register ("sendAttachment", "(Ljava/util/List;)Lsyravo/messaging/Event;", "GetSendAttachment_Ljava_util_List_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event SendAttachment (global::System.Collections.Generic.IList<global::Java.IO.File> attachments)
		{
			// Converts the managed list into a local JNI reference to a Java list before the call.
			// That reference is created here, so this method must delete it afterwards.
			var native_attachments = global::Android.Runtime.JavaList<global::Java.IO.File>.ToLocalJniHandle (attachments);
			try {
				var __args = stackalloc JniArgumentValue [1];
				// The list handle goes straight into the slot. Unlike peer arguments, there is no
				// null check here; the conversion above supplies the handle.
				__args [0] = new JniArgumentValue (native_attachments);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("sendAttachment.(Ljava/util/List;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the local reference created above once Java has returned, so repeated
				// calls do not fill the local reference table. The result reference is unaffected
				// because it was transferred to the returned wrapper.
				JNIEnv.DeleteLocalRef (native_attachments);
				// Keeps the managed list reachable until the call has completed.
				GC.KeepAlive (attachments);
			}
		}

		/// <summary>
		/// Cached delegate for textInput.
		/// </summary>
		static Delegate cb_textInput_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the textInput delegate; a Java String counts as a reference argument,
		/// hence PPL_L.
		/// </summary>
		static Delegate GetTextInput_Ljava_lang_String_Handler ()
		{
			if (cb_textInput_Ljava_lang_String_ == null)
				cb_textInput_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_TextInput_Ljava_lang_String_);
			return cb_textInput_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for textInput. The Java string is read into a managed string
		/// without taking ownership of the caller's reference.
		/// </summary>
		static IntPtr n_TextInput_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_text)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The text arrives as a plain managed string, not a peer, so overrides of TextInput
			// receive ordinary .NET text.
			var text = JNIEnv.GetString (native_text, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TextInput (text));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='textInput' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("textInput", "(Ljava/lang/String;)Lsyravo/messaging/Event;", "GetTextInput_Ljava_lang_String_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event TextInput (string text)
		{
			// A Java String is created from text as a new local reference, which is why the
			// finally block must delete it.
			var native_text = JNIEnv.NewString (text);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_text);
				// Calls textInput with the Java copy of the text and wraps the Event it returns.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("textInput.(Ljava/lang/String;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the local string reference. No GC.KeepAlive is needed, because the Java
				// call holds its own string rather than a peer's handle.
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

		/// <summary>
		/// Cached delegate for transferOptionClick.
		/// </summary>
		static Delegate cb_transferOptionClick_Lsyravo_messaging_Engine_TransferOptionDescription_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the transferOptionClick delegate once and reuses it on every later request.
		/// </summary>
		static Delegate GetTransferOptionClick_Lsyravo_messaging_Engine_TransferOptionDescription_Handler ()
		{
			if (cb_transferOptionClick_Lsyravo_messaging_Engine_TransferOptionDescription_ == null)
				cb_transferOptionClick_Lsyravo_messaging_Engine_TransferOptionDescription_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_TransferOptionClick_Lsyravo_messaging_Engine_TransferOptionDescription_);
			return cb_transferOptionClick_Lsyravo_messaging_Engine_TransferOptionDescription_;
		}

		/// <summary>
		/// The Java type Engine$TransferOptionDescription is wrapped as the managed
		/// EngineTransferOptionDescription. The name differs between the two sides, but both refer
		/// to the same Java class.
		/// </summary>
		static IntPtr n_TransferOptionClick_Lsyravo_messaging_Engine_TransferOptionDescription_ (IntPtr jnienv, IntPtr native__this, IntPtr native_selectedEngine)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var selectedEngine = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineTransferOptionDescription> (native_selectedEngine, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TransferOptionClick (selectedEngine));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='transferOptionClick' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Engine.TransferOptionDescription']]"
		[Register ("transferOptionClick", "(Lsyravo/messaging/Engine$TransferOptionDescription;)Lsyravo/messaging/Event;", "GetTransferOptionClick_Lsyravo_messaging_Engine_TransferOptionDescription_Handler")]
		public virtual unsafe global::Syravo.Messaging.Event TransferOptionClick (global::Syravo.Messaging.EngineTransferOptionDescription selectedEngine)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((selectedEngine == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selectedEngine).Handle);
				// The signature string must keep the Java nested name
				// Engine$TransferOptionDescription, not the managed flattened name, or the method
				// lookup will not match.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("transferOptionClick.(Lsyravo/messaging/Engine$TransferOptionDescription;)Lsyravo/messaging/Event;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (selectedEngine);
			}
		}

		/// <summary>
		/// Cached delegate for typingStart.
		/// </summary>
		static Delegate cb_typingStart;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the typingStart delegate with the no-argument PP_L shape.
		/// </summary>
		static Delegate GetTypingStartHandler ()
		{
			if (cb_typingStart == null)
				cb_typingStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TypingStart);
			return cb_typingStart;
		}

		/// <summary>
		/// Java-to-managed path for typingStart: it resolves the peer and returns the result of the
		/// virtual TypingStart.
		/// </summary>
		static IntPtr n_TypingStart (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TypingStart ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='typingStart' and count(parameter)=0]"
		[Register ("typingStart", "()Lsyravo/messaging/Event;", "GetTypingStartHandler")]
		public virtual unsafe global::Syravo.Messaging.Event TypingStart ()
		{
			// No arguments, so only the constant id and a null argument pointer are passed, as in
			// ReconnectButtonClick.
			const string __id = "typingStart.()Lsyravo/messaging/Event;";
			var __rm =  _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for typingStop.
		/// </summary>
		static Delegate cb_typingStop;
#pragma warning disable 0169
		/// <summary>
		/// Creates the typingStop delegate on first request; the shape matches typingStart.
		/// </summary>
		static Delegate GetTypingStopHandler ()
		{
			if (cb_typingStop == null)
				cb_typingStop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TypingStop);
			return cb_typingStop;
		}

		/// <summary>
		/// Java-to-managed path for typingStop. It resolves the peer without ownership and forwards
		/// to the virtual TypingStop.
		/// </summary>
		static IntPtr n_TypingStop (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EventFactory> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TypingStop ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EventFactory']/method[@name='typingStop' and count(parameter)=0]"
		[Register ("typingStop", "()Lsyravo/messaging/Event;", "GetTypingStopHandler")]
		public virtual unsafe global::Syravo.Messaging.Event TypingStop ()
		{
			// Invokes typingStop on the Java object and wraps the returned reference as an Event,
			// or null when Java returns null.
			const string __id = "typingStop.()Lsyravo/messaging/Event;";
			var __rm =  _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

	}
}
