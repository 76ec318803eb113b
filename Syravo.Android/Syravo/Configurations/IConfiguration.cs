/*
 * Binds the Java interface syravo/configurations/Configuration to C#, so that a Java object
 * implementing it can be used from managed code. Implementations must also be Java-serializable.
 */
using Android.Runtime;
using Java.IO;
using System.Collections.Generic;

namespace Syravo.Configurations {

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.configurations']/interface[@name='Configuration']"
	[Register ("syravo/configurations/Configuration", "", "Syravo.Configurations.IConfigurationInvoker")]
	public interface IConfiguration : IJavaObject, ISerializable {

		/// <summary>
		/// This read-only list of child configurations comes from the Java method
		/// getConfigurations. Its elements are the same type, so configurations can nest.
		/// </summary>
		IList<IConfiguration> Configurations {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.configurations']/interface[@name='Configuration']/method[@name='getConfigurations' and count(parameter)=0]"
			[Register ("getConfigurations", "()Ljava/util/List;", "GetGetConfigurationsHandler:Syravo.Configurations.IConfigurationInvoker, IxleLio.Android.Chat")]
			get;
		}
	}
}
