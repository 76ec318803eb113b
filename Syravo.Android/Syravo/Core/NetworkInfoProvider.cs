/*
 * Declares the C# side of a Java interface that tracks network availability, so managed code can
 * call a Java implementation, or implement the interface for Java to call, through the Android JNI
 * bridge. Listeners and retry actions are each stored under a java.lang.Integer key. They are
 * added under that key, removed by it, or cleared as a group, and register and unregister come as
 * a separate pair of calls. Each Register attribute ties a member to a Java method name and JNI
 * signature, and its last part names the handler on the Invoker type that links Java calls to
 * managed code.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: NetworkInfoProvider
	/// </summary>
	[Register("syravo/core/NetworkInfoProvider", "", "Syravo.Core.INetworkInfoProviderInvoker")]
	public interface INetworkInfoProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: addNetworkAwareListener
		/// </summary>
		[Register("addNetworkAwareListener", "(Ljava/lang/Integer;Lsyravo/core/NetworkAware;)V", "GetAddNetworkAwareListener_Ljava_lang_Integer_Lsyravo_core_NetworkAware_Handler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
		void AddNetworkAwareListener(global::Java.Lang.Integer p0, global::Syravo.Core.INetworkAware p1);
		/// <summary>
		/// Method: addRetryAction
		/// </summary>
		[Register("addRetryAction", "(Ljava/lang/Integer;Lsyravo/core/RetryAction;)V", "GetAddRetryAction_Ljava_lang_Integer_Lsyravo_core_RetryAction_Handler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
		void AddRetryAction(global::Java.Lang.Integer p0, global::Syravo.Core.IRetryAction p1);
		/// <summary>
		/// Method: clearNetworkAwareListeners
		/// </summary>
		[Register("clearNetworkAwareListeners", "()V", "GetClearNetworkAwareListenersHandler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
		void ClearNetworkAwareListeners();
		/// <summary>
		/// Method: clearRetryActions
		/// </summary>
		[Register("clearRetryActions", "()V", "GetClearRetryActionsHandler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
		void ClearRetryActions();
		/// <summary>
		/// Method: isNetworkAvailable
		/// </summary>
		bool IsNetworkAvailable {
			// The Register attribute sits on the getter rather than the property because the Java
			// boolean method isNetworkAvailable, with signature ()Z (no arguments, boolean
			// result), is bound as a read-only property. Each read goes through that Java method,
			// since an interface holds no stored field here.
			[Register("isNetworkAvailable", "()Z", "GetIsNetworkAvailableHandler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
			get;
		}

		/// <summary>
		/// Method: register
		/// </summary>
		[Register("register", "()V", "GetRegisterHandler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
		void Register();
		/// <summary>
		/// Method: removeNetworkAwareListener
		/// </summary>
		[Register("removeNetworkAwareListener", "(Ljava/lang/Integer;)V", "GetRemoveNetworkAwareListener_Ljava_lang_Integer_Handler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
		void RemoveNetworkAwareListener(global::Java.Lang.Integer p0);
		/// <summary>
		/// Method: removeRetryAction
		/// </summary>
		[Register("removeRetryAction", "(Ljava/lang/Integer;)V", "GetRemoveRetryAction_Ljava_lang_Integer_Handler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
		void RemoveRetryAction(global::Java.Lang.Integer p0);
		/// <summary>
		/// Method: unregister
		/// </summary>
		[Register("unregister", "()V", "GetUnregisterHandler:Syravo.Core.INetworkInfoProviderInvoker, IxleLio.Android.Support")]
		void Unregister();
	}
}
