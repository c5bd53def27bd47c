/*
 * Tests the SOAP endpoint of the running service through the SCS_ServiceClient proxy. Each test
 * builds its own proxy, writes data through an operation or seeds it with
 * RunningService.WithDatabase, reads it back, checks it, and closes the proxy. Fresh Guid-based
 * values let each test find its own rows among rows left by other tests. The write operations take
 * a rows JSON string and a deleted-rows JSON string and answer an empty string on success, while
 * (null, null) reads.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WpfSmartConnect.ServiceReference2;
using Xunit;

namespace SmartConnect.Tests
{
    [Collection("service")]
    public class ScsServiceTests
    {
        /// <summary>The proxy as the desktop client makes it: wsHttpBinding with security None, the address from SvrAddr.</summary>
        static SCS_ServiceClient Client()
        {
            // The quotas are raised to int.MaxValue so that large replies, such as whole-table
            // reads, are not cut off by the binding's defaults.
            var binding = new WSHttpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return new SCS_ServiceClient(binding, new EndpointAddress("http://localhost:55963/CTI_SmartConnectService/SCS_Service/"));
        }

        /// <summary>
        /// The fixture parameter only makes xUnit start the service first; it is not used.
        /// </summary>
        public ScsServiceTests(RunningService service)
        {
        }

        [Fact]
        public void VersionAndSettingsWriteThenRead()
        {
            var client = Client();
            Assert.False(string.IsNullOrEmpty(client.バージョン()));

            // The Guid-based hash makes the number unique per run, so Single below matches only
            // the row written here.
            var tel = "06" + Guid.NewGuid().GetHashCode();
            var rows = new JArray(new JObject { ["回線No"] = 0, ["着信TEL"] = tel, ["種別"] = "FAX" });
            Assert.Equal("", client.収容回線(rows.ToString(), "[]"));
            // Both arguments null makes the operation a read, returning every row as a JSON array.
            var read = JArray.Parse(client.収容回線(null, null));
            Assert.Equal("FAX", (string)read.Single(x => (string)x["着信TEL"] == tel)["種別"]);
            client.Close();
        }

        /// <summary>
        /// The login reads ユーザー管理; the notification-target screens send (rows, deleted rows).
        /// </summary>
        [Theory]
        [InlineData("ユーザー管理", "ユーザー名")]
        [InlineData("通知先メールアドレス", "メールアドレス")]
        [InlineData("通知先LINEアクセストークン", "アクセストークン")]
        public void ScreenSendsRowsAndDeletedRows(string operation, string field)
        {
            var client = Client();
            // Reflection finds the (string, string) overload by operation name, so one test body
            // covers all three screens.
            Func<string, string, string> call = (json, deleted) => (string)typeof(SCS_ServiceClient).GetMethod(operation, new[] { typeof(string), typeof(string) }).Invoke(client, new object[] { json, deleted });
            var value = Guid.NewGuid().ToString("N");
            Assert.Equal("", call(new JArray(new JObject { ["ID"] = 0, ["有効"] = "True", [field] = value }).ToString(), "[]"));
            // The row as the service returns it is what gets sent back later as a deleted row.
            var row = JArray.Parse(call(null, null)).Single(x => (string)x[field] == value);

            // Empty rows with one deleted row; the next read must no longer contain the value.
            Assert.Equal("", call("[]", new JArray(row).ToString()));
            Assert.DoesNotContain(JArray.Parse(call(null, null)), x => (string)x[field] == value);
            client.Close();
        }

        [Fact]
        public void WriteWithBadJsonAnswersTheMessage()
        {
            var client = Client();
            // Malformed rows JSON must produce a non-empty message, not the empty success reply,
            // and the message must not be a "result" object.
            var answer = client.収容回線("{not json", "[]");
            Assert.False(string.IsNullOrEmpty(answer));
            Assert.DoesNotContain("\"result\"", answer);
            client.Close();
        }

        [Fact]
        public void ReceivedCallsWithTopAndFilters()
        {
            var tag = Guid.NewGuid().GetHashCode().ToString();
            // Both records share the tag but differ in prefix, so the 相手TEL filter must keep mine
            // and drop other.
            var mine = new SmartConnectService.着信記録 { 着信日時 = "2025年05月01日 10時00分00秒", 相手TEL = "07" + tag };
            var other = new SmartConnectService.着信記録 { 着信日時 = "2025年05月02日 10時00分00秒", 相手TEL = "08" + tag };
            RunningService.WithDatabase(db =>
            {
                db.着信記録.AddRange(new[] { mine, other });
                db.SaveChanges();
            });
            var client = Client();
            // SaveChanges has filled in mine.ID, which lets the single match be checked by key.
            var found = JArray.Parse(client.着信記録(50, true, 0, new[] { mine.相手TEL }, null));
            Assert.Equal(mine.ID, (long)found.Single()["ID"]);

            mine.ステータス = "折り返し済";
            // The changed record goes in as serialized JSON in the last argument; the following
            // filtered read confirms the new status.
            Assert.Equal("", client.着信記録(0, true, 0, null, JsonConvert.SerializeObject(new[] { mine })));
            Assert.Equal("折り返し済", (string)JArray.Parse(client.着信記録(50, true, 0, new[] { mine.相手TEL }, null)).Single()["ステータス"]);
            client.Close();
        }

        [Fact]
        public void GetStreamReturnsTheDatabaseFile()
        {
            var client = Client();
            var copy = new MemoryStream();
            using (var stream = client.GetStream("cti_scs.db"))
            {
                stream.CopyTo(copy);
            }
            client.Close();
            // The streamed bytes must equal the file on disk exactly.
            Assert.Equal(File.ReadAllBytes(Path.Combine(RunningService.DataFolder, "cti_scs.db")), copy.ToArray());
        }

        [Fact]
        public void LicenceTrio()
        {
            var client = Client();
            // The fixture starts from a new database, so the licence is still 体験版.
            Assert.Equal("体験版", client.ライセンス());
            var code = client.認証アクセスコード();
            // Five groups of four uppercase hex digits; the second call must return the same code.
            Assert.Matches("^[0-9A-F]{4}(-[0-9A-F]{4}){4}$", code);
            Assert.Equal(code, client.認証アクセスコード());

            // Three strings: the trial start time, the days left, and "false"; a new database
            // gives 30 days.
            var trial = client.体験モード残日数();
            Assert.Equal(3, trial.Length);
            Assert.Equal("30", trial[1]);
            Assert.Equal("false", trial[2]);

            void SetStart(DateTime start) => RunningService.WithDatabase(db =>
            {
                // The trial start is held as formatted text in 最終マイグレーション日時 of row ID 1.
                db.オンラインアクティベーション.Single(x => x.ID == 1).最終マイグレーション日時 = start.ToString("yyyy年MM月dd日 HH時mm分ss秒");
                db.SaveChanges();
            });
            // The start was written when the fixture created the database, so its date is today.
            Assert.Equal(DateTime.Today, DateTime.ParseExact(trial[0], "yyyy年MM月dd日 HH時mm分ss秒", null).Date);
            try
            {
                SetStart(DateTime.Now.AddDays(-10));
                // Start 10 days back gives 30 - 10 = 20; 45 days back gives "0", so the count
                // stops at zero instead of going negative.
                Assert.Equal("20", client.体験モード残日数()[1]);
                SetStart(DateTime.Now.AddDays(-45));
                Assert.Equal("0", client.体験モード残日数()[1]);
            }
            finally
            {
                // Puts the original start back so later tests still see a full trial.
                RunningService.WithDatabase(db =>
                {
                    db.オンラインアクティベーション.Single(x => x.ID == 1).最終マイグレーション日時 = trial[0];
                    db.SaveChanges();
                });
            }
            client.Close();
        }
    }
}
