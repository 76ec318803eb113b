/*
 * Binds the Java interface syravo/messaging/components/IdProvider so that managed code can ask a
 * Java object for string identifiers.
 */
using System;
using Android.Runtime;

namespace Syravo.Messaging.Components {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging.components']/interface[@name='IdProvider']"
	[Register ("syravo/messaging/components/IdProvider", "", "Syravo.Messaging.Components.IIdProviderInvoker")]
	public interface IIdProvider : IJavaObject {
		/// <summary>
		/// The property has no setter. Reading it invokes the registered Java method getNewId,
		/// whose signature ()Ljava/lang/String; takes no arguments and returns a Java string,
		/// surfaced here as a C# string.
		/// </summary>
		string NewId {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging.components']/interface[@name='IdProvider']/method[@name='getNewId' and count(parameter)=0]"
			[Register ("getNewId", "()Ljava/lang/String;", "GetGetNewIdHandler:Syravo.Messaging.Components.IIdProviderInvoker, IxleLio.Android.Chat")]
			get;
		}
	}
}
