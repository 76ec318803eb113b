using Android.Runtime;

namespace Syravo.Chat {

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']"
	[Register ("syravo/chat/ConnectionProvider", "", "Syravo.Chat.IConnectionProviderInvoker")]
	public interface IConnectionProvider : IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']/method[@name='connect' and count(parameter)=0]"
		[Register ("connect", "()V", "GetConnectHandler:Syravo.Chat.IConnectionProviderInvoker, IxleLio.Android.Chat")]
		void Connect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']/method[@name='disconnect' and count(parameter)=0]"
		[Register ("disconnect", "()V", "GetDisconnectHandler:Syravo.Chat.IConnectionProviderInvoker, IxleLio.Android.Chat")]
		void Disconnect ();
	}
}
