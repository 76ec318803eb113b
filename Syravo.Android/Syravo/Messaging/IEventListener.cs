/*
 * Binds a Java listener interface with one callback that receives an Event, so Java and C#
 * implementations can stand in for each other.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	[Register ("syravo/messaging/EventListener", "", "Syravo.Messaging.IEventListenerInvoker")]
	public interface IEventListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable {

		[Register ("onEvent", "(Lsyravo/messaging/Event;)V", "GetOnEvent_Lsyravo_messaging_Event_Handler:Syravo.Messaging.IEventListenerInvoker")]
		void OnEvent (global::Syravo.Messaging.Event e);
	}
}
