/*
 * An obsolete-as-error alias bound to the same Java class as HelpItem, adding nothing; its private
 * constructor blocks instances and outside subclasses.
 */
using System;
using Android.Runtime;

namespace Syravo.Support
{
	
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']"
	[Obsolete ("Use the 'HelpItem' type. This type will be removed in a future release.", true)]
	[global::Android.Runtime.Register ("syravo/support/HelpItem", DoNotGenerateAcw=true)]
	public abstract class HelpItemConsts : HelpItem {

		private HelpItemConsts ()
		{
		}
	}
}
