using System;
using Android.Runtime;

namespace Syravo.Messaging {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']"
	[Register ("syravo/messaging/Engine", "", "Syravo.Messaging.IEngineInvoker")]
	public interface IEngine : IJavaObject {
		/// <summary>
		/// Each member's Register attribute ties it to its Java name and JNI signature. Renaming
		/// the C# member is harmless, but editing either string breaks the native method lookup.
		/// </summary>
		string Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='getId' and count(parameter)=0]"
			[Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
			get;
		}

		/// <summary>
		/// Java isConversationOngoing() returns a primitive boolean (Z), so this property never
		/// yields null.
		/// </summary>
		bool IsConversationOngoing {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='isConversationOngoing' and count(parameter)=0]"
			[Register ("isConversationOngoing", "()Z", "GetIsConversationOngoingHandler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
			get;
		}

		/// <summary>
		/// The JNI return type Engine$TransferOptionDescription is a nested Java class. It appears
		/// here as the flattened C# type EngineTransferOptionDescription.
		/// </summary>
		EngineTransferOptionDescription TransferOptionDescription {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='getTransferOptionDescription' and count(parameter)=0]"
			[Register ("getTransferOptionDescription", "()Lsyravo/messaging/Engine$TransferOptionDescription;", "GetGetTransferOptionDescriptionHandler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='notifyObservers' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Update']]"
		[Register ("notifyObservers", "(Lsyravo/messaging/Update;)V", "GetNotifyObservers_Lsyravo_messaging_Update_Handler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
		void NotifyObservers (Update p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='onEvent' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Event']]"
		[Register ("onEvent", "(Lsyravo/messaging/Event;)V", "GetOnEvent_Lsyravo_messaging_Event_Handler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
		void OnEvent (Event p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='registerObserver' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Engine.UpdateObserver']]"
		[Register ("registerObserver", "(Lsyravo/messaging/Engine$UpdateObserver;)Z", "GetRegisterObserver_Lsyravo_messaging_Engine_UpdateObserver_Handler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
		bool RegisterObserver (IEngineUpdateObserver p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='start' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingApi']]"
		[Register ("start", "(Lsyravo/messaging/MessagingApi;)V", "GetStart_Lsyravo_messaging_MessagingApi_Handler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
		void Start (IMessagingApi p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "GetStopHandler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
		void Stop ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='unregisterObserver' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Engine.UpdateObserver']]"
		[Register ("unregisterObserver", "(Lsyravo/messaging/Engine$UpdateObserver;)Z", "GetUnregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_Handler:Syravo.Messaging.IEngineInvoker, IxleLio.Android.Chat")]
		bool UnregisterObserver (IEngineUpdateObserver p0);
	}


	/// <summary>
	/// This is the nested Java interface Engine.UpdateObserver, written with '$' in JNI form. C#
	/// lifts it to the top level, hence the Engine prefix. RegisterObserver and UnregisterObserver
	/// take this type and return a Java boolean.
	/// </summary>
	[Register ("syravo/messaging/Engine$UpdateObserver", "", "Syravo.Messaging.IEngineUpdateObserverInvoker")]
	public interface IEngineUpdateObserver : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine.UpdateObserver']/method[@name='update' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Update']]"
		[Register ("update", "(Lsyravo/messaging/Update;)V", "GetUpdate_Lsyravo_messaging_Update_Handler:Syravo.Messaging.IEngineUpdateObserverInvoker, IxleLio.Android.Chat")]
		void Update (Update p0);
	}
}
