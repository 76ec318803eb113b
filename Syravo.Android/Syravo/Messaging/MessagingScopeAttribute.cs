/*
 * Maps to the Java annotation syravo.messaging.MessagingScope and carries no properties.
 */
using System;
using Android.Runtime;

namespace Syravo.Messaging
{
	[global::Android.Runtime.AnnotationAttribute ("syravo.messaging.MessagingScope")]
	public class MessagingScopeAttribute : global::System.Attribute {

		public MessagingScopeAttribute ()
		{
		}
	}
}
