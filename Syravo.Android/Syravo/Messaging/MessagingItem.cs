/*
 * Exposes a family of Java messaging-item classes to managed code: each class here is a managed
 * peer that holds a JNI handle to a Java object of the class named in its Register attribute.
 * Getters and methods forward to Java through the class's own static _members table and turn the
 * returned local references into managed strings, lists or peers. The n_ callbacks run the other
 * way: Java reaches them through delegates that the Get…Handler connectors build once and cache,
 * and they read the managed member so that a managed override answers. Each public constructor
 * first allocates the Java object, then binds its handle to this peer, then runs the Java
 * constructor. The query, response, option, action and enum types are nested inside MessagingItem
 * and repeat this pattern against their own Java classes.
 */
using Android.Runtime;
using Java.Interop;
using System;


namespace Syravo.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem']"
	[global::Android.Runtime.Register ("syravo/messaging/MessagingItem", DoNotGenerateAcw=true)]
	public abstract partial class MessagingItem : global::Java.Lang.Object {

		/// <summary>
		/// Reads getId on the Java object; the signature ()Ljava/lang/String; names a method that
		/// takes no arguments and returns a Java string. Because the result is converted and its
		/// local reference released inside the getter, repeated reads do not build up JNI local
		/// references.
		/// </summary>
		public virtual unsafe string Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem']/method[@name='getId' and count(parameter)=0]"
			[Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler")]
			get {
				// The member key is the Java method name and its JNI signature joined by a dot;
				// _members resolves and caches the method ID by this key, so the text must match
				// the Java declaration exactly or the call cannot be resolved.
				const string __id = "getId.()Ljava/lang/String;";
				// The null argument pointer means no arguments are passed. The InvokeVirtual
				// helpers use the instance's threshold values to choose between a virtual and a
				// non-virtual JNI call, which keeps a managed override that calls base from
				// re-entering itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString take over the returned local reference and
				// delete it once the managed string has been built.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Returns the Java Date as a managed Java.Util.Date peer rather than a System.DateTime;
		/// any conversion of the point in time is left to the caller.
		/// </summary>
		public virtual unsafe global::Java.Util.Date Timestamp {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem']/method[@name='getTimestamp' and count(parameter)=0]"
			[Register ("getTimestamp", "()Ljava/util/Date;", "GetGetTimestampHandler")]
			get {
				// The return part Ljava/util/Date; makes the key differ from getId's even though
				// both methods take no arguments.
				const string __id = "getTimestamp.()Ljava/util/Date;";
				// Same dispatch choice as in Id; the result is a local reference that the next
				// line takes over.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject with TransferLocalRef takes ownership of the local reference instead
				// of adding another one, so nothing needs to be deleted here afterwards.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the getId callback; it stays null until GetGetIdHandler first runs
		/// and is then reused. The test and the store are not locked, so two threads arriving first
		/// together may each build a delegate, and the later store is the one kept.
		/// </summary>
		static Delegate cb_getId;
#pragma warning disable 0169
		/// <summary>
		/// Connector named as the third argument of getId's Register attribute; the runtime looks
		/// it up by that name when a managed subclass overrides Id and Java needs a native entry
		/// point for getId. Nothing calls it directly, which is why the unused-member warning is
		/// switched off around it.
		/// </summary>
		static Delegate GetGetIdHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetId so that a managed exception thrown
			// inside it is handled at the JNI boundary instead of unwinding through Java frames.
			if (cb_getId == null)
				cb_getId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetId);
			return cb_getId;
		}

		/// <summary>
		/// Entry point Java calls for getId on an object with a managed override: jnienv is the
		/// calling thread's JNI environment and native__this the Java object; the IntPtr returned
		/// is a JNI reference to a new Java string.
		/// </summary>
		static IntPtr n_GetId (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the JNI caller; GetObject finds the
			// managed peer for that Java object, creating one if none is registered, without
			// taking ownership of the reference.
			global::Syravo.Messaging.MessagingItem __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the managed Id, which may be an override, and hands Java a new local string
			// reference; Java, not this method, is then responsible for that reference.
			return JNIEnv.NewString (__this.Id);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the getTimestamp callback, filled lazily by GetGetTimestampHandler
		/// under the same unlocked check as cb_getId.
		/// </summary>
		static Delegate cb_getTimestamp;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of Timestamp's getter; it is reached by name
		/// when a managed subclass overrides Timestamp.
		/// </summary>
		static Delegate GetGetTimestampHandler ()
		{
			// The Func shape (environment, this, returned reference) matches a no-argument Java
			// method whose result is an object.
			if (cb_getTimestamp == null)
				cb_getTimestamp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTimestamp);
			return cb_getTimestamp;
		}

		/// <summary>
		/// Java calls this for getTimestamp on an object whose managed type overrides Timestamp;
		/// the managed Date is sent back as a JNI reference.
		/// </summary>
		static IntPtr n_GetTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			// The caller's reference is only borrowed, so DoNotTransfer leaves it untouched when
			// the peer is looked up.
			global::Syravo.Messaging.MessagingItem __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the Java object behind the
			// managed Date, so the peer's own reference stays owned by the peer.
			return JNIEnv.ToLocalJniHandle (__this.Timestamp);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-class member table keyed by the JNI class name, shared by every getter of
		/// MessagingItem; it caches the class reference and method IDs that the invoke helpers use.
		/// The name uses slashes in place of package dots, the form JNI expects.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem", typeof (MessagingItem));

		/// <summary>
		/// Gives code in this assembly the jclass handle that _members holds for MessagingItem;
		/// nested subclasses hide it with new so each returns its own class.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returning this class's table tells the Java.Lang.Object base which Java class this peer
		/// belongs to; each nested subclass overrides it again with its own table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
	

		/// <summary>
		/// Java class handle the dispatch helpers treat as this binding's boundary: calls on an
		/// instance whose class lies beyond it are made non-virtually against this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass; a managed subclass of MessagingItem reports a
		/// different type, and that difference is what selects non-virtual dispatch in the getters.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this peer takes over
		/// javaReference or leaves it with the caller. MessagingItem is abstract and has no public
		/// constructor, so every instance is a subclass or a peer for an object Java created.
		/// </summary>
		protected MessagingItem (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Action']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$Action", DoNotGenerateAcw=true)]
		public partial class Action : global::Java.Lang.Object {

			/// <summary>
			/// Inside Action the name _members resolves to Action's own field, which hides the
			/// outer MessagingItem table, so this getter looks getActionId up on
			/// MessagingItem$Action rather than on the outer class.
			/// </summary>
			public virtual unsafe string ActionId {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Action']/method[@name='getActionId' and count(parameter)=0]"
				[Register ("getActionId", "()Ljava/lang/String;", "GetGetActionIdHandler")]
				get {
					// Action derives from Java.Lang.Object directly, not from MessagingItem, so it
					// has no Id or Timestamp; this key covers its identifier.
					const string __id = "getActionId.()Ljava/lang/String;";
					// Dispatch follows Action's threshold values, so a managed subclass of Action
					// that overrides ActionId and calls base reaches the Java implementation.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts the returned Java string and releases its local reference in one
					// step.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Reads getDisplayName the same way as ActionId; the two strings are what the public
			/// Action constructor passes to Java.
			/// </summary>
			public virtual unsafe string DisplayName {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Action']/method[@name='getDisplayName' and count(parameter)=0]"
				[Register ("getDisplayName", "()Ljava/lang/String;", "GetGetDisplayNameHandler")]
				get {
					// Key for the display-name getter; it must stay identical to the Java method's
					// name and signature.
					const string __id = "getDisplayName.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The local reference from getDisplayName is handed to GetString and released
					// there.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for getActionId, filled on first use by GetGetActionIdHandler.
			/// </summary>
			static Delegate cb_getActionId;
#pragma warning disable 0169
			/// <summary>
			/// Connector found through the Register attribute of ActionId; used only when a managed
			/// subclass overrides that property.
			/// </summary>
			static Delegate GetGetActionIdHandler ()
			{
				// The delegate is created once and cached, so later registrations reuse the same
				// wrapper around n_GetActionId.
				if (cb_getActionId == null)
					cb_getActionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActionId);
				return cb_getActionId;
			}

			/// <summary>
			/// Java-side call into a managed ActionId override; the return is a new Java string
			/// reference for the caller.
			/// </summary>
			static IntPtr n_GetActionId (IntPtr jnienv, IntPtr native__this)
			{
				// Finds the managed Action peer for the borrowed Java reference without taking it
				// over.
				global::Syravo.Messaging.MessagingItem.Action __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Action> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The managed value is copied into a new Java string, leaving the managed string
				// unaffected.
				return JNIEnv.NewString (__this.ActionId);
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for getDisplayName, following the same lazy, unlocked pattern as
			/// cb_getActionId.
			/// </summary>
			static Delegate cb_getDisplayName;
#pragma warning disable 0169
			/// <summary>
			/// Connector for DisplayName overrides, reached only by the name in its Register
			/// attribute.
			/// </summary>
			static Delegate GetGetDisplayNameHandler ()
			{
				if (cb_getDisplayName == null)
					cb_getDisplayName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDisplayName);
				return cb_getDisplayName;
			}

			/// <summary>
			/// Answers Java's getDisplayName from the managed DisplayName, which may be an
			/// override.
			/// </summary>
			static IntPtr n_GetDisplayName (IntPtr jnienv, IntPtr native__this)
			{
				// Borrowed this reference, so DoNotTransfer.
				global::Syravo.Messaging.MessagingItem.Action __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Action> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.DisplayName);
			}
#pragma warning restore 0169

			/// <summary>
			/// The $ in the JNI name separates nested class names, so MessagingItem$Action is the
			/// Java class Action nested in MessagingItem; the managed type must be the nested type
			/// that matches it.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$Action", typeof (MessagingItem.Action));

			/// <summary>
			/// Class handle for MessagingItem$Action; it does not hide the outer class_ref with new
			/// because Action does not derive from MessagingItem.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Ties Action peers to their own Java class instead of MessagingItem's.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Boundary class for Action's dispatch choice, as ThresholdClass is for MessagingItem.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type compared against the instance's type by the invoke helpers.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Action; used by GetObject when Java hands an Action to
			/// managed code.
			/// </summary>
			protected Action (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Action']/constructor[@name='MessagingItem.Action' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe Action (string? actionId, string? displayName) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already set when Java created the object and this constructor runs to
				// give it a managed peer; returning here stops a second Java object from being
				// made for the same peer.
				if (Handle != IntPtr.Zero)
					return;

				// Both strings become JNI local references before the try, and the finally deletes
				// both, so they are released whether or not the Java constructor throws.
				IntPtr native_actionId = JNIEnv.NewString (actionId);
				IntPtr native_displayName = JNIEnv.NewString (displayName);
				try {
					// stackalloc keeps the argument block on the stack for the duration of the
					// call; its order must follow the signature, actionId first and displayName
					// second.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_actionId);
					__args [1] = new JniArgumentValue (native_displayName);
					// StartCreateInstance only allocates the Java object; passing this.GetType()
					// lets a managed subclass of Action get an object of its own Java class rather
					// than MessagingItem$Action.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this.GetType (), __args);
					// Binding the handle before the Java constructor runs means any managed
					// override Java calls during construction already finds this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor, with the same signature and arguments, on the
					// object allocated by StartCreateInstance.
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
				} finally {
					// These local references were created by this constructor and are not kept by
					// the peer, so deleting them here leaves only the peer's handle to the new
					// object.
					JNIEnv.DeleteLocalRef (native_actionId);
					JNIEnv.DeleteLocalRef (native_displayName);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ActionResponse']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$ActionResponse", DoNotGenerateAcw=true)]
		public partial class ActionResponse : global::Syravo.Messaging.MessagingItem.Response {

			/// <summary>
			/// JavaList.FromJniHandle wraps the returned java.util.List as a managed IList of
			/// Action peers backed by the Java list, and takes over the local reference.
			/// </summary>
			public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Messaging.MessagingItem.Action> Actions {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ActionResponse']/method[@name='getActions' and count(parameter)=0]"
				[Register ("getActions", "()Ljava/util/List;", "GetGetActionsHandler")]
				get {
					// List methods erase the element type in JNI, so the signature only says
					// java/util/List; the element type Action comes from the managed declaration.
					const string __id = "getActions.()Ljava/util/List;";
					// Resolved through ActionResponse's table, which hides the tables of Response
					// and MessagingItem.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Elements are presented as MessagingItem.Action peers; an element of another
					// Java class would not match the declared type.
					return global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.Action>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Text that accompanies the actions, read from getMessage on the Java object.
			/// </summary>
			public virtual unsafe string Message {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ActionResponse']/method[@name='getMessage' and count(parameter)=0]"
				[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
				get {
					// Same key as TextQuery and TextResponse use, but each resolves it against its
					// own Java class through its own _members.
					const string __id = "getMessage.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts the returned string and releases its local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for getActions callbacks from Java.
			/// </summary>
			static Delegate cb_getActions;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of Actions, reached by name from the Register
			/// attribute.
			/// </summary>
			static Delegate GetGetActionsHandler ()
			{
				// Created once; the same Func shape serves every method that returns an object
				// reference.
				if (cb_getActions == null)
					cb_getActions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActions);
				return cb_getActions;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides Actions; the managed list must be
			/// turned back into a Java List reference.
			/// </summary>
			static IntPtr n_GetActions (IntPtr jnienv, IntPtr native__this)
			{
				// Looks up the managed ActionResponse for the borrowed Java reference.
				global::Syravo.Messaging.MessagingItem.ActionResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ActionResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle converts the managed list into a local java.util.List reference
				// for the caller.
				return global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.Action>.ToLocalJniHandle (__this.Actions);
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for getMessage callbacks on ActionResponse.
			/// </summary>
			static Delegate cb_getMessage;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of Message.
			/// </summary>
			static Delegate GetGetMessageHandler ()
			{
				if (cb_getMessage == null)
					cb_getMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessage);
				return cb_getMessage;
			}

			/// <summary>
			/// Answers Java's getMessage from the managed Message.
			/// </summary>
			static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
			{
				// The caller's reference stays the caller's; DoNotTransfer.
				global::Syravo.Messaging.MessagingItem.ActionResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ActionResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the message as a new Java string reference.
				return JNIEnv.NewString (__this.Message);
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for the Java class MessagingItem$ActionResponse; its getters, callbacks and
			/// constructor all resolve through it.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$ActionResponse", typeof (MessagingItem.ActionResponse));

			/// <summary>
			/// new hides the class_ref inherited through Response, so ActionResponse.class_ref
			/// names this class and not a base class.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports ActionResponse's table so the base types see the most derived Java class
			/// bound here.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Boundary for dispatch; ActionResponse instances with no managed subclass make
			/// virtual calls.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with ThresholdClass for the dispatch check.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java ActionResponse; chains to Response and MessagingItem without
			/// creating anything.
			/// </summary>
			protected ActionResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ActionResponse']/constructor[@name='MessagingItem.ActionResponse' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.util.List&lt;syravo.messaging.MessagingItem.Action&gt;']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;)V", "")]
			public unsafe ActionResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, string? message, global::System.Collections.Generic.IList<global::Syravo.Messaging.MessagingItem.Action>? actions) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base constructor was given IntPtr.Zero and created nothing, so Handle is
				// non-zero here only when Java is activating this peer for an object it made.
				if (Handle != IntPtr.Zero)
					return;

				// The two strings and the list are converted before the try; the finally releases
				// all three local references.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_message = JNIEnv.NewString (message);
				// The managed list is turned into a local Java List reference so it can be passed
				// as the fifth argument.
				IntPtr native_actions = global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.Action>.ToLocalJniHandle (actions);
				try {
					// Five slots in signature order: timestamp, id, agentDetails, message,
					// actions.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					// Objects that are already Java peers are passed by their existing handle, so
					// no local reference is created for them; a null timestamp is sent as a null
					// reference rather than dereferenced.
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					// agentDetails follows the same rule: its handle, or a null reference when
					// absent.
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue (native_message);
					// The list reference made above fills the last slot.
					__args [4] = new JniArgumentValue (native_actions);
					// Allocates the Java object for this.GetType(), which may be a managed
					// subclass of ActionResponse.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;)V", this.GetType (), __args);
					// The handle is bound before the constructor runs so Java calls made during
					// construction reach this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Now the Java constructor runs with the five prepared arguments.
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;)V", this, __args);
				} finally {
					// Only references created in this method are deleted; handles taken from
					// timestamp and agentDetails still belong to those wrappers.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_message);
					JNIEnv.DeleteLocalRef (native_actions);
					// The wrappers whose raw handles went into __args must stay reachable until
					// the Java call returns; otherwise a collection could finalize one and release
					// its Java reference mid-call.
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					// actions is kept alive as well, since a list that wraps a Java object may
					// have lent its own reference to the call.
					GC.KeepAlive (actions);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$ArticlesResponse", DoNotGenerateAcw=true)]
		public partial class ArticlesResponse : global::Syravo.Messaging.MessagingItem.Response {

			/// <summary>
			/// Wraps the Java list of ArticleSuggestion objects as a managed IList and takes over
			/// the returned local reference.
			/// </summary>
			public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion> ArticleSuggestions {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse']/method[@name='getArticleSuggestions' and count(parameter)=0]"
				[Register ("getArticleSuggestions", "()Ljava/util/List;", "GetGetArticleSuggestionsHandler")]
				get {
					// Key for getArticleSuggestions; the element type is not part of the JNI
					// signature.
					const string __id = "getArticleSuggestions.()Ljava/util/List;";
					// Dispatch is decided from ArticlesResponse's threshold values.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The list's elements are read as nested ArticleSuggestion peers.
					return global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for getArticleSuggestions callbacks.
			/// </summary>
			static Delegate cb_getArticleSuggestions;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of ArticleSuggestions, looked up by name.
			/// </summary>
			static Delegate GetGetArticleSuggestionsHandler ()
			{
				if (cb_getArticleSuggestions == null)
					cb_getArticleSuggestions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetArticleSuggestions);
				return cb_getArticleSuggestions;
			}

			/// <summary>
			/// Java's entry into a managed ArticleSuggestions override; the list goes back as a
			/// java.util.List reference.
			/// </summary>
			static IntPtr n_GetArticleSuggestions (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup for the borrowed reference, without ownership.
				global::Syravo.Messaging.MessagingItem.ArticlesResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ArticlesResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Turns the managed list into a local Java List reference for the caller.
				return global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion>.ToLocalJniHandle (__this.ArticleSuggestions);
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for the Java class MessagingItem$ArticlesResponse, which extends Response on
			/// both sides.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$ArticlesResponse", typeof (MessagingItem.ArticlesResponse));

			/// <summary>
			/// Hides the inherited class_ref so this class reports its own Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports ArticlesResponse's table to the base types.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for ArticlesResponse.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type used in the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java ArticlesResponse without creating one.
			/// </summary>
			protected ArticlesResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse']/constructor[@name='MessagingItem.ArticlesResponse' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.util.List&lt;syravo.messaging.MessagingItem.ArticlesResponse.ArticleSuggestion&gt;']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/util/List;)V", "")]
			public unsafe ArticlesResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, global::System.Collections.Generic.IList<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion>? articleSuggestions) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when Java already made the object and is only activating this
				// peer.
				if (Handle != IntPtr.Zero)
					return;

				// Two local references are made here, the id string and the list, and the finally
				// deletes both.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_articleSuggestions = global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion>.ToLocalJniHandle (articleSuggestions);
				try {
					// Four slots in signature order: timestamp, id, agentDetails,
					// articleSuggestions.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					// A null timestamp becomes a null reference; otherwise the Date's existing
					// handle is used.
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					// The converted list fills the last slot.
					__args [3] = new JniArgumentValue (native_articleSuggestions);
					// Allocates the Java object for the runtime type, which may be a managed
					// subclass.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/util/List;)V", this.GetType (), __args);
					// Binds the handle first so callbacks during construction find this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the four-argument Java constructor on that object.
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/util/List;)V", this, __args);
				} finally {
					// Deletes the references this method created; borrowed handles are left alone.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_articleSuggestions);
					// Keeps each wrapper whose handle was lent to Java reachable until the call
					// has returned.
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (articleSuggestions);
				}
			}
			
			// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse.ArticleSuggestion']"
			[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion", DoNotGenerateAcw=true)]
			public partial class ArticleSuggestion : global::Java.Lang.Object {

				/// <summary>
				/// getArticleId returns a Java long, J in the signature, so the value comes back as
				/// a managed long with no reference to convert or release.
				/// </summary>
				public virtual unsafe long ArticleId {
					// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse.ArticleSuggestion']/method[@name='getArticleId' and count(parameter)=0]"
					[Register ("getArticleId", "()J", "GetGetArticleIdHandler")]
					get {
						// J names the 64-bit primitive return type; a wrong letter here would
						// resolve a different or missing method.
						const string __id = "getArticleId.()J";
						// InvokeVirtualInt64Method returns the primitive directly, unlike the
						// object getters that go through a JniObjectReference.
						return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					}
				}

				/// <summary>
				/// String identifier read from getArticleInteractionId; it is also the first
				/// argument of the public constructor.
				/// </summary>
				public virtual unsafe string ArticleInteractionId {
					// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse.ArticleSuggestion']/method[@name='getArticleInteractionId' and count(parameter)=0]"
					[Register ("getArticleInteractionId", "()Ljava/lang/String;", "GetGetArticleInteractionIdHandler")]
					get {
						// Key for the interaction-id getter.
						const string __id = "getArticleInteractionId.()Ljava/lang/String;";
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
						// Converts the Java string and releases its local reference.
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Link text stored on the Java object, returned as a plain string with no parsing
				/// or validation here.
				/// </summary>
				public virtual unsafe string ArticleUrl {
					// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse.ArticleSuggestion']/method[@name='getArticleUrl' and count(parameter)=0]"
					[Register ("getArticleUrl", "()Ljava/lang/String;", "GetGetArticleUrlHandler")]
					get {
						// Key for getArticleUrl.
						const string __id = "getArticleUrl.()Ljava/lang/String;";
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
						// String conversion with the local reference released.
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Short text excerpt read from getSnippet.
				/// </summary>
				public virtual unsafe string Snippet {
					// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse.ArticleSuggestion']/method[@name='getSnippet' and count(parameter)=0]"
					[Register ("getSnippet", "()Ljava/lang/String;", "GetGetSnippetHandler")]
					get {
						// Key for getSnippet.
						const string __id = "getSnippet.()Ljava/lang/String;";
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
						// Converts and releases the returned reference.
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Title string read from getTitle.
				/// </summary>
				public virtual unsafe string Title {
					// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse.ArticleSuggestion']/method[@name='getTitle' and count(parameter)=0]"
					[Register ("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler")]
					get {
						// Key for getTitle.
						const string __id = "getTitle.()Ljava/lang/String;";
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
						// Converts and releases the returned reference.
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Delegate cache for getArticleId; its delegate type differs from the others
				/// because the method returns a primitive.
				/// </summary>
				static Delegate cb_getArticleId;
#pragma warning disable 0169
				/// <summary>
				/// Connector for a managed override of ArticleId.
				/// </summary>
				static Delegate GetGetArticleIdHandler ()
				{
					// Func<IntPtr, IntPtr, long> matches the J return, so the callback returns the
					// value itself rather than a reference.
					if (cb_getArticleId == null)
						cb_getArticleId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetArticleId);
					return cb_getArticleId;
				}

				/// <summary>
				/// Java calls this when a managed subclass overrides ArticleId; the long passes
				/// straight back, for example 42 returns as 42 with nothing to free.
				/// </summary>
				static long n_GetArticleId (IntPtr jnienv, IntPtr native__this)
				{
					// Peer lookup for the borrowed Java reference.
					global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
					// The managed value, possibly from an override, is returned unchanged.
					return __this.ArticleId;
				}
#pragma warning restore 0169

				/// <summary>
				/// Delegate cache for getArticleInteractionId callbacks.
				/// </summary>
				static Delegate cb_getArticleInteractionId;
#pragma warning disable 0169
				/// <summary>
				/// Connector for a managed override of ArticleInteractionId.
				/// </summary>
				static Delegate GetGetArticleInteractionIdHandler ()
				{
					if (cb_getArticleInteractionId == null)
						cb_getArticleInteractionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetArticleInteractionId);
					return cb_getArticleInteractionId;
				}

				/// <summary>
				/// Answers Java from the managed ArticleInteractionId as a new string reference.
				/// </summary>
				static IntPtr n_GetArticleInteractionId (IntPtr jnienv, IntPtr native__this)
				{
					// Borrowed reference; DoNotTransfer.
					global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
					return JNIEnv.NewString (__this.ArticleInteractionId);
				}
#pragma warning restore 0169

				/// <summary>
				/// Delegate cache for getArticleUrl callbacks.
				/// </summary>
				static Delegate cb_getArticleUrl;
#pragma warning disable 0169
				/// <summary>
				/// Connector for a managed override of ArticleUrl.
				/// </summary>
				static Delegate GetGetArticleUrlHandler ()
				{
					if (cb_getArticleUrl == null)
						cb_getArticleUrl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetArticleUrl);
					return cb_getArticleUrl;
				}

				/// <summary>
				/// Returns the managed ArticleUrl to Java as a new string reference.
				/// </summary>
				static IntPtr n_GetArticleUrl (IntPtr jnienv, IntPtr native__this)
				{
					global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
					return JNIEnv.NewString (__this.ArticleUrl);
				}
#pragma warning restore 0169

				/// <summary>
				/// Delegate cache for getSnippet callbacks.
				/// </summary>
				static Delegate cb_getSnippet;
#pragma warning disable 0169
				/// <summary>
				/// Connector for a managed override of Snippet.
				/// </summary>
				static Delegate GetGetSnippetHandler ()
				{
					if (cb_getSnippet == null)
						cb_getSnippet = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSnippet);
					return cb_getSnippet;
				}

				/// <summary>
				/// Returns the managed Snippet to Java as a new string reference.
				/// </summary>
				static IntPtr n_GetSnippet (IntPtr jnienv, IntPtr native__this)
				{
					global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
					return JNIEnv.NewString (__this.Snippet);
				}
#pragma warning restore 0169

				/// <summary>
				/// Delegate cache for getTitle callbacks.
				/// </summary>
				static Delegate cb_getTitle;
#pragma warning disable 0169
				/// <summary>
				/// Connector for a managed override of Title.
				/// </summary>
				static Delegate GetGetTitleHandler ()
				{
					if (cb_getTitle == null)
						cb_getTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTitle);
					return cb_getTitle;
				}

				/// <summary>
				/// Returns the managed Title to Java as a new string reference.
				/// </summary>
				static IntPtr n_GetTitle (IntPtr jnienv, IntPtr native__this)
				{
					global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.ArticlesResponse.ArticleSuggestion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
					return JNIEnv.NewString (__this.Title);
				}
#pragma warning restore 0169

				/// <summary>
				/// The name nests two levels, MessagingItem$ArticlesResponse$ArticleSuggestion,
				/// matching the managed nesting of ArticleSuggestion inside ArticlesResponse.
				/// </summary>
				static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$ArticlesResponse$ArticleSuggestion", typeof (MessagingItem.ArticlesResponse.ArticleSuggestion));

				/// <summary>
				/// Not hidden with new: ArticleSuggestion derives from Java.Lang.Object, not from
				/// either outer class.
				/// </summary>
				internal static IntPtr class_ref {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// Reports ArticleSuggestion's table to the base.
				/// </summary>
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}
			

				/// <summary>
				/// Dispatch boundary for ArticleSuggestion.
				/// </summary>
				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// Managed type for the dispatch comparison.
				/// </summary>
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Wraps an existing Java ArticleSuggestion, as when elements of ArticleSuggestions
				/// are read.
				/// </summary>
				protected ArticleSuggestion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
				{
				}

				// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ArticlesResponse.ArticleSuggestion']/constructor[@name='MessagingItem.ArticlesResponse.ArticleSuggestion' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
				[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;JLjava/lang/String;Ljava/lang/String;)V", "")]
				public unsafe ArticleSuggestion (string? articleInteractionId, string? articleUrl, long articleId, string? title, string? snippet) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					// Skips creation when this peer is being made for an object Java already
					// constructed.
					if (Handle != IntPtr.Zero)
						return;

					// Four strings become local references before the try; the long needs no
					// conversion.
					IntPtr native_articleInteractionId = JNIEnv.NewString (articleInteractionId);
					IntPtr native_articleUrl = JNIEnv.NewString (articleUrl);
					IntPtr native_title = JNIEnv.NewString (title);
					IntPtr native_snippet = JNIEnv.NewString (snippet);
					try {
						// Five slots in signature order: interaction id, url, articleId, title,
						// snippet; the managed parameter order matches.
						JniArgumentValue* __args = stackalloc JniArgumentValue [5];
						__args [0] = new JniArgumentValue (native_articleInteractionId);
						__args [1] = new JniArgumentValue (native_articleUrl);
						// articleId is passed by value as a 64-bit argument matching J, so no
						// reference is involved.
						__args [2] = new JniArgumentValue (articleId);
						__args [3] = new JniArgumentValue (native_title);
						__args [4] = new JniArgumentValue (native_snippet);
						// Allocates the Java object for the runtime type of this peer.
						var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;JLjava/lang/String;Ljava/lang/String;)V", this.GetType (), __args);
						// Handle bound before the constructor runs.
						SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
						// Runs the five-argument constructor.
						_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;JLjava/lang/String;Ljava/lang/String;)V", this, __args);
					} finally {
						// No GC.KeepAlive is needed here: every argument is either a primitive or
						// a local reference created and owned by this method, and all four are
						// deleted.
						JNIEnv.DeleteLocalRef (native_articleInteractionId);
						JNIEnv.DeleteLocalRef (native_articleUrl);
						JNIEnv.DeleteLocalRef (native_title);
						JNIEnv.DeleteLocalRef (native_snippet);
					}
				}
				
			}
			
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$FileQuery", DoNotGenerateAcw=true)]
		public partial class FileQuery : global::Syravo.Messaging.MessagingItem.Query {

			/// <summary>
			/// Reads getAttachment and wraps the result as an Attachment peer; the type is
			/// nullable, so a FileQuery may carry no attachment.
			/// </summary>
			public virtual unsafe global::Syravo.Messaging.Attachment? Attachment {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']/method[@name='getAttachment' and count(parameter)=0]"
				[Register ("getAttachment", "()Lsyravo/messaging/Attachment;", "GetGetAttachmentHandler")]
				get {
					// Key for getAttachment on MessagingItem$FileQuery.
					const string __id = "getAttachment.()Lsyravo/messaging/Attachment;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject takes over the local reference for the Attachment peer.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Attachment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Marked deprecated; LocalFile returns a java.io.File peer instead of the Attachment
			/// object.
			/// </summary>
			[Obsolete ("deprecated")]
			public virtual unsafe global::Java.IO.File? LocalFile {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']/method[@name='getLocalFile' and count(parameter)=0]"
				[Register ("getLocalFile", "()Ljava/io/File;", "GetGetLocalFileHandler")]
				get {
					// Key for getLocalFile.
					const string __id = "getLocalFile.()Ljava/io/File;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned java.io.File and takes over its reference.
					return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Marked deprecated; the path is a plain nullable string, with no check of its format
			/// here.
			/// </summary>
			[Obsolete ("deprecated")]
			public virtual unsafe string? RemotePath {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']/method[@name='getRemotePath' and count(parameter)=0]"
				[Register ("getRemotePath", "()Ljava/lang/String;", "GetGetRemotePathHandler")]
				get {
					// Key for getRemotePath.
					const string __id = "getRemotePath.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts the string and releases its local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for getAttachment callbacks on FileQuery; FileResponse keeps a
			/// separate cache of the same name.
			/// </summary>
			static Delegate cb_getAttachment;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of Attachment.
			/// </summary>
			static Delegate GetGetAttachmentHandler ()
			{
				if (cb_getAttachment == null)
					cb_getAttachment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAttachment);
				return cb_getAttachment;
			}

			/// <summary>
			/// Java's entry into a managed Attachment override; the result goes back as a local
			/// reference.
			/// </summary>
			static IntPtr n_GetAttachment (IntPtr jnienv, IntPtr native__this)
			{
				// Borrowed reference; DoNotTransfer.
				global::Syravo.Messaging.MessagingItem.FileQuery __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Gives Java a new local reference to the attachment's Java object.
				return JNIEnv.ToLocalJniHandle (__this.Attachment);
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for getLocalFile callbacks.
			/// </summary>
			static Delegate cb_getLocalFile;
#pragma warning disable 0169, 0612
			[Obsolete]
			static Delegate GetGetLocalFileHandler ()
			{
				// Built once and reused for later registrations.
				if (cb_getLocalFile == null)
					cb_getLocalFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocalFile);
				return cb_getLocalFile;
			}

			/// <summary>
			/// Returns the managed LocalFile to Java as a local reference.
			/// </summary>
			[Obsolete]
			static IntPtr n_GetLocalFile (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.FileQuery __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// New local reference to the File's Java object for the caller.
				return JNIEnv.ToLocalJniHandle (__this.LocalFile);
			}
#pragma warning restore 0169, 0612

			/// <summary>
			/// Delegate cache for getRemotePath callbacks.
			/// </summary>
			static Delegate cb_getRemotePath;
#pragma warning disable 0169, 0612
			/// <summary>
			/// Connector for a managed override of RemotePath; obsolete with it.
			/// </summary>
			[Obsolete]
			static Delegate GetGetRemotePathHandler ()
			{
				// Built once and reused.
				if (cb_getRemotePath == null)
					cb_getRemotePath = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRemotePath);
				return cb_getRemotePath;
			}

			/// <summary>
			/// Returns the managed RemotePath to Java as a new string reference.
			/// </summary>
			[Obsolete]
			static IntPtr n_GetRemotePath (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.FileQuery __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the managed path into a new Java string.
				return JNIEnv.NewString (__this.RemotePath);
			}
#pragma warning restore 0169, 0612

			/// <summary>
			/// Delegate cache for getFailureReason; unlike the other members here, this one is
			/// exposed as the method GetFailureReason rather than a property.
			/// </summary>
			static Delegate cb_getFailureReason;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in the Register attribute of GetFailureReason.
			/// </summary>
			static Delegate GetGetFailureReasonHandler ()
			{
				if (cb_getFailureReason == null)
					cb_getFailureReason = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFailureReason);
				return cb_getFailureReason;
			}

			/// <summary>
			/// Java's entry when a managed subclass overrides GetFailureReason.
			/// </summary>
			static IntPtr n_GetFailureReason (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.FileQuery __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Calls the managed method and sends the enum peer's Java object back as a local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.GetFailureReason ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']/method[@name='getFailureReason' and count(parameter)=0]"
			[Register ("getFailureReason", "()Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;", "GetGetFailureReasonHandler")]
			public virtual unsafe global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason GetFailureReason ()
			{
				// Key for getFailureReason, whose return type is the nested enum
				// MessagingItem$FileQuery$FailureReason.
				const string __id = "getFailureReason.()Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;";
				// Virtual or non-virtual call chosen from FileQuery's threshold values.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject takes over the local reference and yields the FailureReason peer for
				// that enum constant.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Table for MessagingItem$FileQuery; ImageQuery inherits these getters and keeps a
			/// separate table for its own class and constructors.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$FileQuery", typeof (MessagingItem.FileQuery));

			/// <summary>
			/// Hides Query's class_ref so FileQuery names its own Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports FileQuery's table to the base types.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for FileQuery.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java FileQuery; ImageQuery's constructors chain here with
			/// IntPtr.Zero, so no FileQuery object is made for them.
			/// </summary>
			protected FileQuery (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']/constructor[@name='MessagingItem.FileQuery' and count(parameter)=6 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='java.io.File'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='syravo.messaging.MessagingItem.FileQuery.FailureReason']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe FileQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, global::Java.IO.File? localFile, string? remotePath, global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason? failureReason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated six-argument form carrying both a local file and a remote path;
				// creation is skipped when Java is only activating this peer.
				if (Handle != IntPtr.Zero)
					return;

				// The id and remotePath strings are the only local references made here; both are
				// deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_remotePath = JNIEnv.NewString (remotePath);
				try {
					// Six slots in signature order: timestamp, id, status, localFile, remotePath,
					// failureReason.
					JniArgumentValue* __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					// status is a Query.Status enum peer; its existing handle is passed, or a null
					// reference when it is null.
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					// localFile's existing handle, or a null reference.
					__args [3] = new JniArgumentValue ((localFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localFile).Handle);
					__args [4] = new JniArgumentValue (native_remotePath);
					// failureReason's handle, or a null reference when the query has not failed.
					__args [5] = new JniArgumentValue ((failureReason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failureReason).Handle);
					// Allocates the Java object for the runtime type of this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this.GetType (), __args);
					// Handle bound before the constructor runs.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the six-argument constructor.
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this, __args);
				} finally {
					// Deletes the two strings created above.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_remotePath);
					// Keeps each wrapper whose handle was lent to Java alive until the call
					// returns; the strings need no KeepAlive.
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
					GC.KeepAlive (localFile);
					GC.KeepAlive (failureReason);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']/constructor[@name='MessagingItem.FileQuery' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='java.io.File'] and parameter[5][@type='syravo.messaging.MessagingItem.FileQuery.FailureReason']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe FileQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, global::Java.IO.File? localFile, global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason? failureReason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with a local file and no remote path, so id is the only string
				// that needs a local reference.
				if (Handle != IntPtr.Zero)
					return;

				// Single local reference, deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Five slots: timestamp, id, status, localFile, failureReason.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					__args [3] = new JniArgumentValue ((localFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localFile).Handle);
					__args [4] = new JniArgumentValue ((failureReason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failureReason).Handle);
					// Allocation for the runtime type, then binding, then the constructor, in the
					// same order as the other constructors.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this, __args);
				} finally {
					// Frees the id reference and keeps the four lent wrappers alive until here.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
					GC.KeepAlive (localFile);
					GC.KeepAlive (failureReason);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']/constructor[@name='MessagingItem.FileQuery' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='syravo.messaging.MessagingItem.FileQuery.FailureReason']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe FileQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, string? remotePath, global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason? failureReason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with a remote path and no local file; two strings are converted.
				if (Handle != IntPtr.Zero)
					return;

				// id and remotePath become local references, both deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_remotePath = JNIEnv.NewString (remotePath);
				try {
					// Five slots: timestamp, id, status, remotePath, failureReason.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					__args [3] = new JniArgumentValue (native_remotePath);
					__args [4] = new JniArgumentValue ((failureReason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failureReason).Handle);
					// Allocates for the runtime type; the signature selects the String-path
					// constructor, not the File one.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this, __args);
				} finally {
					// Releases both strings; status, timestamp and failureReason stay alive until
					// the call has returned.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_remotePath);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
					GC.KeepAlive (failureReason);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery']/constructor[@name='MessagingItem.FileQuery' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='syravo.messaging.Attachment'] and parameter[5][@type='syravo.messaging.MessagingItem.FileQuery.FailureReason']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Lsyravo/messaging/Attachment;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", "")]
			public unsafe FileQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, global::Syravo.Messaging.Attachment? attachment, global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason? failureReason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The only FileQuery constructor not marked deprecated; it takes an Attachment in
				// place of a file or path.
				if (Handle != IntPtr.Zero)
					return;

				// id is the only string argument here.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Five slots: timestamp, id, status, attachment, failureReason.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					// attachment's existing handle, or a null reference when it is null.
					__args [3] = new JniArgumentValue ((attachment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attachment).Handle);
					__args [4] = new JniArgumentValue ((failureReason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failureReason).Handle);
					// Allocates for the runtime type with the Attachment signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Lsyravo/messaging/Attachment;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Lsyravo/messaging/Attachment;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this, __args);
				} finally {
					// Frees id and keeps the four lent wrappers alive until the call returns.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
					GC.KeepAlive (attachment);
					GC.KeepAlive (failureReason);
				}
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery.FailureReason']"
			[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$FileQuery$FailureReason", DoNotGenerateAcw=true)]
			public sealed partial class FailureReason : global::Java.Lang.Enum {

				// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery.FailureReason']/field[@name='FILE_SENDING_DISABLED']"
				[Register ("FILE_SENDING_DISABLED")]
				public static global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason FileSendingDisabled {
					// Reads the static enum field FILE_SENDING_DISABLED on each access; nothing is
					// cached in managed code.
					get {
						// Field key: constant name, a dot, then the field's type signature.
						const string __id = "FILE_SENDING_DISABLED.Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;";
						// GetObjectValue returns a local reference to the constant.
						var __v = _members.StaticFields.GetObjectValue (__id);
						// GetObject takes over that reference and yields the peer.
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery.FailureReason']/field[@name='FILE_SIZE_TOO_LARGE']"
				[Register ("FILE_SIZE_TOO_LARGE")]
				public static global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason FileSizeTooLarge {
					// Reads FILE_SIZE_TOO_LARGE the same way, on each access.
					get {
						const string __id = "FILE_SIZE_TOO_LARGE.Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;";
						// Static field read through FailureReason's own table.
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery.FailureReason']/field[@name='UNSUPPORTED_FILE_TYPE']"
				[Register ("UNSUPPORTED_FILE_TYPE")]
				public static global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason UnsupportedFileType {
					// Reads UNSUPPORTED_FILE_TYPE the same way, on each access.
					get {
						const string __id = "UNSUPPORTED_FILE_TYPE.Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;";
						// Static field read through FailureReason's own table.
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery.FailureReason']/method[@name='values' and count(parameter)=0]"
				[Register ("values", "()[Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;", "")]
				public static unsafe global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason[] Values ()
				{
					// values() is the static method every Java enum has; it returns a new array of
					// the constants in declaration order, which GetArray turns into a managed
					// FailureReason[] while releasing the local array reference.
					const string __id = "values.()[Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;";
					// A static call; no instance and no arguments.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason));
				}
				
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileQuery.FailureReason']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;", "")]
				public static unsafe global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason ValueOf (string? name)
				{
					// valueOf matches a constant's exact name and throws IllegalArgumentException
					// for an unknown one, which reaches managed code as a Java exception;
					// "FILE_SIZE_TOO_LARGE" yields the constant that FileSizeTooLarge also reads.
					const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;";
					// The name becomes a local reference, deleted in the finally even when valueOf
					// throws.
					IntPtr native_name = JNIEnv.NewString (name);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_name);
						// A static call with the single string argument.
						var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						// Releases the name reference whether or not a constant was found.
						JNIEnv.DeleteLocalRef (native_name);
					}
				}

				/// <summary>
				/// Table for the nested enum MessagingItem$FileQuery$FailureReason, used for its
				/// static fields and methods.
				/// </summary>
				static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$FileQuery$FailureReason", typeof (MessagingItem.FileQuery.FailureReason));

				/// <summary>
				/// Class handle for the enum, not hidden with new because it derives from
				/// Java.Lang.Enum.
				/// </summary>
				internal static IntPtr class_ref {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// Reports the enum's table to Java.Lang.Enum.
				/// </summary>
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				/// <summary>
				/// Internal, so code outside this assembly cannot create constants; peers only wrap
				/// constants that Java already holds.
				/// </summary>
				internal FailureReason (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
				{
				}

				/// <summary>
				/// Dispatch boundary for the enum peer.
				/// </summary>
				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// Managed type for the dispatch comparison.
				/// </summary>
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}
				
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileResponse']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$FileResponse", DoNotGenerateAcw=true)]
		public partial class FileResponse : global::Syravo.Messaging.MessagingItem.Response {

			/// <summary>
			/// Same getter as FileQuery.Attachment but resolved on MessagingItem$FileResponse,
			/// which derives from Response rather than Query.
			/// </summary>
			public virtual unsafe global::Syravo.Messaging.Attachment? Attachment {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileResponse']/method[@name='getAttachment' and count(parameter)=0]"
				[Register ("getAttachment", "()Lsyravo/messaging/Attachment;", "GetGetAttachmentHandler")]
				get {
					// Key for getAttachment on FileResponse.
					const string __id = "getAttachment.()Lsyravo/messaging/Attachment;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Takes over the returned reference as an Attachment peer.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Attachment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Deprecated file getter for responses, returning a java.io.File peer.
			/// </summary>
			[Obsolete ("deprecated")]
			public virtual unsafe global::Java.IO.File? LocalFile {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileResponse']/method[@name='getLocalFile' and count(parameter)=0]"
				[Register ("getLocalFile", "()Ljava/io/File;", "GetGetLocalFileHandler")]
				get {
					// Key for getLocalFile on FileResponse.
					const string __id = "getLocalFile.()Ljava/io/File;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the File and takes over its reference.
					return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Deprecated remote path getter for responses.
			/// </summary>
			[Obsolete ("deprecated")]
			public virtual unsafe string? RemotePath {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileResponse']/method[@name='getRemotePath' and count(parameter)=0]"
				[Register ("getRemotePath", "()Ljava/lang/String;", "GetGetRemotePathHandler")]
				get {
					// Key for getRemotePath on FileResponse.
					const string __id = "getRemotePath.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts the string and releases its reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for getAttachment on FileResponse, kept apart from FileQuery's cache
			/// of the same name.
			/// </summary>
			static Delegate cb_getAttachment;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of FileResponse.Attachment.
			/// </summary>
			static Delegate GetGetAttachmentHandler ()
			{
				if (cb_getAttachment == null)
					cb_getAttachment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAttachment);
				return cb_getAttachment;
			}

			/// <summary>
			/// Java's entry into a managed Attachment override on a response.
			/// </summary>
			static IntPtr n_GetAttachment (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.MessagingItem.FileResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// New local reference to the attachment's Java object.
				return JNIEnv.ToLocalJniHandle (__this.Attachment);
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for getLocalFile on FileResponse.
			/// </summary>
			static Delegate cb_getLocalFile;
#pragma warning disable 0169, 0612
			/// <summary>
			/// Obsolete along with LocalFile.
			/// </summary>
			[Obsolete]
			static Delegate GetGetLocalFileHandler ()
			{
				if (cb_getLocalFile == null)
					cb_getLocalFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocalFile);
				return cb_getLocalFile;
			}

			/// <summary>
			/// Returns the managed LocalFile as a local reference.
			/// </summary>
			[Obsolete]
			static IntPtr n_GetLocalFile (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.FileResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.LocalFile);
			}
#pragma warning restore 0169, 0612

			/// <summary>
			/// Delegate cache for getRemotePath on FileResponse.
			/// </summary>
			static Delegate cb_getRemotePath;
#pragma warning disable 0169, 0612
			/// <summary>
			/// Obsolete along with RemotePath.
			/// </summary>
			[Obsolete]
			static Delegate GetGetRemotePathHandler ()
			{
				if (cb_getRemotePath == null)
					cb_getRemotePath = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRemotePath);
				return cb_getRemotePath;
			}

			/// <summary>
			/// Returns the managed RemotePath as a new string reference.
			/// </summary>
			[Obsolete]
			static IntPtr n_GetRemotePath (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.MessagingItem.FileResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.FileResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the managed path into a new Java string.
				return JNIEnv.NewString (__this.RemotePath);
			}
#pragma warning restore 0169, 0612

			/// <summary>
			/// Table for MessagingItem$FileResponse; ImageResponse inherits these getters.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$FileResponse", typeof (MessagingItem.FileResponse));

			/// <summary>
			/// Hides Response's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports FileResponse's table to the base types.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for FileResponse.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java FileResponse; ImageResponse's constructors chain here so no
			/// FileResponse object is made for them.
			/// </summary>
			protected FileResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileResponse']/constructor[@name='MessagingItem.FileResponse' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.io.File']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe FileResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, global::Java.IO.File? localFile) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with a local file only; skipped when Java is activating this
				// peer.
				if (Handle != IntPtr.Zero)
					return;

				// id is the only string converted here.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Four slots: timestamp, id, agentDetails, localFile.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue ((localFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localFile).Handle);
					// Allocates for the runtime type with the File signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;)V", this, __args);
				} finally {
					// Frees id and keeps timestamp, agentDetails and localFile alive until the
					// call returns.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (localFile);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileResponse']/constructor[@name='MessagingItem.FileResponse' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.io.File'] and parameter[5][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;Ljava/lang/String;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe FileResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, global::Java.IO.File? localFile, string? remotePath) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with both a local file and a remote path.
				if (Handle != IntPtr.Zero)
					return;

				// Two strings become local references, both deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_remotePath = JNIEnv.NewString (remotePath);
				try {
					// Five slots: timestamp, id, agentDetails, localFile, remotePath.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue ((localFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localFile).Handle);
					__args [4] = new JniArgumentValue (native_remotePath);
					// Allocates for the runtime type with the File-and-path signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;Ljava/lang/String;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;Ljava/lang/String;)V", this, __args);
				} finally {
					// Frees both strings; the three lent wrappers stay alive until here.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_remotePath);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (localFile);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileResponse']/constructor[@name='MessagingItem.FileResponse' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe FileResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, string? remotePath) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with a remote path and no file.
				if (Handle != IntPtr.Zero)
					return;

				// id and remotePath are converted and later deleted.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_remotePath = JNIEnv.NewString (remotePath);
				try {
					// Four slots: timestamp, id, agentDetails, remotePath.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue (native_remotePath);
					// Allocation, binding and construction in the fixed order.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", this, __args);
				} finally {
					// Frees both strings; only timestamp and agentDetails were lent as handles.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_remotePath);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.FileResponse']/constructor[@name='MessagingItem.FileResponse' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='syravo.messaging.Attachment']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Lsyravo/messaging/Attachment;)V", "")]
			public unsafe FileResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, global::Syravo.Messaging.Attachment? attachment) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The only FileResponse constructor not marked deprecated, taking an Attachment.
				if (Handle != IntPtr.Zero)
					return;

				// id is the only string here.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Four slots: timestamp, id, agentDetails, attachment.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue ((attachment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attachment).Handle);
					// Allocates for the runtime type with the Attachment signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Lsyravo/messaging/Attachment;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Lsyravo/messaging/Attachment;)V", this, __args);
				} finally {
					// Frees id and keeps the three lent wrappers alive until the call returns.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (attachment);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageQuery']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$ImageQuery", DoNotGenerateAcw=true)]
		public partial class ImageQuery : global::Syravo.Messaging.MessagingItem.FileQuery {

			/// <summary>
			/// ImageQuery declares no getters of its own; Attachment, GetFailureReason and the rest
			/// come from FileQuery and Query, while this table serves its class identity and
			/// constructors.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$ImageQuery", typeof (MessagingItem.ImageQuery));

			/// <summary>
			/// Hides FileQuery's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports ImageQuery's table, so an ImageQuery peer is known to belong to
			/// MessagingItem$ImageQuery.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for ImageQuery.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java ImageQuery.
			/// </summary>
			protected ImageQuery (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageQuery']/constructor[@name='MessagingItem.ImageQuery' and count(parameter)=6 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='java.io.File'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='syravo.messaging.MessagingItem.FileQuery.FailureReason']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe ImageQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, global::Java.IO.File? localFile, string? remotePath, global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason? failureReason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated six-argument form with file and path; the base constructor created
				// nothing, so Handle is set only during activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// id and remotePath become local references, deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_remotePath = JNIEnv.NewString (remotePath);
				try {
					// Six slots in the same order as the matching FileQuery constructor.
					JniArgumentValue* __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					__args [3] = new JniArgumentValue ((localFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localFile).Handle);
					__args [4] = new JniArgumentValue (native_remotePath);
					__args [5] = new JniArgumentValue ((failureReason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failureReason).Handle);
					// Resolved through ImageQuery's table, so the object created is a
					// MessagingItem$ImageQuery or a managed subclass of it.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this, __args);
				} finally {
					// Frees both strings and keeps the four lent wrappers alive.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_remotePath);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
					GC.KeepAlive (localFile);
					GC.KeepAlive (failureReason);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageQuery']/constructor[@name='MessagingItem.ImageQuery' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='java.io.File'] and parameter[5][@type='syravo.messaging.MessagingItem.FileQuery.FailureReason']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe ImageQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, global::Java.IO.File? localFile, global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason? failureReason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with a local file only.
				if (Handle != IntPtr.Zero)
					return;

				// id is the only string converted.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Five slots: timestamp, id, status, localFile, failureReason.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					__args [3] = new JniArgumentValue ((localFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localFile).Handle);
					__args [4] = new JniArgumentValue ((failureReason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failureReason).Handle);
					// Allocates for the runtime type with the File signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/io/File;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this, __args);
				} finally {
					// Frees id and keeps the lent wrappers alive until the call returns.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
					GC.KeepAlive (localFile);
					GC.KeepAlive (failureReason);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageQuery']/constructor[@name='MessagingItem.ImageQuery' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='syravo.messaging.MessagingItem.FileQuery.FailureReason']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe ImageQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, string? remotePath, global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason? failureReason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with a remote path only.
				if (Handle != IntPtr.Zero)
					return;

				// Two strings converted, both deleted later.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_remotePath = JNIEnv.NewString (remotePath);
				try {
					// Five slots: timestamp, id, status, remotePath, failureReason.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					__args [3] = new JniArgumentValue (native_remotePath);
					__args [4] = new JniArgumentValue ((failureReason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failureReason).Handle);
					// Allocates for the runtime type with the String-path signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this, __args);
				} finally {
					// Frees both strings; status, timestamp and failureReason stay alive until
					// here.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_remotePath);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
					GC.KeepAlive (failureReason);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageQuery']/constructor[@name='MessagingItem.ImageQuery' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='syravo.messaging.Attachment'] and parameter[5][@type='syravo.messaging.MessagingItem.FileQuery.FailureReason']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Lsyravo/messaging/Attachment;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", "")]
			public unsafe ImageQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, global::Syravo.Messaging.Attachment? attachment, global::Syravo.Messaging.MessagingItem.FileQuery.FailureReason? failureReason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The only ImageQuery constructor not marked deprecated, taking an Attachment.
				if (Handle != IntPtr.Zero)
					return;

				// id is the only string converted.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Five slots: timestamp, id, status, attachment, failureReason.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					__args [3] = new JniArgumentValue ((attachment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attachment).Handle);
					__args [4] = new JniArgumentValue ((failureReason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) failureReason).Handle);
					// Allocates for the runtime type with the Attachment signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Lsyravo/messaging/Attachment;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Lsyravo/messaging/Attachment;Lsyravo/messaging/MessagingItem$FileQuery$FailureReason;)V", this, __args);
				} finally {
					// Frees id and keeps the four lent wrappers alive.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
					GC.KeepAlive (attachment);
					GC.KeepAlive (failureReason);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageResponse']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$ImageResponse", DoNotGenerateAcw=true)]
		public partial class ImageResponse : global::Syravo.Messaging.MessagingItem.FileResponse {

			/// <summary>
			/// Like ImageQuery, ImageResponse adds no getters; it inherits FileResponse's and uses
			/// this table for its class and constructors.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$ImageResponse", typeof (MessagingItem.ImageResponse));

			/// <summary>
			/// Hides FileResponse's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports ImageResponse's table to the base types.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for ImageResponse.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java ImageResponse.
			/// </summary>
			protected ImageResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageResponse']/constructor[@name='MessagingItem.ImageResponse' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.io.File']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe ImageResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, global::Java.IO.File? localFile) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with a local file only; skipped when Java is activating this
				// peer.
				if (Handle != IntPtr.Zero)
					return;

				// id is the only string converted.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Four slots: timestamp, id, agentDetails, localFile.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue ((localFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localFile).Handle);
					// Resolved through ImageResponse's table, so the Java object is of this class
					// or a managed subclass of it.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;)V", this, __args);
				} finally {
					// Frees id and keeps the three lent wrappers alive.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (localFile);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageResponse']/constructor[@name='MessagingItem.ImageResponse' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.io.File'] and parameter[5][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;Ljava/lang/String;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe ImageResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, global::Java.IO.File? localFile, string? remotePath) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with both file and path.
				if (Handle != IntPtr.Zero)
					return;

				// Two strings converted, deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_remotePath = JNIEnv.NewString (remotePath);
				try {
					// Five slots: timestamp, id, agentDetails, localFile, remotePath.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue ((localFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) localFile).Handle);
					__args [4] = new JniArgumentValue (native_remotePath);
					// Allocates for the runtime type with the File-and-path signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;Ljava/lang/String;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/io/File;Ljava/lang/String;)V", this, __args);
				} finally {
					// Frees both strings and keeps the lent wrappers alive.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_remotePath);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (localFile);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageResponse']/constructor[@name='MessagingItem.ImageResponse' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", "")]
			[Obsolete ("deprecated")]
			public unsafe ImageResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, string? remotePath) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated form with a remote path only.
				if (Handle != IntPtr.Zero)
					return;

				// id and remotePath converted.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_remotePath = JNIEnv.NewString (remotePath);
				try {
					// Four slots: timestamp, id, agentDetails, remotePath.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue (native_remotePath);
					// Allocation, binding and construction in the fixed order.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", this, __args);
				} finally {
					// Frees both strings; timestamp and agentDetails stay alive until here.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_remotePath);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.ImageResponse']/constructor[@name='MessagingItem.ImageResponse' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='syravo.messaging.Attachment']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Lsyravo/messaging/Attachment;)V", "")]
			public unsafe ImageResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, global::Syravo.Messaging.Attachment? attachment) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The only ImageResponse constructor not marked deprecated, taking an Attachment.
				if (Handle != IntPtr.Zero)
					return;

				// id is the only string converted.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Four slots: timestamp, id, agentDetails, attachment.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue ((attachment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attachment).Handle);
					// Allocates for the runtime type with the Attachment signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Lsyravo/messaging/Attachment;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Lsyravo/messaging/Attachment;)V", this, __args);
				} finally {
					// Frees id and keeps the three lent wrappers alive.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (attachment);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Option']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$Option", DoNotGenerateAcw=true)]
		public partial class Option : global::Java.Lang.Object {

			/// <summary>
			/// Option derives from Java.Lang.Object, not MessagingItem, so this Id reads getId on
			/// MessagingItem$Option through Option's own table.
			/// </summary>
			public virtual unsafe string Id {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Option']/method[@name='getId' and count(parameter)=0]"
				[Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler")]
				get {
					// Same key text as MessagingItem.Id, but resolved against a different Java
					// class.
					const string __id = "getId.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts and releases the returned string reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Text of the option, read from getText.
			/// </summary>
			public virtual unsafe string Text {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Option']/method[@name='getText' and count(parameter)=0]"
				[Register ("getText", "()Ljava/lang/String;", "GetGetTextHandler")]
				get {
					// Key for getText.
					const string __id = "getText.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts and releases the returned reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for Option's getId callbacks, separate from MessagingItem's cb_getId.
			/// </summary>
			static Delegate cb_getId;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of Option.Id.
			/// </summary>
			static Delegate GetGetIdHandler ()
			{
				if (cb_getId == null)
					cb_getId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetId);
				return cb_getId;
			}

			/// <summary>
			/// Java's entry into a managed Option.Id override.
			/// </summary>
			static IntPtr n_GetId (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.Option __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the id as a new Java string reference.
				return JNIEnv.NewString (__this.Id);
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for getText callbacks.
			/// </summary>
			static Delegate cb_getText;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of Text.
			/// </summary>
			static Delegate GetGetTextHandler ()
			{
				if (cb_getText == null)
					cb_getText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetText);
				return cb_getText;
			}

			/// <summary>
			/// Returns the managed Text to Java as a new string reference.
			/// </summary>
			static IntPtr n_GetText (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.Option __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.Text);
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for MessagingItem$Option.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$Option", typeof (MessagingItem.Option));

			/// <summary>
			/// Class handle for Option; no new, since Option is not a MessagingItem.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports Option's table to the base.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for Option.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Option, as when elements of OptionsResponse.Options are read.
			/// </summary>
			protected Option (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Option']/constructor[@name='MessagingItem.Option' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe Option (string? id, string? text) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation during activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// Both strings converted before the try and both deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_text = JNIEnv.NewString (text);
				try {
					// Two slots: id, then text.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_id);
					__args [1] = new JniArgumentValue (native_text);
					// Allocates for the runtime type of this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this.GetType (), __args);
					// Handle bound before the constructor runs.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the two-string constructor.
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
				} finally {
					// Only local references were passed, so deleting them is the whole cleanup; no
					// KeepAlive is needed.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_text);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.OptionsResponse']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$OptionsResponse", DoNotGenerateAcw=true)]
		public partial class OptionsResponse : global::Syravo.Messaging.MessagingItem {

			/// <summary>
			/// OptionsResponse derives from MessagingItem directly, not from Response, so it has no
			/// AgentDetails; its content is this list of Option peers backed by the Java list.
			/// </summary>
			public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Messaging.MessagingItem.Option> Options {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.OptionsResponse']/method[@name='getOptions' and count(parameter)=0]"
				[Register ("getOptions", "()Ljava/util/List;", "GetGetOptionsHandler")]
				get {
					// Key for getOptions; the element type is not in the JNI signature.
					const string __id = "getOptions.()Ljava/util/List;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned list and takes over its local reference.
					return global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.Option>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for getOptions callbacks.
			/// </summary>
			static Delegate cb_getOptions;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of Options.
			/// </summary>
			static Delegate GetGetOptionsHandler ()
			{
				if (cb_getOptions == null)
					cb_getOptions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOptions);
				return cb_getOptions;
			}

			/// <summary>
			/// Java's entry into a managed Options override; the list returns as a java.util.List
			/// reference.
			/// </summary>
			static IntPtr n_GetOptions (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.OptionsResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.OptionsResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the managed list into a local Java List reference.
				return global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.Option>.ToLocalJniHandle (__this.Options);
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for MessagingItem$OptionsResponse.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$OptionsResponse", typeof (MessagingItem.OptionsResponse));

			/// <summary>
			/// Hides MessagingItem's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports OptionsResponse's table to the base.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for OptionsResponse.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java OptionsResponse.
			/// </summary>
			protected OptionsResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.OptionsResponse']/constructor[@name='MessagingItem.OptionsResponse' and count(parameter)=3 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.util.List&lt;syravo.messaging.MessagingItem.Option&gt;']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Ljava/util/List;)V", "")]
			public unsafe OptionsResponse (global::Java.Util.Date? timestamp, string? id, global::System.Collections.Generic.IList<global::Syravo.Messaging.MessagingItem.Option>? options) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation during activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// id and the options list become local references, both deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				// The managed options list is turned into a local Java List reference for the
				// third argument.
				IntPtr native_options = global::Android.Runtime.JavaList<global::Syravo.Messaging.MessagingItem.Option>.ToLocalJniHandle (options);
				try {
					// Three slots: timestamp, id, options.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue (native_options);
					// Allocates for the runtime type with the three-argument signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Ljava/util/List;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Ljava/util/List;)V", this, __args);
				} finally {
					// Frees the id and list references made above.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_options);
					// timestamp and options stay reachable until the call returns, since handles
					// tied to them were passed to Java.
					GC.KeepAlive (timestamp);
					GC.KeepAlive (options);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$Query", DoNotGenerateAcw=true)]
		public abstract partial class Query : global::Syravo.Messaging.MessagingItem {

			/// <summary>
			/// Delegate cache for getStatus; Query is abstract, so the callback serves managed
			/// subclasses such as TextQuery and FileQuery that override GetStatus.
			/// </summary>
			static Delegate cb_getStatus;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in the Register attribute of GetStatus.
			/// </summary>
			static Delegate GetGetStatusHandler ()
			{
				// Built once and reused.
				if (cb_getStatus == null)
					cb_getStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStatus);
				return cb_getStatus;
			}

			/// <summary>
			/// Java's entry into a managed GetStatus override.
			/// </summary>
			static IntPtr n_GetStatus (IntPtr jnienv, IntPtr native__this)
			{
				// Looks up the peer as the abstract Query, which covers every Query subclass.
				global::Syravo.Messaging.MessagingItem.Query __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Sends the Status peer's Java object back as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.GetStatus ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for MessagingItem$Query; FileQuery and TextQuery each keep their own.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$Query", typeof (MessagingItem.Query));

			/// <summary>
			/// Hides MessagingItem's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports Query's table to the base.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for Query.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The only Query constructor; it wraps an existing object, so new Java objects come
			/// from concrete subclasses' constructors.
			/// </summary>
			protected Query (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query']/method[@name='getStatus' and count(parameter)=0]"
			[Register ("getStatus", "()Lsyravo/messaging/MessagingItem$Query$Status;", "GetGetStatusHandler")]
			public virtual unsafe global::Syravo.Messaging.MessagingItem.Query.Status GetStatus ()
			{
				// Key for getStatus, returning the nested enum Status.
				const string __id = "getStatus.()Lsyravo/messaging/MessagingItem$Query$Status;";
				// Dispatch is chosen from Query's threshold values, so a managed override of
				// GetStatus calling base reaches Java.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Takes over the local reference and yields the Status peer.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query.Status> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query.Status']"
			[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$Query$Status", DoNotGenerateAcw=true)]
			public sealed partial class Status : global::Java.Lang.Enum {

				// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query.Status']/field[@name='DELIVERED']"
				[Register ("DELIVERED")]
				public static global::Syravo.Messaging.MessagingItem.Query.Status Delivered {
					// Reads the static field DELIVERED on each access; nothing is cached in
					// managed code.
					get {
						// Field key: constant name, a dot, then the Status type signature.
						const string __id = "DELIVERED.Lsyravo/messaging/MessagingItem$Query$Status;";
						// Static field read through Status's own table.
						var __v = _members.StaticFields.GetObjectValue (__id);
						// Takes over the returned reference as a Status peer.
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query.Status> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query.Status']/field[@name='FAILED']"
				[Register ("FAILED")]
				public static global::Syravo.Messaging.MessagingItem.Query.Status Failed {
					// Reads FAILED on each access.
					get {
						const string __id = "FAILED.Lsyravo/messaging/MessagingItem$Query$Status;";
						// Static field read through Status's table.
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query.Status> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query.Status']/field[@name='FAILED_NO_RETRY']"
				[Register ("FAILED_NO_RETRY")]
				public static global::Syravo.Messaging.MessagingItem.Query.Status FailedNoRetry {
					// Reads FAILED_NO_RETRY on each access.
					get {
						const string __id = "FAILED_NO_RETRY.Lsyravo/messaging/MessagingItem$Query$Status;";
						// Static field read through Status's table.
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query.Status> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query.Status']/field[@name='PENDING']"
				[Register ("PENDING")]
				public static global::Syravo.Messaging.MessagingItem.Query.Status Pending {
					// Reads PENDING on each access.
					get {
						const string __id = "PENDING.Lsyravo/messaging/MessagingItem$Query$Status;";
						// Static field read through Status's table.
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query.Status> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query.Status']/method[@name='values' and count(parameter)=0]"
				[Register ("values", "()[Lsyravo/messaging/MessagingItem$Query$Status;", "")]
				public static unsafe global::Syravo.Messaging.MessagingItem.Query.Status[] Values ()
				{
					// values() returns a new Java array of the four constants in declaration
					// order; GetArray converts it to a managed Status[] and releases the array
					// reference.
					const string __id = "values.()[Lsyravo/messaging/MessagingItem$Query$Status;";
					// A static call with no arguments.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Syravo.Messaging.MessagingItem.Query.Status[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Messaging.MessagingItem.Query.Status));
				}
				
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Query.Status']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/messaging/MessagingItem$Query$Status;", "")]
				public static unsafe global::Syravo.Messaging.MessagingItem.Query.Status ValueOf (string? name)
				{
					// valueOf takes the exact constant name; "PENDING" yields the constant Pending
					// reads, and an unknown name throws IllegalArgumentException from Java.
					const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/messaging/MessagingItem$Query$Status;";
					// The name is a local reference deleted in the finally even if valueOf throws.
					IntPtr native_name = JNIEnv.NewString (name);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_name);
						// A static call with the single name argument.
						var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
						return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Query.Status> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						// Releases the name reference in every case.
						JNIEnv.DeleteLocalRef (native_name);
					}
				}

				/// <summary>
				/// Table for the nested enum MessagingItem$Query$Status.
				/// </summary>
				static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$Query$Status", typeof (MessagingItem.Query.Status));

				/// <summary>
				/// Class handle for Status.
				/// </summary>
				internal static IntPtr class_ref {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// Reports Status's table to Java.Lang.Enum.
				/// </summary>
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				/// <summary>
				/// Internal, so code outside this assembly cannot create Status constants.
				/// </summary>
				internal Status (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
				{
				}

				/// <summary>
				/// Dispatch boundary for Status.
				/// </summary>
				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// Managed type for the dispatch comparison.
				/// </summary>
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}
				
			}
		}


		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$Query", DoNotGenerateAcw=true)]
		internal partial class QueryInvoker : global::Syravo.Messaging.MessagingItem.Query {

			/// <summary>
			/// Concrete subclass registered under the same Java name as Query, so a Java Query
			/// whose real class has no managed binding can still get a peer; this public
			/// constructor wraps such an object.
			/// </summary>
			public QueryInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Built with typeof(QueryInvoker), so the table's managed type is this invoker and the
			/// inherited GetStatus dispatches virtually to the object's real Java class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$Query", typeof (MessagingItem.QueryInvoker));
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the invoker type, matching the table above, for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Response']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$Response", DoNotGenerateAcw=true)]
		public abstract partial class Response : global::Syravo.Messaging.MessagingItem {

			/// <summary>
			/// Delegate cache for getAgentDetails, shared by all Response subclasses:
			/// ActionResponse, ArticlesResponse, FileResponse, TextResponse, TransferResponse.
			/// </summary>
			static Delegate cb_getAgentDetails;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in the Register attribute of AgentDetails.
			/// </summary>
			static Delegate GetGetAgentDetailsHandler ()
			{
				// Built once and reused.
				if (cb_getAgentDetails == null)
					cb_getAgentDetails = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAgentDetails);
				return cb_getAgentDetails;
			}

			/// <summary>
			/// Java's entry into a managed AgentDetails override.
			/// </summary>
			static IntPtr n_GetAgentDetails (IntPtr jnienv, IntPtr native__this)
			{
				// Looks up the peer as the abstract Response.
				global::Syravo.Messaging.MessagingItem.Response __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns a new local reference to the agent details' Java object.
				return JNIEnv.ToLocalJniHandle (__this.AgentDetails);
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for MessagingItem$Response.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$Response", typeof (MessagingItem.Response));

			/// <summary>
			/// Hides MessagingItem's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports Response's table to the base.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for Response.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing object; every Response subclass chains here with IntPtr.Zero
			/// before building its own Java object.
			/// </summary>
			protected Response (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Response']/constructor[@name='MessagingItem.Response' and count(parameter)=3 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;)V", "")]
			public unsafe Response (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Public, but Response is abstract, so this runs only as the base of a managed
				// subclass that calls it; skipped during activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// id is the only string converted.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					// Three slots: timestamp, id, agentDetails.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					// Allocates for this.GetType(), the managed subclass, since an abstract
					// Response cannot itself be the runtime type.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;)V", this, __args);
				} finally {
					// Frees id and keeps timestamp and agentDetails alive until the call returns.
					JNIEnv.DeleteLocalRef (native_id);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
				}
			}

			/// <summary>
			/// Nullable agent details from getAgentDetails; MessagingItem's other branches
			/// (queries, OptionsResponse, SystemMessage) have no such member.
			/// </summary>
			public virtual unsafe global::Syravo.Messaging.AgentDetails? AgentDetails {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.Response']/method[@name='getAgentDetails' and count(parameter)=0]"
				[Register ("getAgentDetails", "()Lsyravo/messaging/AgentDetails;", "GetGetAgentDetailsHandler")]
				get {
					// Key for getAgentDetails.
					const string __id = "getAgentDetails.()Lsyravo/messaging/AgentDetails;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Takes over the local reference as an AgentDetails peer.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.AgentDetails> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$Response", DoNotGenerateAcw=true)]
		internal partial class ResponseInvoker : global::Syravo.Messaging.MessagingItem.Response {

			/// <summary>
			/// Concrete subclass under Response's Java name, used to wrap a Java Response whose
			/// real class has no managed binding.
			/// </summary>
			public ResponseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Built with typeof(ResponseInvoker), so the inherited AgentDetails getter dispatches
			/// virtually to the Java object's real class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$Response", typeof (MessagingItem.ResponseInvoker));
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the invoker type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.SystemMessage']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$SystemMessage", DoNotGenerateAcw=true)]
		public partial class SystemMessage : global::Syravo.Messaging.MessagingItem {

			/// <summary>
			/// Delegate cache for getSystemMessage callbacks.
			/// </summary>
			static Delegate cb_getSystemMessage;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in the Register attribute of GetSystemMessage.
			/// </summary>
			static Delegate GetGetSystemMessageHandler ()
			{
				if (cb_getSystemMessage == null)
					cb_getSystemMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSystemMessage);
				return cb_getSystemMessage;
			}

			/// <summary>
			/// Java's entry into a managed GetSystemMessage override.
			/// </summary>
			static IntPtr n_GetSystemMessage (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.SystemMessage __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.SystemMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Calls the managed method and returns its text as a new Java string.
				return JNIEnv.NewString (__this.GetSystemMessage ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for MessagingItem$SystemMessage, which derives from MessagingItem directly.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$SystemMessage", typeof (MessagingItem.SystemMessage));

			/// <summary>
			/// Hides MessagingItem's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports SystemMessage's table to the base.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for SystemMessage.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java SystemMessage.
			/// </summary>
			protected SystemMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.SystemMessage']/constructor[@name='MessagingItem.SystemMessage' and count(parameter)=3 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe SystemMessage (global::Java.Util.Date? timestamp, string? id, string? systemMessage) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation during activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// id and systemMessage become local references, both deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_systemMessage = JNIEnv.NewString (systemMessage);
				try {
					// Three slots: timestamp, id, systemMessage.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue (native_systemMessage);
					// Allocates for the runtime type of this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Ljava/lang/String;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
				} finally {
					// Frees both strings; timestamp is the only wrapper whose handle was lent, so
					// it alone is kept alive.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_systemMessage);
					GC.KeepAlive (timestamp);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.SystemMessage']/method[@name='getSystemMessage' and count(parameter)=0]"
			[Register ("getSystemMessage", "()Ljava/lang/String;", "GetGetSystemMessageHandler")]
			public virtual unsafe string? GetSystemMessage ()
			{
				// Key for getSystemMessage; the text is exposed as a method returning a nullable
				// string rather than a property.
				const string __id = "getSystemMessage.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TextQuery']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$TextQuery", DoNotGenerateAcw=true)]
		public partial class TextQuery : global::Syravo.Messaging.MessagingItem.Query {

			public virtual unsafe string Message {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TextQuery']/method[@name='getMessage' and count(parameter)=0]"
				[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
				get {
					// Key for getMessage on MessagingItem$TextQuery, resolved through TextQuery's
					// own table.
					const string __id = "getMessage.()Ljava/lang/String;";
					// Dispatch chosen from TextQuery's threshold values.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts and releases the returned reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for TextQuery's getMessage callbacks.
			/// </summary>
			static Delegate cb_getMessage;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of TextQuery.Message.
			/// </summary>
			static Delegate GetGetMessageHandler ()
			{
				if (cb_getMessage == null)
					cb_getMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessage);
				return cb_getMessage;
			}

			/// <summary>
			/// Java's entry into a managed Message override on a query.
			/// </summary>
			static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.TextQuery __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.TextQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the message as a new Java string reference.
				return JNIEnv.NewString (__this.Message);
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for MessagingItem$TextQuery.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$TextQuery", typeof (MessagingItem.TextQuery));

			/// <summary>
			/// Hides Query's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports TextQuery's table to the base.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for TextQuery.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java TextQuery.
			/// </summary>
			protected TextQuery (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TextQuery']/constructor[@name='MessagingItem.TextQuery' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.MessagingItem.Query.Status'] and parameter[4][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;)V", "")]
			public unsafe TextQuery (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.MessagingItem.Query.Status? status, string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation during activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// id and message are converted and both deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_message = JNIEnv.NewString (message);
				try {
					// Four slots: timestamp, id, status, message.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					// The Status peer's handle, or a null reference when no status is given.
					__args [2] = new JniArgumentValue ((status == null) ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					__args [3] = new JniArgumentValue (native_message);
					// Allocates for the runtime type of this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/MessagingItem$Query$Status;Ljava/lang/String;)V", this, __args);
				} finally {
					// Frees both strings and keeps timestamp and status alive until the call
					// returns.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_message);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (status);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TextResponse']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$TextResponse", DoNotGenerateAcw=true)]
		public partial class TextResponse : global::Syravo.Messaging.MessagingItem.Response {

			public virtual unsafe string Message {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TextResponse']/method[@name='getMessage' and count(parameter)=0]"
				[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
				get {
					// Key for getMessage on MessagingItem$TextResponse.
					const string __id = "getMessage.()Ljava/lang/String;";
					// Dispatch chosen from TextResponse's threshold values.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts and releases the returned reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for TextResponse's getMessage callbacks.
			/// </summary>
			static Delegate cb_getMessage;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of TextResponse.Message.
			/// </summary>
			static Delegate GetGetMessageHandler ()
			{
				if (cb_getMessage == null)
					cb_getMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessage);
				return cb_getMessage;
			}

			/// <summary>
			/// Java's entry into a managed Message override on a response.
			/// </summary>
			static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.TextResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.TextResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the message as a new Java string reference.
				return JNIEnv.NewString (__this.Message);
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for MessagingItem$TextResponse.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$TextResponse", typeof (MessagingItem.TextResponse));

			/// <summary>
			/// Hides Response's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports TextResponse's table to the base.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for TextResponse.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java TextResponse.
			/// </summary>
			protected TextResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TextResponse']/constructor[@name='MessagingItem.TextResponse' and count(parameter)=4 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", "")]
			public unsafe TextResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation during activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// id and message are converted and both deleted in the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_message = JNIEnv.NewString (message);
				try {
					// Four slots: timestamp, id, agentDetails, message.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue (native_message);
					// Allocates for the runtime type of this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;)V", this, __args);
				} finally {
					// Frees both strings; timestamp and agentDetails stay alive until here.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_message);
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TransferResponse']"
		[global::Android.Runtime.Register ("syravo/messaging/MessagingItem$TransferResponse", DoNotGenerateAcw=true)]
		public partial class TransferResponse : global::Syravo.Messaging.MessagingItem.Response {

			/// <summary>
			/// Wraps the Java list of EngineTransferOptionDescription objects as a managed IList
			/// and takes over the returned reference.
			/// </summary>
			public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Messaging.EngineTransferOptionDescription> EngineOptions {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TransferResponse']/method[@name='getEngineOptions' and count(parameter)=0]"
				[Register ("getEngineOptions", "()Ljava/util/List;", "GetGetEngineOptionsHandler")]
				get {
					// Key for getEngineOptions.
					const string __id = "getEngineOptions.()Ljava/util/List;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Elements are read as EngineTransferOptionDescription peers.
					return global::Android.Runtime.JavaList<global::Syravo.Messaging.EngineTransferOptionDescription>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// isEnabled returns a Java boolean, Z in the signature, delivered as a managed bool
			/// with no reference to release.
			/// </summary>
			public virtual unsafe bool IsEnabled {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TransferResponse']/method[@name='isEnabled' and count(parameter)=0]"
				[Register ("isEnabled", "()Z", "GetIsEnabledHandler")]
				get {
					// Key for isEnabled; the Java name is kept as is, while the managed name is
					// IsEnabled.
					const string __id = "isEnabled.()Z";
					// InvokeVirtualBooleanMethod returns the primitive directly.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				}
			}

			/// <summary>
			/// Text of the transfer response, read from getMessage.
			/// </summary>
			public virtual unsafe string Message {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TransferResponse']/method[@name='getMessage' and count(parameter)=0]"
				[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
				get {
					// Key for getMessage on MessagingItem$TransferResponse.
					const string __id = "getMessage.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts and releases the returned reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for getEngineOptions callbacks.
			/// </summary>
			static Delegate cb_getEngineOptions;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of EngineOptions.
			/// </summary>
			static Delegate GetGetEngineOptionsHandler ()
			{
				if (cb_getEngineOptions == null)
					cb_getEngineOptions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEngineOptions);
				return cb_getEngineOptions;
			}

			/// <summary>
			/// Java's entry into a managed EngineOptions override.
			/// </summary>
			static IntPtr n_GetEngineOptions (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.TransferResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.TransferResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the managed list into a local Java List reference.
				return global::Android.Runtime.JavaList<global::Syravo.Messaging.EngineTransferOptionDescription>.ToLocalJniHandle (__this.EngineOptions);
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for isEnabled; its delegate returns bool instead of a reference.
			/// </summary>
			static Delegate cb_isEnabled;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of IsEnabled.
			/// </summary>
			static Delegate GetIsEnabledHandler ()
			{
				// Func<IntPtr, IntPtr, bool> matches the Z return.
				if (cb_isEnabled == null)
					cb_isEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsEnabled);
				return cb_isEnabled;
			}

			/// <summary>
			/// Java's entry into a managed IsEnabled override; the flag goes back as a value with
			/// nothing to free.
			/// </summary>
			static bool n_IsEnabled (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.TransferResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.TransferResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the managed flag, possibly from an override.
				return __this.IsEnabled;
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for TransferResponse's getMessage callbacks.
			/// </summary>
			static Delegate cb_getMessage;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a managed override of TransferResponse.Message.
			/// </summary>
			static Delegate GetGetMessageHandler ()
			{
				if (cb_getMessage == null)
					cb_getMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessage);
				return cb_getMessage;
			}

			/// <summary>
			/// Returns the managed Message to Java as a new string reference.
			/// </summary>
			static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
			{
				// Peer lookup without ownership.
				global::Syravo.Messaging.MessagingItem.TransferResponse __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.TransferResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.Message);
			}
#pragma warning restore 0169

			/// <summary>
			/// Table for MessagingItem$TransferResponse.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/MessagingItem$TransferResponse", typeof (MessagingItem.TransferResponse));

			/// <summary>
			/// Hides Response's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports TransferResponse's table to the base.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
		

			/// <summary>
			/// Dispatch boundary for TransferResponse.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type for the dispatch comparison.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java TransferResponse.
			/// </summary>
			protected TransferResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TransferResponse']/constructor[@name='MessagingItem.TransferResponse' and count(parameter)=5 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.util.List&lt;syravo.messaging.EngineTransferOptionDescription&gt;']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;)V", "")]
			public unsafe TransferResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, string? message, global::System.Collections.Generic.IList<global::Syravo.Messaging.EngineTransferOptionDescription>? engineOptions) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Five-argument form with no enabled flag, so whatever IsEnabled later reports is
				// set by the Java constructor itself; skipped during activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// id, message and the options list become local references, all three deleted in
				// the finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_message = JNIEnv.NewString (message);
				// The managed options list is turned into a local Java List reference.
				IntPtr native_engineOptions = global::Android.Runtime.JavaList<global::Syravo.Messaging.EngineTransferOptionDescription>.ToLocalJniHandle (engineOptions);
				try {
					// Five slots: timestamp, id, agentDetails, message, engineOptions.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue (native_message);
					__args [4] = new JniArgumentValue (native_engineOptions);
					// Allocates for the runtime type with the five-argument signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;)V", this, __args);
				} finally {
					// Frees the three references made above.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_message);
					JNIEnv.DeleteLocalRef (native_engineOptions);
					// Keeps timestamp, agentDetails and engineOptions reachable until the Java
					// call has returned.
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (engineOptions);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingItem.TransferResponse']/constructor[@name='MessagingItem.TransferResponse' and count(parameter)=6 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.messaging.AgentDetails'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.util.List&lt;syravo.messaging.EngineTransferOptionDescription&gt;'] and parameter[6][@type='boolean']]"
			[Register (".ctor", "(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;Z)V", "")]
			public unsafe TransferResponse (global::Java.Util.Date? timestamp, string? id, global::Syravo.Messaging.AgentDetails? agentDetails, string? message, global::System.Collections.Generic.IList<global::Syravo.Messaging.EngineTransferOptionDescription>? engineOptions, bool enabled) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Six-argument form that adds the enabled flag as a trailing Z; skipped during
				// activation by Java.
				if (Handle != IntPtr.Zero)
					return;

				// Same three local references as the five-argument form, all deleted in the
				// finally.
				IntPtr native_id = JNIEnv.NewString (id);
				IntPtr native_message = JNIEnv.NewString (message);
				IntPtr native_engineOptions = global::Android.Runtime.JavaList<global::Syravo.Messaging.EngineTransferOptionDescription>.ToLocalJniHandle (engineOptions);
				try {
					// Six slots: the five of the shorter form, then enabled.
					JniArgumentValue* __args = stackalloc JniArgumentValue [6];
					__args [0] = new JniArgumentValue (timestamp == null ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (native_id);
					__args [2] = new JniArgumentValue ((agentDetails == null) ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					__args [3] = new JniArgumentValue (native_message);
					__args [4] = new JniArgumentValue (native_engineOptions);
					// The bool is passed by value as a JNI boolean, so it needs no reference or
					// cleanup.
					__args [5] = new JniArgumentValue (enabled);
					// The signature ending in Z selects the Java constructor that takes the flag.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;Z)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;Ljava/lang/String;Lsyravo/messaging/AgentDetails;Ljava/lang/String;Ljava/util/List;Z)V", this, __args);
				} finally {
					// Frees the three references made above.
					JNIEnv.DeleteLocalRef (native_id);
					JNIEnv.DeleteLocalRef (native_message);
					JNIEnv.DeleteLocalRef (native_engineOptions);
					// Keeps each wrapper whose handle was lent to Java alive until the call
					// returns.
					GC.KeepAlive (timestamp);
					GC.KeepAlive (agentDetails);
					GC.KeepAlive (engineOptions);
				}
			}
		}
	}
}
