using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']"
	[Register ("syravo/chat/ChatProvider", "", "Syravo.Chat.IChatProviderInvoker")]
	public interface IChatProvider : IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='deleteFailedMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("deleteFailedMessage", "(Ljava/lang/String;)Z", "GetDeleteFailedMessage_Ljava_lang_String_Handler:Syravo.Chat.IChatProviderInvoker, IxleLio.Android.Chat")]
		bool DeleteFailedMessage (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='requestChat' and count(parameter)=0]"
		[Register ("requestChat", "()V", "GetRequestChatHandler:Syravo.Chat.IChatProviderInvoker, IxleLio.Android.Chat")]
		void RequestChat ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='setTyping' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setTyping", "(Z)V", "GetSetTyping_ZHandler:Syravo.Chat.IChatProviderInvoker, IxleLio.Android.Chat")]
		void SetTyping (bool p0);
	}
}
