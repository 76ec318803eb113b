/*
 * Inline image association that supplies a display name and, through the image interface, a file,
 * even when only a blob file id is known.
 */
namespace VelteVik.Data.Storage.Model
{
	using System.Collections.Generic;
	using SQLite.Net.Attributes;
    using Newtonsoft.Json;

	public class InlineImageAssociation : BlobAssociation, IImageAssociation
	{
        [JsonIgnore]
        [ServerManaged]
		public string Name
		{
			get
			{
				return BlobFile?.Name ?? $"Image{Position}.jpg";
			}
		}

        File IImageAssociation.GetFile()
        {
            var res = BlobFile;
            if (res == null)
            {
                res = new File();
                res.Id = BlobFileId.GetValueOrDefault();
            }

            return res;
        }
	}
}
