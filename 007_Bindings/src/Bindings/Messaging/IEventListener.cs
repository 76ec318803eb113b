// Binding of syravo/messaging/EventListener: named by MessagingViewModel, which implements it but defined nowhere in the first commit;
// written from its callers in the generator's style, with only the members they use.
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	[Register ("syravo/messaging/EventListener", "", "Syravo.Messaging.IEventListenerInvoker")]
	public interface IEventListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {

		[Register ("onEvent", "(Lsyravo/messaging/Event;)V", "GetOnEvent_Lsyravo_messaging_Event_Handler:Syravo.Messaging.IEventListenerInvoker")]
		void OnEvent (global::Syravo.Messaging.Event e);
	}
}
