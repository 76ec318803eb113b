using Android.Runtime;
using Java.Interop;

namespace Syravo.Core
{
	/// <summary>
	/// Interface: BlipsProvider
	/// </summary>
	[Register("syravo/core/BlipsProvider", "", "Syravo.Core.IBlipsProviderInvoker")]
	public interface IBlipsProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: sendBlip
		/// </summary>
		[Register("sendBlip", "(Lsyravo/core/PageView;Lsyravo/core/BlipsGroup;)V", "GetSendBlip_Lsyravo_core_PageView_Lsyravo_core_BlipsGroup_Handler:Syravo.Core.IBlipsProviderInvoker, IxleLio.Android.Support")]
		void SendBlip(global::Syravo.Core.PageView p0, global::Syravo.Core.BlipsGroup p1);
		/// <summary>
		/// Method: sendBlip
		/// </summary>
		[Register("sendBlip", "(Lsyravo/core/UserAction;Lsyravo/core/BlipsGroup;)V", "GetSendBlip_Lsyravo_core_UserAction_Lsyravo_core_BlipsGroup_Handler:Syravo.Core.IBlipsProviderInvoker, IxleLio.Android.Support")]
		void SendBlip(global::Syravo.Core.UserAction p0, global::Syravo.Core.BlipsGroup p1);
	}
}
