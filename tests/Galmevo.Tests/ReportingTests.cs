/*
 * Tests the cloud plan client against a local HTTP server that answers one request, and the report
 * sample data generator. It also fills a FastReport template with header and unit parameters and
 * looks up templates by culture. The server records the incoming request on a background task;
 * disposing it waits for that task, so the recorded fields are set before the asserts read them.
 * Tests that change preferences or the report folder restore them in finally blocks.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using FastReport;
using Xunit;

namespace Galmevo.Tests
{
    public class ReportingTests
    {
        /// <summary>
        /// Answers one request on 127.0.0.1 with the given status and body, and hands back what came in.
        /// </summary>
        private sealed class OneShotServer : IDisposable
        {
            /// <summary>
            /// Method, Path, Body and Authorization are written by the serving task and are read
            /// only after Dispose has waited for it.
            /// </summary>
            private readonly HttpListener _listener = new HttpListener();
            public string BaseUrl { get; }
            public string Method, Path, Body, Authorization;
            private readonly Task _serving;

            public OneShotServer(int status, string answer)
            {
                // Binding to port 0 makes the system assign a free port. The listener is stopped
                // once the number has been read, so HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                BaseUrl = "http://127.0.0.1:" + port + "/api/";
                _listener.Prefixes.Add(BaseUrl);
                _listener.Start();
                // GetContext blocks until one request arrives. The task then records its method,
                // path, Authorization header and UTF-8 body, and answers with the given status and
                // JSON text.
                _serving = Task.Run(() =>
                {
                    var ctx = _listener.GetContext();
                    Method = ctx.Request.HttpMethod;
                    Path = ctx.Request.Url.AbsolutePath;
                    Authorization = ctx.Request.Headers["Authorization"];
                    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        Body = reader.ReadToEnd();
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    ctx.Response.StatusCode = status;
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                });
            }

            public void Dispose()
            {
                // Waits at most 5 seconds for the request to be handled, then closes the listener
                // whether or not a request came.
                _serving.Wait(5000);
                _listener.Close();
            }
        }

        [Fact]
        public async Task CloudClientSendsAPlanAndReadsTheAnswer()
        {
            Guid siteId = Guid.NewGuid(), planId = Guid.NewGuid();
            // The answer uses planId as both id and designUpdateId, and sets hasDuplicateCollars
            // to true.
            using (var server = new OneShotServer(200, "{\"id\":\"" + planId + "\",\"designUpdateId\":\"" + planId + "\",\"hasDuplicateCollars\":true}"))
            {
                var api = new PlanApi(server.BaseUrl);
                api.Configuration.AccessToken = "token-1";

                PlanCreated created = await api.CreatePlanAsync(siteId, new PlanPost { Name = "Bench 12", IsUnderground = false });

                Assert.Equal(planId, created.Id);
                Assert.True(created.HasDuplicateCollars);
                // Calling Dispose here, before the using block ends, guarantees the server task
                // has finished writing the request fields.
                server.Dispose(); // waits until the request has been read
                Assert.Equal("POST", server.Method);
                // The client adds v3/{siteId}/plans to the base URL and sends the access token as
                // a Bearer header.
                Assert.Equal("/api/v3/" + siteId + "/plans", server.Path);
                Assert.Equal("Bearer token-1", server.Authorization);
                Assert.Contains("\"name\":\"Bench 12\"", server.Body);
            }
        }

        [Fact]
        public async Task CloudClientTurnsAServerErrorIntoAnApiException()
        {
            using (var server = new OneShotServer(500, "{\"error\":\"boom\"}"))
            {
                var api = new PlanApi(server.BaseUrl);
                // A 500 answer comes back as an ApiException whose ErrorCode holds the HTTP
                // status, not as a result object.
                var ex = await Assert.ThrowsAsync<ApiException>(() => api.CreatePlanAsync(Guid.NewGuid(), new PlanPost { Name = "x" }));
                Assert.Equal(500, ex.ErrorCode);
            }
        }

        /// <summary>
        /// The blast model (046) is not in the build yet, so the report's data comes from the
        /// sample data generator the report designer uses, one list per report data class.
        /// </summary>
        [Fact]
        public void ReportDataIsFilledPerDataSource()
        {
            var data = new List<ReportDataCollection>();
            // Naming one data class fills only that data source.
            new ReportSampleDataGenerator().GetReportDataSources("RPTSPUGHoleSummary", data);

            var rows = (List<RPTSPUGHoleSummary>)data.Single(d => d.Name == "RPTSPUGHoleSummary").Data;
            Assert.Equal(10, rows.Count);
            Assert.Equal("Hole type 3", rows[3].HoleTypeName);
            Assert.Equal(6, rows[3].NoOfHoles);
        }

        [Fact]
        public void AllDataSourcesSkipASourceWhoseSampleCannotBeMade()
        {
            var data = new List<ReportDataCollection> { new ReportDataCollection("stale", null) };
            // A null name fills every data source. The entry already in the list is gone
            // afterwards, so the list is rebuilt rather than appended to.
            new ReportSampleDataGenerator().GetReportDataSources(null, data);

            var names = data.Select(d => d.Name).ToList();
            Assert.DoesNotContain("stale", names);
            Assert.Contains("RPTSPUGBlastSummary", names);
            Assert.Contains("RPTTunnelScan", names);
            // RPTHole's sample reads a hole image beside the program, which is not there
            Assert.DoesNotContain("RPTHole", names);
            // RPTExplosiveProduct carries no [ReportDataSet]
            Assert.DoesNotContain("RPTExplosiveProduct", names);
        }
            /// <summary>
            /// Creates an empty folder under the temp path with a unique name; the caller deletes
            /// it.
            /// </summary>
            private static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ReportingTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A logger report as the firing summary makes it: the blast's header and the logger rows
        /// are registered, Reporting sets the header and unit parameters, and the stand-in lays the
        /// template out with them.
        /// </summary>
        [Fact]
        public void ReportingFillsTheHeaderParametersOfAPreparedReport()
        {
            TestPreferences.Fresh("ReportingTests");
            string file = Path.Combine(TempFolder(), "Logger.en.frx");
            // Plain bracketed names such as [Title] and [DepthUnit] are report parameters that
            // SetParameters fills. [RPTEBSLogger.x] names are fields of the registered
            // RPTEBSLogger rows.
            File.WriteAllText(file,
                "<Report><ReportPage>" +
                "<ReportTitleBand><TextObject Text=\"[Title] at [MineName], [FiringTime]\"/><TextObject Text=\"depth in [DepthUnit]\"/></ReportTitleBand>" +
                "<DataBand DataSource=\"RPTEBSLogger\"><TextObject Text=\"[RPTEBSLogger.HoleID]: [RPTEBSLogger.Delay] ms\"/></DataBand>" +
                "</ReportPage></Report>");

            var header = new RPTHeader { Title = "Bench 12", MineName = "North pit", FiringTime = "14:30" };
            var rows = new List<RPTEBSLogger>
            {
                new RPTEBSLogger { HoleID = "A1", Delay = RPTEBSLogger.DisplayDelay(0) },
                new RPTEBSLogger { HoleID = "A2", Delay = RPTEBSLogger.DisplayDelay(25.5) },
            };
            var data = new List<ReportDataCollection>
            {
                new ReportDataCollection("RPTHeader", new List<RPTHeader> { header }),
                new ReportDataCollection("RPTEBSLogger", rows),
            };

            var report = new Report();
            report.Load(file);
            // Each list is registered under its collection's name, which the template's DataBand
            // refers to.
            foreach (ReportDataCollection rdc in data)
                report.RegisterData(rdc.Data, rdc.Name);
            // SetParameters reads the header and unit values from the collections, and it runs
            // before Prepare so that the title text picks them up.
            Reporting.Instance.SetParameters(report, data);
            report.Prepare();

            // The page yields one line for the title band, whose two texts are joined by two
            // spaces, then one line per logger row. DisplayDelay gives "0" for 0 and "25.5" for
            // 25.5.
            List<string> lines = report.PreparedPages.Single();
            Assert.Equal("Bench 12 at North pit, 14:30  depth in " + QuateLio.UnitsMgr.UnitStr(QuateLio.UnitType.Depth), lines[0]);
            Assert.Equal(new[] { "A1: 0 ms", "A2: 25.5 ms" }, lines.Skip(1));
        }

        /// <summary>
        /// The user's report folder is searched for the current culture first; its English
        /// template counts only where English may stand in.
        /// </summary>
        [Fact]
        public void ReportTemplateIsLookedUpForTheCultureThenEnglish()
        {
            TestPreferences.Fresh("ReportingTests");
            string folder = TempFolder();
            // Keeps the current report folder and culture, with "en" as the default, so that
            // finally can put them back.
            string reports = Reporting.ReportFolder, culture = PreferenceMgr.UserData.asString("Localization/Culture", "en");
            Reporting.Instance.SetReportFolder(folder);
            PreferenceMgr.UserData.SetValue("Localization/Culture", "de");
            try
            {
                File.WriteAllText(Path.Combine(folder, "Blast.en.frx"), "<Report/>");
                // With the culture set to "de" and only an English template present, the lookup
                // returns an empty string unless English is allowed.
                Assert.Equal("", Reporting.Instance.GetReportFileName("Blast", false));
                Assert.Equal(Path.Combine(folder, "Blast.en.frx"), Reporting.Instance.GetReportFileName("Blast", true));

                File.WriteAllText(Path.Combine(folder, "Blast.de.frx"), "<Report/>");
                // Once a template for the current culture exists, it is chosen ahead of the
                // English one.
                Assert.Equal(Path.Combine(folder, "Blast.de.frx"), Reporting.Instance.GetReportFileName("Blast", true));
            }
            finally
            {
                PreferenceMgr.UserData.SetValue("Localization/Culture", culture);
                Reporting.Instance.SetReportFolder(reports);
                Directory.Delete(folder, true);
            }
        }
    }
}
