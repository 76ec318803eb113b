/*
 * Wraps downloaded file bytes returned by the v3 controllers.
 */
namespace VelteVik.Data.Api
{
    public class StoredFile
    {
        public byte[] Data { get; set; }
    }
}
