/*
 * Runs the built service as a background daemon for the tests and gives them ways to reach it. The
 * constructor deletes the database, launches the daemon with a per-instance lock file, and then
 * polls the REST endpoint until it answers. Tests call the REST side through Get and Send on the
 * shared HttpClient, and seed rows straight into the database with WithDatabase. Dispose reads the
 * daemon's process id from the lock file and ends it. ServiceCollection ties this fixture to the
 * "service" collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SmartConnect.Tests
{
    /// <summary>
    /// Starts the built service as the README does (MONO_IOMAP=all mono-service) once for all
    /// tests of the collection, and stops it with SIGTERM at the end.
    /// </summary>
    public class RunningService : IDisposable
    {
        /// <summary>
        /// Base address of the REST endpoint; Get, Send and the start-up poll append a resource
        /// path such as "ContainmentLine".
        /// </summary>
        public const string Rest = "http://localhost:55963/CTI_SmartConnectService/RestService/";
        /// <summary>
        /// Declared before ServiceDir on purpose: static initializers run in textual order, so
        /// ServiceDir would otherwise see a null root.
        /// </summary>
        public static readonly string RepoRoot = FindRepoRoot();
        public static readonly string ServiceDir = Path.Combine(RepoRoot, "003_SmartConnectService", "bin", "Release", "net48");
        public static readonly string DataFolder = "/usr/share/EVNENIA.JP/光CTIスマートコネクトサービス";

        /// <summary>
        /// A fresh Guid per fixture instance keeps runs from sharing a lock file; mono-service
        /// writes the daemon's process id into it, and Dispose reads it back.
        /// </summary>
        readonly string lockFile = Path.Combine(Path.GetTempPath(), "scs-test-" + Guid.NewGuid().ToString("N") + ".lock");
        public readonly HttpClient Http = new HttpClient();

        public RunningService()
        {
            // Each run starts from an empty database, which the service creates at start.
            File.Delete(Path.Combine(DataFolder, "cti_scs.db"));
            // -l names the lock file and -d the directory the service is loaded from;
            // UseShellExecute must be false for EnvironmentVariables to apply.
            var start = new ProcessStartInfo("mono-service", "-l:" + lockFile + " -d:" + ServiceDir + " SmartConnectService.exe") { UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process.Start(start).WaitForExit();
            // Once this deadline passes, the exception filter turns false, so the last request
            // failure leaves the constructor and the collection fails.
            var until = DateTime.Now.AddSeconds(60);
            while (true)
            {
                try
                {
                    // WaitForExit above only covers the launcher, so the service counts as ready
                    // when this request succeeds, not before.
                    Http.GetStringAsync(Rest + "ContainmentLine").Wait();
                    return;
                }
                catch when (DateTime.Now < until)
                {
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Seeds the service's database on a fresh thread: after a WSHttpBinding call Mono leaves a
        /// completed TransactionScope on the calling thread, which EF's Open then trips over.
        /// </summary>
        public static void WithDatabase(Action<SmartConnectService.Model_SCS> work)
        {
            // Written on the worker thread and read only after Join, so the exception is seen once
            // the thread has finished.
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var db = SmartConnectService.Service.OpenDatabase())
                    {
                        work(db);
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                // Wrapping keeps the original exception and its stack trace as the inner
                // exception.
                throw new AggregateException(failure);
            }
        }

        /// <summary>
        /// Blocks on Result; the body must be valid JSON, or JToken.Parse throws.
        /// </summary>
        public JToken Get(string path) => JToken.Parse(Http.GetStringAsync(Rest + path).Result);

        public JObject Send(string method, string path, string json)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), Rest + path);
            if (json != null)
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            // Any status code is accepted here; the body is parsed as a JSON object either way, so
            // error replies must also be objects.
            var response = Http.SendAsync(request).Result;
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        public void Dispose()
        {
            // With no lock file the daemon never started, so there is nothing to stop.
            if (File.Exists(lockFile))
            {
                Process.Start("kill", File.ReadAllText(lockFile).Trim()).WaitForExit();
                // Gives the daemon a second to shut down before the next run deletes its database.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Walks up from the test binary folder to the folder holding SmartConnect.sln; if none is
        /// found, Parent becomes null past the root and the loop throws NullReferenceException.
        /// </summary>
        static string FindRepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "SmartConnect.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    /// <summary>
    /// Tests marked [Collection("service")] share the single RunningService instance and run one
    /// after another.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<RunningService>
    {
    }
}
