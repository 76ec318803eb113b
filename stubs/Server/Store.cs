// Stand-in for the company server (not the real one): what the stand-in holds and how it commits what
// it is sent. Written from the client's calls in VelteVik.Data (VelteVik.Data.Api.v3, the
// transaction serializers and StateContainerBase's apply/submit code): users, auth tokens,
// transactions (the "ape_db_events"), the records they built and the stored files. Kept in memory and
// saved to <DataDir>/state.json, file bytes under <DataDir>/blobs/<md5>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorneRo.Stubs.Server
{
    public class StoredFile
    {
        public int Id { get; set; }
        public string Md5 { get; set; }
        public string Name { get; set; }
        public string ContentType { get; set; }
    }

    public class State
    {
        public int NextId { get; set; } = 1;
        public int NextTransactionId { get; set; } = 1;
        public string Secret { get; set; }
        public List<JObject> Transactions { get; set; } = new List<JObject>();
        public Dictionary<string, Dictionary<int, JObject>> Records { get; set; } = new Dictionary<string, Dictionary<int, JObject>>();
        public HashSet<string> Deleted { get; set; } = new HashSet<string>();
        public Dictionary<int, StoredFile> Files { get; set; } = new Dictionary<int, StoredFile>();
        public Dictionary<string, string> Passwords { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, int> Tokens { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, string> Uploads { get; set; } = new Dictionary<string, string>();
        public JObject Settings { get; set; } = new JObject();
    }

    public class Store
    {
        // Transaction type number -> record kind and what it does (n new, u update, d delete, p publish),
        // from the client's TransactionType and StateContainerBase.ApplyTransaction.
        const string TypeTable = "organisation:1u company:2n,3u user:7n,8u,24u,59u,63u project:9n,10u project_member:11n,12u,13d " +
            "wbs_item:14n,15u,16d template:19n,20u,25p,68d,69u memo:21n,22u,26u,35d,40u inspection:29n,30u,31d action:32n,33u,34d,79u " +
            "report:36n,37u,38d,39u,73u organisation_list:41n,42u,43d,57u,86n,87u,88u,89u,90d drawing:44n,45u,46d form:47n,48u,49d,50u " +
            "standard_project_list:51n,52u,53d project_list:54n,55u,56d,58u drawing_annotation:60n,61u,62d user_drawing_event:65n " +
            "reporting_table:70n,71u,72d default_user_profile:74n,75u project_user_profile:76n,77u,78d alert:80n,81u,82d " +
            "data_aggregate:83n,84u,85d approver_type:91n,92u,93d custom_filter_label:94n,95u,96d";

        // Kinds the core state container holds; every other kind belongs to a project.
        static readonly HashSet<string> CoreKinds = new HashSet<string> { "organisation", "company", "user", "project", "project_member",
            "template", "organisation_list", "default_user_profile", "approver_type", "custom_filter_label" };

        static readonly Dictionary<int, Tuple<string, char>> Types = TypeTable.Split(' ')
            .SelectMany(group => group.Split(':')[1].Split(',').Select(item => new { kind = group.Split(':')[0], item }))
            .ToDictionary(x => int.Parse(x.item.Substring(0, x.item.Length - 1)), x => Tuple.Create(x.kind, x.item[x.item.Length - 1]));

        public static readonly string[] FormKinds = { "form", "action", "memo" };

        readonly object _lock = new object();
        readonly string _dataDir;
        State _state;

        public Store(string dataDir, string seedPath)
        {
            _dataDir = dataDir;
            Directory.CreateDirectory(Path.Combine(_dataDir, "blobs"));
            var statePath = Path.Combine(_dataDir, "state.json");
            if (System.IO.File.Exists(statePath))
                _state = JsonConvert.DeserializeObject<State>(System.IO.File.ReadAllText(statePath));
            else
            {
                _state = new State { Secret = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)) };
                Seed(JObject.Parse(System.IO.File.ReadAllText(seedPath)));
                Save();
            }
        }

        public JObject Settings => _state.Settings;

        // Seed: {"settings":{...}, "files":[{id,name,content_type,pdf_lines}], "records":[{kind, type?, password?, record}]}
        void Seed(JObject seed)
        {
            _state.Settings = seed["settings"] as JObject ?? new JObject();
            foreach (JObject file in seed["files"] ?? new JArray())
            {
                var bytes = Pdf.Render((string)file["name"], file["pdf_lines"].Select(item => (string)item));
                _state.Files[(int)file["id"]] = new StoredFile { Id = (int)file["id"], Md5 = PutBlob(bytes), Name = (string)file["name"], ContentType = (string)file["content_type"] };
            }
            var ids = seed["records"].Select(item => (int)item["record"]["id"]).Concat(_state.Files.Keys);
            _state.NextId = ids.Max() + 1;
            var admin = (int)seed["records"].First(item => (string)item["kind"] == "user")["record"]["id"];
            foreach (JObject entry in seed["records"])
            {
                var kind = (string)entry["kind"];
                var record = (JObject)entry["record"];
                var type = (int?)entry["type"] ?? Types.First(item => item.Value.Item1 == kind && "nu".Contains(item.Value.Item2)).Key;
                Records(kind)[(int)record["id"]] = record;
                if (entry["password"] != null)
                    _state.Passwords[((string)record["email"]).ToLowerInvariant()] = (string)entry["password"];
                AddTransaction(admin, type, CoreKinds.Contains(kind) ? null : (int?)record["project_id"], "standin-seed", 0, null, null,
                    "ACCEPTED", record.ToString(Formatting.None), 0, null, NewsFeed(admin, "n", kind, record));
            }
        }

        public void Save()
        {
            lock (_lock)
            {
                var path = Path.Combine(_dataDir, "state.json");
                System.IO.File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(_state));
                System.IO.File.Move(path + ".tmp", path, true);
            }
        }

        Dictionary<int, JObject> Records(string kind)
        {
            if (!_state.Records.TryGetValue(kind, out var records))
                _state.Records[kind] = records = new Dictionary<int, JObject>();
            return records;
        }

        public JObject Record(string kind, int id)
        {
            lock (_lock)
                return Records(kind).TryGetValue(id, out var record) && !_state.Deleted.Contains(kind + ":" + id) ? record : null;
        }

        public JObject First(string kind)
        {
            lock (_lock)
                return Records(kind).Values.FirstOrDefault();
        }

        #region Users and tokens

        public JObject UserByEmail(string email)
        {
            lock (_lock)
                return Records("user").Values.FirstOrDefault(item => string.Equals((string)item["email"], email?.Trim(), StringComparison.OrdinalIgnoreCase)
                    && !_state.Deleted.Contains("user:" + item["id"]));
        }

        public JObject CheckPassword(string email, string password)
        {
            lock (_lock)
                return email != null && _state.Passwords.TryGetValue(email.Trim().ToLowerInvariant(), out var held) && held == password ? UserByEmail(email) : null;
        }

        public JObject UserForToken(string token)
        {
            lock (_lock)
                return token != null && _state.Tokens.TryGetValue(token, out var userId) ? Record("user", userId) : null;
        }

        // A JWT-shaped token: LoginViewModel.LoginWithAuthToken reads subdomain, user_id, email and url from its
        // second segment; the stand-in checks it against the tokens it recorded.
        public string IssueToken(JObject user, string publicUrl)
        {
            string B64(byte[] bytes) => Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var payload = new JObject { ["subdomain"] = new Uri(publicUrl).Host.Split('.')[0], ["user_id"] = user["id"], ["email"] = user["email"],
                ["url"] = publicUrl, ["jti"] = Guid.NewGuid().ToString("N") };
            var unsigned = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + B64(Encoding.UTF8.GetBytes(payload.ToString(Formatting.None)));
            var token = unsigned + "." + B64(HMACSHA256.HashData(Encoding.UTF8.GetBytes(_state.Secret), Encoding.UTF8.GetBytes(unsigned)));
            lock (_lock)
                _state.Tokens[token] = (int)user["id"];
            Save();
            return token;
        }

        #endregion

        #region Files and uploads

        public string BlobPath(string md5) => Path.Combine(_dataDir, "blobs", md5);

        public string PutBlob(byte[] bytes)
        {
            var md5 = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();
            if (!System.IO.File.Exists(BlobPath(md5)))
                System.IO.File.WriteAllBytes(BlobPath(md5), bytes);
            return md5;
        }

        public StoredFile File(int id)
        {
            lock (_lock)
                return _state.Files.TryGetValue(id, out var file) ? file : null;
        }

        // ape_uploads: null when the bytes are already held, else the token of the PUT that will bring them.
        public string StartUpload(string md5)
        {
            if (System.IO.File.Exists(BlobPath(md5?.ToLowerInvariant() ?? "")))
                return null;
            var token = Guid.NewGuid().ToString("N");
            lock (_lock)
                _state.Uploads[token] = md5.ToLowerInvariant();
            Save();
            return token;
        }

        public bool FinishUpload(string token, byte[] bytes)
        {
            lock (_lock)
            {
                if (!_state.Uploads.TryGetValue(token, out var md5) || PutBlob(bytes) != md5)
                    return false;
                _state.Uploads.Remove(token);
            }
            Save();
            return true;
        }

        #endregion

        #region Transactions

        public Tuple<List<JObject>, int> List(int after, int limit, bool core, IEnumerable<string> projects)
        {
            var projectIds = new HashSet<int?>((projects ?? new string[0]).Select(item => int.TryParse(item, out var id) ? id : (int?)null));
            lock (_lock)
            {
                var all = _state.Transactions.Where(item => (int)item["id"] > after
                    && (core ? (bool)item["core"] : !(bool)item["core"] && projectIds.Contains((int?)item["project_id"]))).ToList();
                return Tuple.Create(all.Take(Math.Max(0, limit)).ToList(), all.Count);
            }
        }

        // ape_db_events create: commits the submitted change onto the record held, keeps the transaction and
        // answers with its id; a repeat of a device's submitter id answers DUPLICATE.
        public JObject Submit(JObject user, JObject sent, Dictionary<string, byte[]> parts, string clientIp)
        {
            lock (_lock)
            {
                var device = (string)sent["submitted_from_device"];
                var submitterId = (int?)sent["submitter_transaction_id"] ?? 0;
                var existing = _state.Transactions.FirstOrDefault(item => (string)item["submitted_from_device"] == device && (int)item["submitter_transaction_id"] == submitterId);
                if (existing != null)
                    return Result("DUPLICATE", existing);

                var type = (int?)sent["transaction_type"] ?? -1;
                var projectId = (int?)sent["project_id"];
                var submitted = sent["submitted"] as JObject ?? (sent["submitted"]?.Type == JTokenType.String ? JObject.Parse((string)sent["submitted"]) : new JObject());
                var userId = (int)user["id"];
                Tuple<string, char> what;
                JObject transaction;
                if (!Types.TryGetValue(type, out what))
                    transaction = AddTransaction(userId, type, projectId, device, submitterId, sent, clientIp, "REJECTED", "{}", 422, "Unknown transaction type " + type, null);
                else
                {
                    var error = Commit(what.Item1, what.Item2, submitted, parts, userId, out var record, out var committed);
                    var core = CoreKinds.Contains(what.Item1);
                    transaction = AddTransaction(userId, type, core ? projectId : projectId ?? (int?)record?["project_id"], device, submitterId, sent, clientIp,
                        error == null ? "ACCEPTED" : "REJECTED", error == null ? committed.ToString(Formatting.None) : "{}",
                        error?.Item1 ?? 0, error?.Item2, error == null ? NewsFeed(userId, what.Item2.ToString(), what.Item1, record) : null);
                    transaction["core"] = core;
                }
                Save();
                return Result((string)transaction["status"], transaction);
            }
        }

        static JObject Result(string status, JObject transaction) => new JObject { ["status"] = status, ["id"] = transaction["id"],
            ["submitted_from_device"] = transaction["submitted_from_device"], ["submitter_transaction_id"] = transaction["submitter_transaction_id"] };

        Tuple<int, string> Commit(string kind, char op, JObject submitted, Dictionary<string, byte[]> parts, int userId, out JObject record, out JObject committed)
        {
            var now = DateTimeOffset.UtcNow.ToString("o");
            var id = (int?)submitted["id"] ?? 0;
            committed = null;
            record = null;
            if (op == 'n')
            {
                record = new JObject { ["id"] = _state.NextId++, ["lock_version"] = 0, ["created_at"] = now };
                Merge(record, submitted, parts, userId);
                if (FormKinds.Contains(kind))
                    record["created_by_user_id"] = userId;
                Records(kind)[(int)record["id"]] = record;
            }
            else
            {
                record = Record(kind, id);
                if (record == null)
                    return Tuple.Create(422, $"Couldn't find {(FormKinds.Contains(kind) ? "BaseForm" : kind)} with 'id'={id}");
                if (submitted["lock_version"] != null && (int)submitted["lock_version"] < ((int?)record["lock_version"] ?? 0))
                    return Tuple.Create(409, "Attempted to update a stale object: " + kind);
                if (op == 'p')
                {
                    var published = (JObject)record.DeepClone();
                    published["id"] = _state.NextId++;
                    published["type"] = "PublishedTemplate";
                    published["draft_template_id"] = id;
                    published["published_version"] = Records(kind).Values.Where(item => (int?)item["draft_template_id"] == id).Count() + 1;
                    published["created_at"] = now;
                    Records(kind)[(int)published["id"]] = published;
                    committed = new JObject { ["id"] = published["id"], ["published_template"] = published.DeepClone() };
                    return null;
                }
                var copy = (JObject)record.DeepClone();
                Merge(copy, submitted, parts, userId);
                copy["lock_version"] = ((int?)record["lock_version"] ?? 0) + 1;
                Records(kind)[id] = record = copy;
                if (op == 'd')
                    _state.Deleted.Add(kind + ":" + id);
            }
            if (kind == "form")
                FillApproval(record);
            record["updated_at"] = now;
            committed = (JObject)record.DeepClone();
            return null;
        }

        // What a server keeps itself from a form's approval sections (its template's sections of section_type 1):
        // the status (field type 22), approver (21) and requester (20) of the last one submitted, else none.
        void FillApproval(JObject form)
        {
            var values = (form["form_sections"] ?? new JArray()).SelectMany(section => section["field_values"] ?? new JArray()).ToList();
            var active = (Record("template", (int?)form["template_id"] ?? 0)?["sections"] ?? new JArray()).Where(section => (int?)section["section_type"] == 1)
                .OrderBy(section => (int?)section["order"] ?? 0)
                .Select(section => (section["fields"] ?? new JArray()).ToLookup(field => (int?)field["field_type"], field => values.FirstOrDefault(value => (int?)value["field_id"] == (int?)field["id"])))
                .LastOrDefault(fields => !string.IsNullOrWhiteSpace((string)fields[22].FirstOrDefault()?["value"]) && !"NOT_SUBMITTED".Equals((string)fields[22].First()["value"], StringComparison.OrdinalIgnoreCase));
            form["approval_status"] = ((string)active?[22].First()["value"])?.ToLowerInvariant();
            form["approval_approver_id"] = active?[21].FirstOrDefault()?["user_id"];
            form["approval_requester_id"] = active?[20].FirstOrDefault()?["user_id"];
        }

        // Rails-style nested attributes, as CompareProps writes them: "x_attributes" holds one child object or
        // {"0":{...},"1":{...}} for a container; "_destroy" removes a child; a child without an id is new.
        // A new child naming an attachment (multipart part or uploaded md5) becomes a stored file.
        void Merge(JObject target, JObject submitted, Dictionary<string, byte[]> parts, int userId)
        {
            foreach (var property in submitted.Properties())
            {
                if (property.Name == "id" || property.Name == "_destroy")
                    continue;
                var nested = property.Value as JObject;
                if (!property.Name.EndsWith("_attributes") || nested == null)
                {
                    target[property.Name] = property.Value.DeepClone();
                    continue;
                }
                var key = property.Name.Substring(0, property.Name.Length - "_attributes".Length);
                // an empty container ({}) changes nothing
                if (!nested.Properties().Any())
                    continue;
                if (nested.Properties().All(item => int.TryParse(item.Name, out _)))
                {
                    var list = target[key] as JArray;
                    if (list == null)
                        target[key] = list = new JArray();
                    foreach (var child in nested.Properties().Select(item => item.Value).OfType<JObject>())
                    {
                        var childId = (int?)child["id"] ?? 0;
                        var held = childId > 0 ? list.OfType<JObject>().FirstOrDefault(item => (int?)item["id"] == childId) : null;
                        if (child["_destroy"] != null && (string)child["_destroy"] != "0" && (string)child["_destroy"] != "False")
                        {
                            held?.Remove();
                            continue;
                        }
                        if (held == null)
                            list.Add(held = new JObject { ["id"] = _state.NextId++ });
                        MergeChild(held, child, parts, userId);
                    }
                }
                else
                {
                    var held = target[key] as JObject;
                    var childId = (int?)nested["id"] ?? 0;
                    if (held == null || childId <= 0 || (int?)held["id"] != childId)
                        target[key] = held = new JObject { ["id"] = _state.NextId++ };
                    MergeChild(held, nested, parts, userId);
                }
            }
        }

        void MergeChild(JObject held, JObject child, Dictionary<string, byte[]> parts, int userId)
        {
            Merge(held, child, parts, userId);
            var id = (int)held["id"];
            var attachment = (string)held["attachment_name"];
            var md5 = (string)held["data_md5"];
            if (_state.Files.ContainsKey(id) || (attachment == null && md5 == null))
                return;
            if (attachment != null && parts.TryGetValue(attachment, out var bytes))
                md5 = PutBlob(bytes);
            if (md5 == null || !System.IO.File.Exists(BlobPath(md5.ToLowerInvariant())))
                return;
            _state.Files[id] = new StoredFile { Id = id, Md5 = md5.ToLowerInvariant(), Name = (string)held["name"], ContentType = (string)held["content_type"] };
            held["data_md5"] = md5.ToLowerInvariant();
            held["content_length"] = new FileInfo(BlobPath(md5.ToLowerInvariant())).Length;
            if (((int?)held["user_id"] ?? 0) == 0)
                held["user_id"] = userId;
        }

        JObject AddTransaction(int userId, int type, int? projectId, string device, int submitterId, JObject sent, string clientIp,
            string status, string committed, int errorCode, string error, string newsFeed)
        {
            var now = DateTimeOffset.UtcNow.ToString("o");
            var transaction = new JObject
            {
                ["id"] = _state.NextTransactionId++, ["transaction_type"] = type, ["status"] = status, ["project_id"] = projectId,
                ["core"] = projectId == null, ["user_id"] = userId, ["submitted_from_device"] = device, ["submitter_transaction_id"] = submitterId,
                ["client_platform_info"] = (string)sent?["client_platform_info"], ["location"] = sent?["location"]?.DeepClone(), ["client_ip_address"] = clientIp,
                ["created_at"] = now, ["updated_at"] = now, ["committed"] = committed, ["error_code"] = errorCode, ["error"] = error,
                ["news_feed_message"] = newsFeed
            };
            _state.Transactions.Add(transaction);
            return transaction;
        }

        // "Who did what: to which record", the "title: detail" shape DbTransaction splits for the news feed.
        string NewsFeed(int userId, string op, string kind, JObject record)
        {
            var who = (string)Record("user", userId)?["name"] ?? "Someone";
            var verb = op == "n" ? "created" : op == "d" ? "deleted" : op == "p" ? "published" : "updated";
            var title = (string)record?["name"] ?? (string)record?["title"] ?? (string)record?["subject"] ?? ("#" + record?["id"]);
            return $"{who} {verb} {(kind == "report" ? "punch list" : kind.Replace('_', ' '))}: {title}";
        }

        #endregion
    }
}
