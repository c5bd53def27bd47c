/*
 * Tests the automatic backup rule in two ways. The first calls the rule directly: days are a
 * string of weekday characters, the start time matches to the minute with or without a leading
 * zero, and the 手動 mode never matches. The second saves settings through the running service's
 * DataBackup API and polls for a copy named by date and minute.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using SmartConnectService;
using Xunit;

namespace SmartConnect.Tests
{
    [Collection("service")]
    public class AutoBackupTests
    {
        readonly RunningService service;

        public AutoBackupTests(RunningService service)
        {
            this.service = service;
        }

        [Fact]
        public void TheRulePicksTheSavedDaysAndMinute()
        {
            var wednesday = new DateTime(2026, 12, 16, 9, 30, 40);
            var 設定 = new データバックアップ { バックアップモード = "自動", バックアップ曜日 = "月水金", バックアップ開始時刻 = "9:30" };
            Assert.True(自動バックアップ.実行時刻(設定, wednesday));
            Assert.False(自動バックアップ.実行時刻(設定, wednesday.AddMinutes(1)));
            Assert.False(自動バックアップ.実行時刻(設定, wednesday.AddDays(1)));
            設定.バックアップ開始時刻 = "09:30";
            Assert.True(自動バックアップ.実行時刻(設定, wednesday));
            設定.バックアップ曜日 = "日";
            // Four days after the Wednesday is a Sunday, the one day the single-character list now
            // names.
            Assert.True(自動バックアップ.実行時刻(設定, wednesday.AddDays(4)));
            Assert.False(自動バックアップ.実行時刻(設定, wednesday));
            設定.バックアップ曜日 = "日月火水木金土";
            設定.バックアップモード = "手動";
            Assert.False(自動バックアップ.実行時刻(設定, wednesday));
        }

        [Fact]
        public void TheStartedServiceCopiesTheDatabaseAtTheSavedMinute()
        {
            var folder = Path.Combine(Path.GetTempPath(), "scs-backup-" + Guid.NewGuid().ToString("N"));
            // When fewer than 20 seconds of the minute remain, this sleeps into the next one so
            // the saved HH:mm lasts through the poll. For example, at :45 it sleeps 16 s, to :01.
            if (DateTime.Now.Second > 40)
            {
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            }
            var now = DateTime.Now;
            var body = new JObject
            {
                ["バックアップモード"] = "自動",
                ["バックアップ曜日"] = "日月火水木金土"[(int)now.DayOfWeek].ToString(),
                ["バックアップ開始時刻"] = now.ToString("HH:mm"),
                ["自動バックアップ先フォルダパス"] = folder,
            }.ToString();
            var saved = service.Get("DataBackup").Any() ? service.Send("PUT", "DataBackup/1", body) : service.Send("POST", "DataBackup", body);
            Assert.Equal("True", (string)saved["result"]);

            var copy = Path.Combine(folder, "cti_scs_" + now.ToString("yyyyMMdd_HHmm") + ".db");
            var until = DateTime.Now.AddSeconds(40);
            while (!File.Exists(copy) && DateTime.Now < until)
            {
                Thread.Sleep(500);
            }
            Assert.True(File.Exists(copy));
            Thread.Sleep(500);
            // An SQLite database file begins with the header text "SQLite format 3", and these are
            // its first 15 bytes.
            Assert.StartsWith("SQLite format 3", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(copy), 0, 15));
            Directory.Delete(folder, true);
        }
    }
}
