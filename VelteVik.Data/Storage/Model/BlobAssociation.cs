/*
 * Base for entities that tie a stored blob file to a parent in a set position with a caption. It
 * keeps the blob file id in step with the linked file when re-keyed. It decides whether an
 * incoming JSON object describes the same association by comparing, in turn, uuid, the file's
 * client reference and the blob file id.
 */
namespace VelteVik.Data.Storage.Model
{
	using System.Linq;
	using SQLite.Net.Attributes;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

	public abstract class BlobAssociation : Entity, IMatchesJToken, IHasUuid, IOrderedAssociation
	{
        [JsonAlwaysEmit]
        [JsonIgnoreNull]
        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("position")]
        public int Position { get; set; }

        [JsonProperty("caption")]
        public string Caption { get; set; }

        [JsonProperty("blob_file")]
        public File BlobFile { get; set; }

        [JsonIgnoreNull]
        [JsonProperty("blob_file_id")]
        public int? BlobFileId { get; set; }

        /// <summary>
        /// Runs after the base re-key so a file that has been given a positive id pushes that id
        /// into BlobFileId; a file with id 0 or less leaves the old value.
        /// </summary>
        protected override void ReKeyOverride()
        {
            base.ReKeyOverride();

            if (this.BlobFile != null && this.BlobFile.Id > 0)
            {
                this.BlobFileId = this.BlobFile.Id;
            }
        }

        public bool MatchesJToken(JToken jToken)
        {
            var uuid = jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "uuid")?.Value;
            if (uuid != null && !string.IsNullOrEmpty(this.Uuid) && uuid.Value<string>() == this.Uuid)
            {
                return true;
            }

            var blobFile = jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "blob_file" || item.Name == "blob_file_attributes")?.Value;
            // When both sides carry a non-blank client reference, its comparison decides the
            // result, even a mismatch, and the id check is skipped.
            if (blobFile != null && this.BlobFile != null)
            {
                var clientReference = blobFile.Children<JProperty>().FirstOrDefault(item => item.Name == "client_reference")?.Value?.Value<string>();
                if (!string.IsNullOrWhiteSpace(clientReference) &&
                    !string.IsNullOrWhiteSpace(this.BlobFile.ClientReference))
                {
                    return clientReference == this.BlobFile.ClientReference;
                }
            }

            // Reached only when no earlier check decided; both ids must be present, otherwise the
            // result is false.
            if (this.BlobFileId != null)
            {
                var blobFileId = jToken.Children<JProperty>().FirstOrDefault(item => item.Name == "blob_file_id")?.Value?.Value<int?>();
                if (blobFileId != null)
                {
                    return blobFileId == this.BlobFileId;
                }
            }

            return false;
        }
	}
}
