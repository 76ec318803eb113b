/*
 * Binds Event$ArticleSuggestionClicked, an Event carrying one
 * MessagingItem.ArticlesResponse.ArticleSuggestion. ArticleSuggestion reads it through the Java
 * getter, and n_GetArticleSuggestion lets Java reach a C# override of that property. The
 * constructor builds the Java event from the suggestion and a timestamp.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ArticleSuggestionClicked']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$ArticleSuggestionClicked", DoNotGenerateAcw=true)]
		public partial class ArticleSuggestionClicked : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$ArticleSuggestionClicked. The doubly nested argument type is
			/// spelled MessagingItem$ArticlesResponse$ArticleSuggestion in every JNI signature in
			/// this class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$ArticleSuggestionClicked", typeof (ArticleSuggestionClicked));

			/// <summary>
			/// Hides the inherited handle with that of this nested Java class.
			/// </summary>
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
			/// Wraps an existing Java ArticleSuggestionClicked, for example one passed from Java
			/// into C#; it creates nothing.
			/// </summary>
			protected ArticleSuggestionClicked (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getArticleSuggestion;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate once and caches it; the name must match the third argument of
			/// Register on ArticleSuggestion.
			/// </summary>
			static Delegate GetGetArticleSuggestionHandler ()
			{
				if (cb_getArticleSuggestion == null)
					cb_getArticleSuggestion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetArticleSuggestion);
				return cb_getArticleSuggestion;
			}

			/// <summary>
			/// Lets Java call a C# override of getArticleSuggestion. The peer is resolved with
			/// DoNotTransfer because native__this belongs to the JNI call. The result is returned
			/// as a new local reference.
			/// </summary>
			static IntPtr n_GetArticleSuggestion (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.ArticleSuggestionClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.ArticleSuggestionClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.ArticleSuggestion);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ArticleSuggestionClicked']/method[@name='getArticleSuggestion' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion ArticleSuggestion {
				[Register ("getArticleSuggestion", "()Lsyravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion;", "GetGetArticleSuggestionHandler")]
				get {
					const string __id = "getArticleSuggestion.()Lsyravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion;";
					// Wraps the returned suggestion, taking over its local reference; a null Java
					// result comes back as null.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ArticleSuggestionClicked']/constructor[@name='Event.ArticleSuggestionClicked' and count(parameter)=2 and parameter[1][@type='syravo.messaging.MessagingItem.ArticlesResponse.ArticleSuggestion'] and parameter[2][@type='java.util.Date']]"
			[Register (".ctor", "(Lsyravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion;Ljava/util/Date;)V", "")]
			public unsafe ArticleSuggestionClicked (global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion articleSuggestion, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Nothing is created if the peer already has a Java handle.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The suggestion and the timestamp go in by their current handles, with null
					// passed as a null reference, in signature order.
					__args [0] = new JniArgumentValue ((articleSuggestion == null) ? IntPtr.Zero : ((global::Java.Lang.Object) articleSuggestion).Handle);
					__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion;Ljava/util/Date;)V", this, __args);
				} finally {
					// Both wrappers stay reachable until the call ends, so their handles in __args
					// cannot be released early.
					global::System.GC.KeepAlive (articleSuggestion);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
