/*
 * Binds the Java interface syravo/messaging/ConversationLog, which exposes one read-only text view
 * of a conversation to managed code.
 */
using System;
using Android.Runtime;

namespace Syravo.Messaging {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='ConversationLog']"
	[Register ("syravo/messaging/ConversationLog", "", "Syravo.Messaging.IConversationLogInvoker")]
	public interface IConversationLog : IJavaObject {
		/// <summary>
		/// Reading it calls Java getLog, signature ()Ljava/lang/String;, and the Java String comes
		/// back as a C# string.
		/// </summary>
		string Log { 
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='ConversationLog']/method[@name='getLog' and count(parameter)=0]"
			[Register ("getLog", "()Ljava/lang/String;", "GetGetLogHandler:Syravo.Messaging.IConversationLogInvoker, IxleLio.Android.Chat")]
			get;
		}
	}
}
