/*
 * Maps a file extension to a MIME type string through a fixed lookup table that ignores case. It
 * falls back to a generic binary type when the extension is null or not in the table.
 */
using System;
using System.Collections.Generic;

namespace VelteVik.Common
{
    /// <summary>
    /// MIME type of a file from its extension, for handing a file to another app.
    /// </summary>
    public static class MimeTypeMap
    {
        /// <summary>
        /// Returned for a null or unlisted extension, so the method never returns null.
        /// </summary>
        private const string DefaultMimeType = "application/octet-stream";

        /// <summary>
        /// Keys have no dot and compare ignoring case, so "PDF" and "pdf" both give
        /// application/pdf. A key written twice here throws when the class is first used.
        /// </summary>
        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "pdf", "application/pdf" },
            { "png", "image/png" },
            { "jpg", "image/jpeg" },
            { "jpeg", "image/jpeg" },
            { "gif", "image/gif" },
            { "bmp", "image/bmp" },
            { "webp", "image/webp" },
            { "svg", "image/svg+xml" },
            { "tif", "image/tiff" },
            { "tiff", "image/tiff" },
            { "heic", "image/heic" },
            { "txt", "text/plain" },
            { "csv", "text/csv" },
            { "htm", "text/html" },
            { "html", "text/html" },
            { "xml", "application/xml" },
            { "json", "application/json" },
            { "zip", "application/zip" },
            { "gz", "application/gzip" },
            { "doc", "application/msword" },
            { "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { "xls", "application/vnd.ms-excel" },
            { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { "ppt", "application/vnd.ms-powerpoint" },
            { "pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" },
            { "rtf", "application/rtf" },
            { "dwg", "image/vnd.dwg" },
            { "dxf", "image/vnd.dxf" },
            { "mp3", "audio/mpeg" },
            { "m4a", "audio/mp4" },
            { "wav", "audio/wav" },
            { "mp4", "video/mp4" },
            { "mov", "video/quicktime" },
            { "3gp", "video/3gpp" },
        };

        /// <param name="extension">the extension, with or without its dot (".pdf" or "pdf")</param>
        public static string GetMimeType(string extension)
        {
            string mimeType;
            // TrimStart removes every leading dot, so ".pdf" and "..pdf" both become "pdf". A
            // whole file name such as "report.pdf" keeps its inner dot and gets the default.
            return extension != null && MimeTypes.TryGetValue(extension.TrimStart('.'), out mimeType) ? mimeType : DefaultMimeType;
        }
    }
}
