/*
 * Drives the service's duplex callback channel over net.tcp. DuplexHost opens one ServiceHost per
 * test class, and clients are built on the desktop client's contract with a RecordingCallback that
 * queues every push as a '|'-joined string. The tests watch registration through the
 * ConnectedClient REST read. A change appears there only after a delay, so WaitFor polls for up to
 * ten seconds. They cover register, a liveness push and unregister, and a client whose channel is
 * aborted being dropped once 生存確認 runs.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using SmartConnectService;
using WpfSmartConnect.ServiceReference1;
using Xunit;

namespace SmartConnect.Tests
{
    /// <summary>The client's callback side: records what the service pushes.</summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class RecordingCallback : IDuplexServiceCallback
    {
        /// <summary>
        /// Filled from the service's callback calls, which ConcurrencyMode.Multiple lets arrive at
        /// the same time, so a thread-safe collection holds them.
        /// </summary>
        public readonly BlockingCollection<string> Received = new BlockingCollection<string>();

        public void SendData(string title, string msg) => Received.Add("SendData|" + title + "|" + msg);

        /// <summary>
        /// Joins the method name and every argument with '|', so a test can compare a whole push
        /// with one string.
        /// </summary>
        public void Notify_CommandCall(string tyakusin_nichiji, string from, string to, long kokyaku_id, string kokyaku_name, string tantou_name, string syubetsu)
            => Received.Add(string.Join("|", "Notify_CommandCall", tyakusin_nichiji, from, to, kokyaku_id, kokyaku_name, tantou_name, syubetsu));

        public void Notify_URLCall(string tyakusin_nichiji, string from, string to, long kokyaku_id, string kokyaku_name, string tantou_name, string syubetsu)
            => Received.Add(string.Join("|", "Notify_URLCall", tyakusin_nichiji, from, to, kokyaku_id, kokyaku_name, tantou_name, syubetsu));

        /// <summary>
        /// Waits up to ten seconds for the next push and returns null if none came, which a
        /// following Assert.Equal then reports.
        /// </summary>
        public string Next() => Received.TryTake(out var item, 10000) ? item : null;
    }

    /// <summary>
    /// Hosts the service's DuplexService over net.tcp on loopback (Mono has no WSDualHttpBinding),
    /// with clients made on the desktop client's own contract.
    /// </summary>
    public class DuplexHost : IDisposable
    {
        /// <summary>
        /// The host and every client factory use this one fixed address.
        /// </summary>
        public const string Address = "net.tcp://localhost:55964/DuplexService/";
        readonly ServiceHost host = new ServiceHost(typeof(DuplexService));

        public DuplexHost()
        {
            // SecurityMode.None here must match the binding that Client gives the channel
            // factories.
            host.AddServiceEndpoint(typeof(SmartConnectService.IDuplexService), new NetTcpBinding(SecurityMode.None), Address);
            host.Open();
        }

        /// <summary>
        /// Each call makes a new factory bound to the given callback; the caller must Close or
        /// Abort it.
        /// </summary>
        public static DuplexChannelFactory<WpfSmartConnect.ServiceReference1.IDuplexService> Client(RecordingCallback callback)
            => new DuplexChannelFactory<WpfSmartConnect.ServiceReference1.IDuplexService>(new InstanceContext(callback), new NetTcpBinding(SecurityMode.None), Address);

        public void Dispose() => host.Close();
    }

    [Collection("service")]
    public class DuplexServiceTests : IClassFixture<DuplexHost>
    {
        readonly RunningService service;

        /// <summary>
        /// The host parameter is not kept; asking for it makes xUnit open the DuplexHost before
        /// these tests run.
        /// </summary>
        public DuplexServiceTests(RunningService service, DuplexHost host)
        {
            this.service = service;
        }

        /// <summary>
        /// Reads the whole ConnectedClient list on every call, so it reflects the service's current
        /// rows.
        /// </summary>
        bool Shown(string name) => service.Get("ConnectedClient").Any(x => (string)x["クライアント名"] == name);

        static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < until)
            {
                Thread.Sleep(100);
            }
            // Checks the condition once more after the loop, so a timeout fails the test instead
            // of passing silently.
            Assert.True(condition());
        }

        [Fact]
        public void RegistPingUnRegist()
        {
            var name = "PC-" + Guid.NewGuid().ToString("N") + " [user : test]";
            var callback = new RecordingCallback();
            var factory = DuplexHost.Client(callback);
            var channel = factory.CreateChannel();
            channel.Regist(name);
            WaitFor(() => Shown(name));

            // Called directly on the service type; the recording callback must then get the
            // liveness SendData push.
            DuplexService.生存確認();
            Assert.Equal("SendData|サービスからの通知|クライアント生存確認", callback.Next());

            channel.UnRegist(name);
            WaitFor(() => !Shown(name));
            factory.Close();
        }

        [Fact]
        public void ClientThatWentAwayIsDropped()
        {
            var name = "PC-" + Guid.NewGuid().ToString("N") + " [user : gone]";
            var factory = DuplexHost.Client(new RecordingCallback());
            factory.CreateChannel().Regist(name);
            WaitFor(() => Shown(name));

            // Abort drops the connection without UnRegist. The test expects the row to disappear
            // only after 生存確認 runs, so each poll calls it.
            factory.Abort();
            WaitFor(() =>
            {
                DuplexService.生存確認();
                return !Shown(name);
            });
        }
    }
}
