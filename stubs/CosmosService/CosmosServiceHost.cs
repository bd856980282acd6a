// Stand-in for the cloud service: an HttpListener on 127.0.0.1 answering the external API's
// routes that the program calls (under .../v3/), from what CosmosStore holds, and the licence
// server's routes (under .../licensing/), which always refuse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CosmosService
{
    public class CosmosServiceHost : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly CosmosStore _store = new CosmosStore();
        private Task _loop;

        public CosmosServiceHost(int port)
        {
            Port = port;
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
        }

        public int Port { get; }

        public string BaseUrl { get; }

        public void Start()
        {
            _listener.Start();
            _loop = Task.Run(Listen);
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var answer = new Answer();
            try
            {
                byte[] body;
                using (var memory = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(memory);
                    body = memory.ToArray();
                }
                lock (_store.Lock)
                    answer = Route(context.Request, body);
            }
            catch (JsonException ex)
            {
                answer = Answer.Error(400, "The body is no valid JSON: " + ex.Message);
            }
            catch (Exception ex)
            {
                answer = Answer.Error(500, ex.Message);
            }
            try
            {
                context.Response.StatusCode = answer.Status;
                context.Response.ContentType = answer.ContentType;
                context.Response.ContentLength64 = answer.Body.Length;
                context.Response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        private Answer Route(HttpListenerRequest request, byte[] body)
        {
            string method = request.HttpMethod.ToUpperInvariant();
            string[] path = request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();

            // the licence server: every activation, renewal and validity check is refused
            if (path.Any(p => p.Equals("licensing", StringComparison.OrdinalIgnoreCase)))
                return Answer.Error(402, "No licence is granted: this is a local stand-in of the licence server.");

            int blobs = Array.FindIndex(path, p => p.Equals("blobs", StringComparison.OrdinalIgnoreCase));
            if (blobs >= 0 && path.Length == blobs + 2 && Guid.TryParse(path[blobs + 1], out Guid blobId))
                return Blob(method, blobId, body);

            int v3 = Array.FindIndex(path, p => p.Equals("v3", StringComparison.OrdinalIgnoreCase));
            if (v3 < 0)
                return Answer.Error(404, "No such route.");
            string authorization = request.Headers["Authorization"];
            // Only the form of the Authorization header is checked here: any value that starts
            // with "Bearer " and has at least one character after it passes, the token itself is
            // never verified, and every request is then handled as the user "local".
            if (string.IsNullOrEmpty(authorization) || !authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) || authorization.Length <= 7)
                return Answer.Error(401, "Not signed in.");
            string user = "local";
            string[] r = path.Skip(v3 + 1).ToArray();
            var q = request.QueryString;

            if (r.Length == 1 && Is(r[0], "products"))
            {
                if (method == "GET")
                    return Answer.Json(200, _store.GetCountryProducts(q["countryCode"]));
                if (method == "POST")
                {
                    _store.AddProducts(null, q["countryCode"], Parse(body));
                    return Answer.Json(201, new JObject());
                }
            }
            if (r.Length == 1 && Is(r[0], "sites"))
            {
                if (method == "GET")
                    return Answer.Json(200, _store.SiteList(Values(q, "siteTypes"), Values(q, "products"), Bool(q["includeDeleted"]) ?? false));
                if (method == "POST")
                {
                    _store.AddSites(Parse(body));
                    return Answer.Json(201, new JObject());
                }
            }
            if (r.Length == 1 && Guid.TryParse(r[0], out Guid oneSite) && method == "GET")
                return Found(_store.FindSite(oneSite));
            if (r.Length == 1 && Is(r[0], "supportTicket") && method == "POST")
                return Answer.Json(201, new JObject { ["ticketId"] = Guid.NewGuid().ToString("N").Substring(0, 8) });
            if (r.Length < 2 || !Guid.TryParse(r[0], out Guid siteId))
                return Answer.Error(404, "No such route.");
            if (r.Length == 3 && Is(r[1], "config"))
            {
                if (method == "GET")
                    return Found(_store.SiteConfig(siteId, r[2]));
                if (method == "PUT" || method == "POST")
                {
                    _store.SetSiteConfig(siteId, r[2], Object(body));
                    return Answer.Empty(204);
                }
            }

            if (r.Length == 2 && Is(r[1], "products"))
            {
                if (method == "GET")
                {
                    var types = (q.GetValues("productTypes") ?? new string[0]).SelectMany(t => t.Split(',')).Where(t => t.Length > 0).ToList();
                    return Answer.Json(200, _store.GetSiteProducts(r[0], types, Bool(q["includeDeleted"]) ?? false));
                }
                if (method == "POST")
                {
                    _store.AddProducts(r[0], null, Parse(body));
                    return Answer.Json(201, new JObject());
                }
            }
            if (r.Length == 3 && Is(r[1], "avm") && Is(r[2], "domains"))
            {
                if (method == "GET")
                    return Answer.Json(200, _store.AvmDomains(siteId));
                if (method == "POST")
                    return Answer.Json(201, _store.AddAvmDomain(siteId, Object(body)));
            }
            if (r.Length == 3 && Is(r[1], "avm") && Is(r[2], "jobs"))
            {
                if (method == "GET")
                    return Answer.Json(200, _store.AvmJobs(siteId));
                if (method == "POST")
                {
                    JObject created = _store.AddAvmJob(siteId, Object(body), user);
                    return created != null ? Answer.Json(201, created) : Answer.Error(400, "The domain is not on this site.");
                }
            }
            if (r.Length == 2 && Is(r[1], "planList") && method == "GET")
                return Answer.Json(200, _store.PlanList(siteId, Date(q["modifiedSince"]), q["nameFilter"], Bool(q["includeFired"]) ?? false, Bool(q["includeDeleted"]) ?? false, Int(q["limit"])));
            if (r.Length == 2 && Is(r[1], "plans") && method == "POST")
                return Answer.Json(201, _store.CreatePlan(siteId, Object(body), user));
            if (r.Length == 4 && Is(r[1], "plans") && Is(r[2], "id") && Is(r[3], "byName") && method == "GET")
                return Found(_store.PlanIdByName(siteId, q["name"] ?? q["planName"]));
            if (r.Length == 4 && Is(r[1], "holes") && Is(r[3], "holeMeasurements") && method == "GET" && Guid.TryParse(r[2], out Guid holeId))
                return Answer.Json(200, _store.Measurements(m => (Guid)m["siteId"] == siteId && (Guid)m["holeId"] == holeId, Date(q["receivedSince"]), q["propertyFilter"]));

            if (!Is(r[1], "plans") || r.Length < 3 || !Guid.TryParse(r[2], out Guid planId))
                return Answer.Error(404, "No such route.");
            JObject plan = _store.FindPlan(siteId, planId);
            if (plan == null)
                return Answer.Error(404, "No plan " + planId + " on site " + siteId + ".");
            string action = r.Length > 3 ? r[3] : "";

            switch (method + " " + action.ToLowerInvariant() + (r.Length > 4 ? "/" + string.Join("/", r.Skip(4)).ToLowerInvariant() : ""))
            {
                case "GET ":
                    return Answer.Json(200, _store.PlanWithHoles(plan, Bool(q["includeHoles"]) ?? true));
                case "PUT ":
                    var updated = _store.UpdatePlan(planId, Object(body), user);
                    return Answer.Json(200, updated);
                case "DELETE ":
                    _store.SetDeleted(plan, true, user);
                    return Answer.Empty(204);
                case "POST undelete":
                    _store.SetDeleted(plan, false, user);
                    return Answer.Empty(204);
                case "POST fire":
                    _store.SetFired(plan, Object(body) ?? new JObject(), user);
                    return Answer.Empty(204);
                case "POST unfire":
                    _store.SetFired(plan, null, user);
                    return Answer.Empty(204);
                case "GET isready":
                    // CosmosStore only ever sets isUpdating to false, when a plan is created, so
                    // any plan found here answers that it is ready.
                    return Answer.Json(200, new JObject { ["isReady"] = !(bool)plan["isUpdating"] });
                case "GET holes":
                    return Answer.Json(200, new JObject { ["holes"] = new JArray(_store.Holes(plan, Bool(q["includeDeletedHoles"]) ?? false, Date(q["modifiedSince"]))) });
                case "DELETE holes":
                    _store.DeleteHoles(plan, Object(body));
                    return Answer.Empty(204);
                case "GET holelist":
                    return Answer.Json(200, new JObject
                    {
                        ["holes"] = new JArray(_store.Holes(plan, Bool(q["includeDeleted"]) ?? false, null)
                            .Select(h => new JObject { ["id"] = h["id"], ["name"] = h["name"], ["ring"] = h["ring"], ["isDeleted"] = h["isDeleted"] }))
                    });
                case "POST renameholes":
                    _store.RenameHoles(plan, CosmosStore.Value(Object(body), "holeRenames") as JObject);
                    return Answer.Empty(204);
                case "POST moveholes":
                    return _store.MoveHoles(plan, Object(body)) ? Answer.Empty(204) : Answer.Error(400, "The destination plan is not on this site.");
                case "POST notes":
                    JObject note = Object(body);
                    if (string.IsNullOrEmpty((string)CosmosStore.Value(note, "note")))
                        return Answer.Error(400, "The note is required.");
                    return Answer.Json(201, _store.AddNote(plan, note, user));
                case "GET notes":
                    return Answer.Json(200, _store.Notes(plan, Bool(q["includeDeleted"]) ?? false, Date(q["receivedSince"])));
                case "GET holemeasurements":
                    return Answer.Json(200, _store.Measurements(m => (Guid)m["planId"] == planId, Date(q["receivedSince"]), q["propertyFilter"]));
                case "POST holemeasurements":
                    return _store.AddMeasurements(plan, Object(body), user) ? Answer.Empty(204) : Answer.Error(400, "A measurement names no hole of the plan.");
                case "GET deckmeasurements":
                    return Answer.Json(200, _store.Measurements(m => (Guid)m["planId"] == planId, Date(q["receivedSince"]), q["propertyFilter"], true));
                case "POST deckmeasurements":
                    return _store.AddMeasurements(plan, Object(body), user, true) ? Answer.Empty(204) : Answer.Error(400, "A measurement names no hole of the plan.");
                case "GET drilldata":
                    return Answer.Json(200, new JObject { ["drillData"] = CosmosStore.Value(plan, "drillData") ?? new JArray() });
                case "POST drilldata":
                    _store.AddPlanRecords(plan, "drillData", Object(body));
                    return Answer.Empty(204);
                case "POST actualdecks":
                    _store.AddPlanRecords(plan, "actualDecks", Object(body));
                    return Answer.Empty(204);
                case "GET actualdecks":
                    return Answer.Json(200, new JObject { ["actualDecks"] = CosmosStore.Value(plan, "actualDecks") ?? new JArray() });
                case "PUT surfacetieup":
                    plan["surfaceTieUp"] = Object(body);
                    return Answer.Empty(204);
                case "GET surfacetieup":
                    return Found(CosmosStore.Value(plan, "surfaceTieUp") as JObject);
                case "POST files/helix/upload":
                    JObject slot = Object(body);
                    // The upload address this answer hands out is this host's own blobs route, so
                    // the file's bytes come back to Blob below. The x-ms-blob-type header that the
                    // answer asks for is never read there.
                    return Answer.Json(200, _store.AddUploadSlot(plan, (string)CosmosStore.Value(slot, "helixFileType"), BaseUrl + "blobs/", user));
                case "POST files/helix/list":
                    return Answer.Json(200, _store.Files(plan, q["helixFileType"]));
            }
            return Answer.Error(404, "No such route.");
        }

        private Answer Blob(string method, Guid id, byte[] body)
        {
            if (method == "PUT")
                return _store.PutBlob(id, body) ? Answer.Empty(201) : Answer.Error(404, "No upload was asked for at this address.");
            if (method == "GET")
            {
                byte[] data = _store.GetBlob(id);
                return data == null ? Answer.Error(404, "No such file.") : new Answer { Status = 200, ContentType = "application/octet-stream", Body = data };
            }
            return Answer.Error(405, "Only PUT and GET.");
        }

        private static Answer Found(JObject value)
        {
            return value == null ? Answer.Error(404, "Not found.") : Answer.Json(200, value);
        }

        private static bool Is(string segment, string name) => segment.Equals(name, StringComparison.OrdinalIgnoreCase);

        private static JToken Parse(byte[] body)
        {
            string text = Encoding.UTF8.GetString(body);
            return string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text);
        }

        private static JObject Object(byte[] body) => Parse(body) as JObject;

        private static List<string> Values(System.Collections.Specialized.NameValueCollection q, string name)
        {
            return (q.GetValues(name) ?? new string[0]).SelectMany(t => t.Split(',')).Where(t => t.Length > 0).ToList();
        }

        private static bool? Bool(string text) => bool.TryParse(text, out bool value) ? value : (bool?)null;

        private static int? Int(string text) => int.TryParse(text, out int value) ? value : (int?)null;

        private static DateTime? Date(string text)
        {
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime value)
                ? value : (DateTime?)null;
        }

        private class Answer
        {
            public int Status = 204;
            public string ContentType = "application/json";
            public byte[] Body = new byte[0];

            public static Answer Json(int status, JToken value)
            {
                return new Answer { Status = status, Body = Encoding.UTF8.GetBytes(value.ToString(Formatting.None)) };
            }

            public static Answer Empty(int status) => new Answer { Status = status };

            public static Answer Error(int status, string message) => Json(status, new JObject { ["message"] = message });
        }
    }
}
