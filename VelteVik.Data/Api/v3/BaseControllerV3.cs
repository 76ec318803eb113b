/*
 * Provides the shared request layer for the v3 API controllers, which set Server, credentials and
 * callbacks before calling Execute. Every request targets the /api/v3/ path over https unless
 * UseSSL is false. The generic Execute either streams the body to a caller-supplied deserializer
 * through its own HttpClient, or goes through the RestSharp-based Execute and converts the raw
 * bytes. Both paths turn a 401 into UnauthorizedAccessException and pass response headers to the
 * warning and lockout callbacks.
 */
using System.Text;
using VelteVik.Common;
using static VelteVik.Common.Log;
using VelteVik.Data.Api.v2;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.Deserializers;
using RestSharp.Portable.HttpClient;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace VelteVik.Data.Api.v3
{
    public abstract class BaseControllerV3
    {
        public bool UseSSL { get; set; } = true;
        public string Server { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string AuthToken { get; set; }

        public Action<string> WarnHeaderReceivedCallback { get; set; }
        public Action<string> LockoutHeaderReceivedCallback { get; set; }

        /// <summary>
        /// T picks the result on the non-streaming path. byte[] returns the body untouched, string
        /// returns it decoded as UTF-8, and any other type is parsed from that text with
        /// JsonConvert.
        /// </summary>
        protected async Task<T> Execute<T>(RestRequest request, T @default = null,
            bool ignoreResponseStatusCode = false, Func<System.IO.Stream, T> streamDeserializer = null) where T: class
        {

            if (streamDeserializer != null)
            {
                // The URI is built with RestSharp, so URL segments and parameters resolve the same
                // way as on the non-streaming path.
                var uri = new RestSharp.Portable.HttpClient.RestClient((this.UseSSL ? "https" : "http") + "://" + Server + "/api/v3/").BuildUri(request);

                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("QuabeRix", "1"));
                if (!string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(Password))
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                        "Basic", Convert.ToBase64String(new UTF8Encoding(false)
                            .GetBytes(Email + ":" + Password)));
                // Assigned after the Basic header, so an AuthToken replaces Basic credentials when
                // both are set.
                if (!string.IsNullOrWhiteSpace(AuthToken))
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthToken);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));

                HttpResponseMessage response;

                if (request.Method == Method.POST)
                {
                    // A POST must carry a RequestBody parameter whose value is a byte array. First
                    // throws when no such parameter exists.
                    var postBody = request.Parameters.First(item => item.Type == ParameterType.RequestBody);
                    var content = new ByteArrayContent(postBody.Value as byte[]);
                    if (!string.IsNullOrWhiteSpace(postBody.ContentType))
                        content.Headers.ContentType = new MediaTypeHeaderValue(postBody.ContentType.Split(';')[0]);
                    response = await client.PostAsync(uri, content);
                }
                else
                {
                    response = await client.GetAsync(uri);
                }
                
                // Checked before the status test, so a 401 throws even when
                // ignoreResponseStatusCode is true.
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    throw new UnauthorizedAccessException();

                if (!ignoreResponseStatusCode && !response.IsSuccessStatusCode)
                    throw new HttpRequestException(string.Format("{0} http error, uri:{1}",
                        (int)response.StatusCode, uri));

                BaseController.WarnLockoutHearerLogic(
                    response.Headers
                        .ToDictionary(item => item.Key, item => item.Value.ToList()),
                    WarnHeaderReceivedCallback, LockoutHeaderReceivedCallback);

                using (var content = response.Content)
                {
                    using (var stream = await content.ReadAsStreamAsync())
                    {
                        // Only a gzip Content-Encoding is unpacked. A stream with any other
                        // encoding reaches the deserializer unchanged.
                        if (content.Headers.ContentEncoding.Contains("gzip"))
                        {
                            using (var unzippedStream = new System.IO.Compression.GZipStream(stream,
                                System.IO.Compression.CompressionMode.Decompress))
                            {
                                // The deserializer runs inside the using blocks, so it must finish
                                // reading before it returns, because the stream is disposed
                                // afterwards.
                                return streamDeserializer(unzippedStream);
                            }
                        }
                        else
                        {
                            return streamDeserializer(stream);
                        }
                    }
                }
            }

            var responseResult = await Execute(request, ignoreResponseStatusCode);
            var body = responseResult.RawBytes;

            if (typeof(T) == typeof(byte[]))
                return body as T;

            var raw = Encoding.UTF8.GetString(body, 0, body.Length);
            if (typeof(T) == typeof(string))
                return raw as T;

            return JsonConvert.DeserializeObject<T>(raw);
        }

        protected async Task<IRestResponse> Execute(RestRequest request, bool ignoreResponseStatusCode = false)
        {
            var client = new RestSharp.Portable.HttpClient.RestClient((this.UseSSL?"https":"http") + "://" + this.Server + "/api/v3/");
            // RestSharp is told not to throw on error codes, so this method applies its own 401
            // and ignoreResponseStatusCode rules.
            client.IgnoreResponseStatusCode = true;

            var uri = client.BuildUri(request);
            // The whole exchange is timed and logged at verbose level with the method and URI.
            using (Log.Verbose().Time(new { request.Method, uri }))
            {
                if (!string.IsNullOrWhiteSpace(this.Email) && !string.IsNullOrWhiteSpace(this.Password))
                    client.Authenticator = new HttpBasicAuthenticator(this.Email, this.Password);

                // The Bearer token is added as a request header, alongside any Basic authenticator
                // set just above.
                if (!string.IsNullOrWhiteSpace(this.AuthToken))
                    request.AddHeader("Authorization", "Bearer " + this.AuthToken);

                request.AddHeader("Accept-Encoding", "gzip");
                request.AddHeader("Accept", "application/json, text/json, text/x-json, text/javascript, application/xml, text/xml");

                var response = await client.Execute(request);

                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    throw new UnauthorizedAccessException();

                if (!ignoreResponseStatusCode && !response.IsSuccess)
                    throw new HttpRequestException(string.Format("{0} http error, uri:{1}", (int)response.StatusCode, uri));

                BaseController.WarnLockoutHearerLogic(response, WarnHeaderReceivedCallback, LockoutHeaderReceivedCallback);

                return response;
            }
        }

        protected static readonly JsonDeserializer JsonDeserializer = new JsonDeserializer();
    }
}
