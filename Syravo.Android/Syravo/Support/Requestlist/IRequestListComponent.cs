using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist
{
	/// <summary>
	/// Interface: RequestListComponent
	/// </summary>
	[Register("syravo/support/requestlist/RequestListComponent", "", "Syravo.Support.Requestlist.IRequestListComponentInvoker")]
	public interface IRequestListComponent : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: inject
		/// </summary>
		[Register("inject", "(Lsyravo/support/requestlist/RequestListActivity;)V", "GetInject_Lsyravo_support_requestlist_RequestListActivity_Handler:Syravo.Support.Requestlist.IRequestListComponentInvoker, IxleLio.Android.Support")]
		void Inject(global::Syravo.Support.Requestlist.RequestListActivity p0);
	}
}
