/*
 * Downloads or reads a stream into a byte array while reporting the running byte count.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelteVik.Data.Extensions
{
    public static class StreamExtensions
    {
        public static async Task<byte[]> GetByteArrayAsync(this HttpClient client, string url, Action<int> progressCallback)
        {
            // Only the headers are awaited before the status check, so the body is read in chunks
            // afterwards.
            using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
            using (var stream = await response.Content.ReadAsStreamAsync())
            {
                response.EnsureSuccessStatusCode();
                return await stream.ReadAsByteArrayAsync(progressCallback);
            }
        }

        public static async Task<byte[]> ReadAsByteArrayAsync(this System.IO.Stream stream, Action<int> progressCallback)
        {
            var bytesRead = 0;
            var d = 0;
            byte[] buffer = new byte[16*1024];
            var ms = new System.IO.MemoryStream();
            while ((d = await stream.ReadAsync(buffer, 0, buffer.Length)) != 0)
            {
                bytesRead += d;
                // The callback receives the running total, not the chunk size. A 40000-byte stream
                // read in full 16384-byte chunks reports 16384, then 32768, then 40000.
                progressCallback?.Invoke(bytesRead);
                ms.Write(buffer, 0, d);
            }
            return ms.ToArray();
        }
    }
}
