using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging.Components {

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging.components']/interface[@name='ActionListener']"
	[Register ("syravo/messaging/components/ActionListener", "", "Syravo.Messaging.Components.IActionListenerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public interface IActionListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging.components']/interface[@name='ActionListener']/method[@name='onAction' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("onAction", "(Ljava/lang/Object;)V", "GetOnAction_Ljava_lang_Object_Handler:Syravo.Messaging.Components.IActionListenerInvoker, IxleLio.Android.Chat")]
		void OnAction (Java.Lang.Object p0);
	}
}
