/*
 * Diagram association that adds nothing to the inherited blob association.
 */
namespace VelteVik.Data.Storage.Model
{
	using SQLite.Net.Attributes;
    using Newtonsoft.Json;

	public class DiagramAssociation : BlobAssociation
	{
	}
}
