// Stand-in for the company server (not the real one): a small working replacement written from the
// client's calls in VelteVik.Data (VelteVik.Data.Api.v3: ServerApiV3, UsersControllerV3,
// TransactionsControllerV3, ApeUploadsControllerV3, StoredFilesControllerV3, BaseForms/Drawings/
// PunchLists/InsightsControllerV3) and LoginViewModel. It keeps what it is sent (Store.cs) and answers from
// what it holds. Listens on http (the client uses http for "*.devserver.example" names) and https (the
// magic-link lookup is always https) with its own certificate for PublicName, kept in <CertDir>.
// Settings (command line --Name=value or environment): PublicName, Bind, HttpPort, HttpsPort, DataDir, CertDir (DataDir),
// Seed, LockoutVersion, WarnVersion (both off by default; also read from <DataDir>/settings.json while running), LookupNames and LookupPort (https for the app's
// magic-link lookup names, off by default).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorneRo.Stubs.Server
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var config = builder.Configuration;
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var publicName = config["PublicName"] ?? "lornero.devserver.example";
            var bind = IPAddress.Parse(config["Bind"] ?? "127.0.0.1");
            var httpPort = int.Parse(config["HttpPort"] ?? "5080");
            var httpsPort = int.Parse(config["HttpsPort"] ?? "5443");
            var dataDir = Path.GetFullPath(config["DataDir"] ?? Path.Combine(AppContext.BaseDirectory, "data"));
            var store = new Store(dataDir, config["Seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            // settings.json in the data folder, read again when it changes: e.g. LockoutVersion set while the server runs, as after an upgrade
            builder.Configuration.AddJsonFile(Path.Combine(dataDir, "settings.json"), optional: true, reloadOnChange: true);
            var certDir = Path.GetFullPath(config["CertDir"] ?? dataDir);
            Directory.CreateDirectory(certDir);
            // the names the app posts its magic-link lookup to (LoginViewModel.RequestMagicLink), when the start step maps them here
            var lookupNames = (config["LookupNames"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
            var certificate = Certificate(publicName, lookupNames, certDir);

            builder.WebHost.ConfigureKestrel(options =>
            {
                options.Listen(bind, httpPort);
                options.Listen(bind, httpsPort, listen => listen.UseHttps(certificate));
                if (config["LookupPort"] != null) options.Listen(bind, int.Parse(config["LookupPort"]), listen => listen.UseHttps(certificate));
            });

            var app = builder.Build();
            var publicUrl = "http://" + publicName + (httpPort == 80 ? "" : ":" + httpPort);

            app.Use(async (context, next) =>
            {
                // Version warn/lockout headers, read by BaseController.WarnLockoutHearerLogic on every response.
                if (!string.IsNullOrWhiteSpace(config["LockoutVersion"]))
                    context.Response.Headers["X-APE-Android-Lockout-Version"] = config["LockoutVersion"];
                if (!string.IsNullOrWhiteSpace(config["WarnVersion"]))
                    context.Response.Headers["X-APE-Android-Warn-Version"] = config["WarnVersion"];
                await next();
            });

            Map(app, store, publicUrl, dataDir);
            Console.WriteLine($"Stand-in server: {publicUrl} and https://{publicName}:{httpsPort} (bound to {bind}); data in {dataDir}");
            return app;
        }

        static IResult Json(object value, int status = 200) =>
            Results.Content(JsonConvert.SerializeObject(value), "application/json; charset=utf-8", Encoding.UTF8, status);

        static IResult ConnectResult(Store store, JObject user) =>
            Json(new JObject { ["uuid"] = user["uuid"], ["intercom_environment"] = store.Settings["intercom_environment"] });

        // Basic email:password or Bearer <auth token>, as BaseControllerV3 sends them.
        static JObject Caller(Store store, HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            if (header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                return store.UserForToken(header.Substring(7).Trim());
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return null;
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(':', 2);
            return pair.Length == 2 ? store.CheckPassword(pair[0], pair[1]) : null;
        }

        static async Task<JObject> Body(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body, Encoding.UTF8))
                return JObject.Parse(await reader.ReadToEndAsync());
        }

        static IResult Bytes(Store store, StoredFile file) => file == null || !File.Exists(store.BlobPath(file.Md5))
            ? Results.NotFound()
            : Results.Bytes(File.ReadAllBytes(store.BlobPath(file.Md5)), file.ContentType ?? "application/octet-stream");

        static IResult RecordPdf(JObject record, string title) => record == null
            ? Results.NotFound()
            : Results.Bytes(Pdf.Render(title, Pdf.Lines(record)), "application/pdf");

        static void Map(WebApplication app, Store store, string publicUrl, string dataDir)
        {
            app.MapGet("/signin.json", () => Json(new JObject { ["app"] = "LorneRo" }));

            // Magic link: records a fresh auth token for a known e-mail; the link goes to the console and a file.
            app.MapPost("/server/lookup.json", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var user = store.UserByEmail(form["email"]);
                if (user == null)
                    return Json(new JObject { ["ok"] = true, ["matches"] = 0, ["errors"] = new JArray() });
                var appUri = string.IsNullOrWhiteSpace(form["app_uri"]) ? "ape://app.login" : form["app_uri"].ToString();
                var link = appUri + "?auth_token=" + Uri.EscapeDataString(store.IssueToken(user, publicUrl));
                var line = $"{DateTimeOffset.UtcNow:o} magic link for {user["email"]} ({form["device"]}, asked at {request.Host.Host}): {link}";
                Console.WriteLine(line);
                File.AppendAllText(Path.Combine(dataDir, "magic-links.txt"), line + Environment.NewLine);
                return Json(new JObject { ["ok"] = true, ["matches"] = 1, ["errors"] = new JArray() });
            });

            // Browser sign-in (LoginViewModel.LoginUriForServer): e-mail and password, then back to the app with a token.
            app.MapGet("/signin", (string app_uri, string email) => Results.Content(
                "<!doctype html><title>Sign in</title><form method=post><input type=hidden name=app_uri value=\"" + WebUtility.HtmlEncode(app_uri ?? "ape://app.login") +
                "\"><input name=email value=\"" + WebUtility.HtmlEncode(email ?? "") + "\"><input name=password type=password><button>Sign in</button></form>", "text/html"));
            app.MapPost("/signin", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var user = store.CheckPassword(form["email"], form["password"]);
                return user == null ? Results.Unauthorized() : Results.Redirect(form["app_uri"] + "?auth_token=" + Uri.EscapeDataString(store.IssueToken(user, publicUrl)));
            });

            app.MapPost("/api/v3/users/authenticate", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var user = store.CheckPassword(form["email"], form["password"]);
                return user == null ? Results.Unauthorized() : ConnectResult(store, user);
            });

            app.MapGet("/api/v3/auth_token/check", (HttpRequest request) =>
            {
                var header = request.Headers.Authorization.ToString();
                var user = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? store.UserForToken(header.Substring(7).Trim()) : null;
                return user == null ? Results.Unauthorized() : ConnectResult(store, user);
            });

            var api = app.MapGroup("/api/v3").AddEndpointFilter(async (context, next) =>
                Caller(store, context.HttpContext.Request) == null ? Results.Unauthorized() : await next(context));

            api.MapPost("/ape_db_events/list", async (HttpRequest request) =>
            {
                var body = await Body(request);
                var page = store.List((int?)body["after"] ?? 0, (int?)body["limit"] ?? 100, (bool?)body["core"] ?? true,
                    (body["projects"] as JArray)?.Select(item => (string)item));
                return Json(new JObject { ["transactions"] = new JArray(page.Item1), ["meta"] = new JObject { ["count"] = page.Item2 } });
            });

            api.MapPost("/ape_db_events", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var parts = new Dictionary<string, byte[]>();
                foreach (var file in form.Files)
                    using (var memory = new MemoryStream())
                    {
                        await file.CopyToAsync(memory);
                        parts[file.Name] = memory.ToArray();
                    }
                var sent = JObject.Parse(form["transaction"]);
                return Json(store.Submit(Caller(store, request), sent, parts, request.HttpContext.Connection.RemoteIpAddress?.ToString()));
            });

            api.MapPost("/ape_uploads", async (HttpRequest request) =>
            {
                var body = await Body(request);
                var md5 = (string)body["data_md5"];
                if (string.IsNullOrWhiteSpace(md5))
                    return Json(new JObject { ["href"] = null, ["exists"] = false, ["error"] = "data_md5 is missing" });
                var token = store.StartUpload(md5);
                return Json(new JObject { ["href"] = token == null ? null : $"{request.Scheme}://{request.Host}/uploads/{token}", ["exists"] = token == null, ["error"] = null });
            });

            app.MapPut("/uploads/{token}", async (string token, HttpRequest request) =>
            {
                using (var memory = new MemoryStream())
                {
                    await request.Body.CopyToAsync(memory);
                    return store.FinishUpload(token, memory.ToArray()) ? Results.Ok() : Results.UnprocessableEntity();
                }
            });

            api.MapGet("/stored_files/{id:int}", (int id) => Bytes(store, store.File(id)));
            // No image scaling here: a stored file is its own thumbnail.
            api.MapGet("/stored_files/{id:int}/thumbnail", (int id) => Bytes(store, store.File(id)));

            api.MapGet("/drawings/{id:int}", (int id) =>
            {
                var drawing = store.Record("drawing", id);
                var fileId = (int?)drawing?["pdf_file"]?["id"] ?? (int?)drawing?["drawing_file"]?["id"];
                return Bytes(store, fileId == null ? null : store.File(fileId.Value));
            });

            api.MapGet("/base_forms/{id:int}.pdf", (int id) =>
            {
                var kind = Store.FormKinds.FirstOrDefault(item => store.Record(item, id) != null);
                return RecordPdf(kind == null ? null : store.Record(kind, id), kind + " " + id);
            });

            api.MapGet("/punch_lists/{id:int}.pdf", (int id) => RecordPdf(store.Record("report", id), "Punch list " + id));

            // Embed links held in the seed's settings, made absolute against this server.
            api.MapGet("/insights/embed.json", () => Json(new JObject(((store.Settings["insights_embed"] as JObject) ?? new JObject()).Properties()
                .Select(item => new JProperty(item.Name, new Uri(new Uri(publicUrl), (string)item.Value).ToString())))));
            app.MapGet("/insights/site_assistant", (string platform) => Results.Content("<!doctype html><title>Site assistant</title><h1>" +
                WebUtility.HtmlEncode((string)store.First("organisation")?["name"] ?? "Site assistant") + "</h1><p>Site assistant (" +
                WebUtility.HtmlEncode(platform ?? "") + ") of the stand-in server.</p>", "text/html"));
        }

        // A self-signed certificate for the public name, kept in <CertDir> so the start script can have the
        // machine trust it (<CertDir>/standin-server.crt).
        static X509Certificate2 Certificate(string publicName, string[] lookupNames, string certDir)
        {
            var pfxPath = Path.Combine(certDir, "standin-server.pfx");
            if (File.Exists(pfxPath))
            {
                var held = X509CertificateLoader.LoadPkcs12FromFile(pfxPath, null);
                if (lookupNames.Append(publicName).All(name => held.MatchesHostname(name)) && held.NotAfter > DateTime.Now.AddDays(1))
                    return held;
            }
            using (var key = RSA.Create(2048))
            {
                // a subject of its own: stand-ins side by side each trust their own certificate, not one of the same name
                var request = new CertificateRequest("CN=" + publicName + ", O=LorneRo stand-in " + Guid.NewGuid().ToString("N"), key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddDnsName(publicName);
                foreach (var name in lookupNames)
                    names.AddDnsName(name);
                request.CertificateExtensions.Add(names.Build());
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
                request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.KeyCertSign, false));
                request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
                using (var created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(2)))
                {
                    File.WriteAllBytes(pfxPath, created.Export(X509ContentType.Pkcs12));
                    File.WriteAllText(Path.Combine(certDir, "standin-server.crt"), created.ExportCertificatePem() + "\n");
                }
            }
            return X509CertificateLoader.LoadPkcs12FromFile(pfxPath, null);
        }
    }
}
