/*
 * File attachment association whose display name comes from its blob file, or from its position
 * when the file is absent.
 */
namespace VelteVik.Data.Storage.Model
{
	using SQLite.Net.Attributes;
    using Newtonsoft.Json;

	public class FileAttachmentAssociation : BlobAssociation
	{
        [JsonIgnore]
        [ServerManaged]
        public string Name
        {
            get
            {
                // Position 3 with no blob file gives "File3".
                return BlobFile?.Name ?? $"File{Position}";
            }
        }
	}
}
