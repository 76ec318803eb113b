/*
 * Extension methods that get a MIME type and a file name from an Android URI. For content URIs
 * both are looked up through MainActivity's content resolver. Other schemes give "text/plain" as
 * the type and the last path segment as the name.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Net;
using Android.Provider;
using Java.Interop;

namespace LorneRo.Andriod
{
    public static class UriExtensions
    {
        public static string GetMimeType(this Android.Net.Uri uri)
        {
            if (uri.Scheme == "content")
            {
                return MainActivity.Instance.BaseContext.ContentResolver.GetType(uri);
            }
            return "text/plain";
        }

        public static string GetFileName(this Android.Net.Uri uri)
        {
            if (uri.Scheme == "content")
            {
                string result = null;
                Context context = MainActivity.Instance.BaseContext;
                // Only DisplayName is read from the query. When no row comes back the method
                // returns null, which SaveToBlobFile replaces with a default name.
                var cursor = context.ContentResolver.Query(uri, new[] { MediaStore.MediaColumns.Title, MediaStore.MediaColumns.DisplayName }, null, null, null);
                if (cursor != null && cursor.Count != 0)
                {
                    // GetColumnIndexOrThrow throws if the provider has no DisplayName column.
                    int index = cursor.GetColumnIndexOrThrow(MediaStore.MediaColumns.DisplayName);
                    cursor.MoveToFirst();
                    result = cursor.GetString(index);
                }
                if (cursor != null)
                    cursor.Close();
                return result;
            }

            return uri.PathSegments.LastOrDefault();
        }
    }
}
