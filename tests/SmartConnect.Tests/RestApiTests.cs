/*
 * Runs the same REST checks on every editable group in the Groups table, plus tests for the
 * ConnectedClient and ReceivedCall-Record reads. PostGetPutDelete adapts to how each group keeps
 * its rows: single-row groups are updated at ID 1, the SIP group is emptied first, and the
 * activation group gets a row before its own is added. NonNumericValueAndEmptyBodyAnswerFalse
 * checks that bad keys and empty bodies are answered with "False" and a message. Rows that the
 * reads must see are written directly through RunningService.WithDatabase, and a trigger is used
 * to make a save fail.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SmartConnect.Tests
{
    [Collection("service")]
    public class RestApiTests
    {
        readonly RunningService service;

        public RestApiTests(RunningService service)
        {
            this.service = service;
        }

        // group, key member, a text member, has DELETE, rows: "many", "one" (the definition screens keep
        // row ID 1: POST adds it, PUT changes it), "first" (on an empty table the first saved row, ID 1, is
        // listed) or "hidden1" (the list read hides row ID 1, the trial record)
        public static readonly TheoryData<string, string, string, bool, string> Groups = new TheoryData<string, string, string, bool, string>
        {
            { "SIP-ServerConnection", "ID", "接続先名", true, "first" },
            { "CustomerAddress", "顧客ID", "会社名", true, "many" },
            { "IncomingCall-URL", "ID", "呼出URL", true, "many" },
            { "IncomingCall-Command", "ID", "呼出コマンド", true, "many" },
            { "Notification-LINE-AccessToken", "ID", "アクセストークン", true, "many" },
            { "Notification-Email-Address", "ID", "メールアドレス", true, "many" },
            { "PhoneNumber-SearchSite", "ID", "URL", true, "many" },
            { "MessDef-Mail", "ID", "件名", false, "one" },
            { "MessDef-Line", "ID", "メッセージ", false, "one" },
            { "MessDef-Toast", "ID", "タイトル", false, "one" },
            { "Mail-Account", "ID", "アカウント名", false, "one" },
            { "Online-Activation", "ID", "クライアント名", true, "hidden1" },
            { "DataBackup", "ID", "バックアップモード", false, "one" },
            { "UserManagement", "ID", "ユーザー名", true, "many" },
            { "Output-CSV", "ID", "すべてにチェックを付ける", false, "one" },
            { "Output-EXCEL", "ID", "すべてにチェックを付ける", false, "one" },
        };

        /// <summary>
        /// Builds a one-field JSON object, e.g. Body("件名", "x") gives {"件名": "x"} in JObject's
        /// indented form.
        /// </summary>
        static string Body(string field, string value) => new JObject { [field] = value }.ToString();

        [Theory]
        [MemberData(nameof(Groups))]
        public void PostGetPutDelete(string group, string key, string field, bool hasDelete, string rows)
        {
            if (rows == "hidden1")
            {
                // On an empty table this placeholder takes ID 1, which the list read hides, so the
                // row added below can still be found in the list.
                service.Send("POST", group, Body(field, "placeholder"));
            }
            if (rows == "first")
            {
                RunningService.WithDatabase(db =>
                {
                    // Deleting the rows and the table's sqlite_sequence entry restarts
                    // AUTOINCREMENT, so the next saved row gets ID 1.
                    db.Database.ExecuteSqlCommand("DELETE FROM SIPサーバー接続設定");
                    db.Database.ExecuteSqlCommand("DELETE FROM sqlite_sequence WHERE name = @p0", "SIPサーバー接続設定");
                });
            }
            // Groups that keep one row and already have it skip the POST and update that row at ID
            // 1.
            long id = 1;
            // Every kind but "one" always adds a row. A "one" group adds a row only when its table
            // is empty, and that row must then be readable by its own ID.
            if (rows != "one" || !service.Get(group).Any())
            {
                var added = Guid.NewGuid().ToString("N");
                Assert.Equal("True", (string)service.Send("POST", group, Body(field, added))["result"]);
                // The GUID value is unique, so Single finds exactly the row just added.
                var row = service.Get(group).Single(x => (string)x[field] == added);
                id = (long)row[key];
                // For the SIP group the emptied table must have given the new row ID 1.
                Assert.True(rows != "first" || id == 1);
                Assert.Equal(added, (string)service.Get(group + "/" + id).Single()[field]);
            }

            var changed = Guid.NewGuid().ToString("N");
            Assert.Equal("True", (string)service.Send("PUT", group + "/" + id, Body(field, changed))["result"]);
            Assert.Equal(changed, (string)service.Get(group + "/" + id).Single()[field]);

            // Groups without DELETE keep their row, so the next run's PUT finds it again.
            if (hasDelete)
            {
                Assert.Equal("True", (string)service.Send("DELETE", group + "/" + id, null)["result"]);
                Assert.Empty(service.Get(group + "/" + id));
            }
        }

        [Theory]
        [MemberData(nameof(Groups))]
#pragma warning disable xUnit1026 // the table's other columns are for PostGetPutDelete
        public void NonNumericValueAndEmptyBodyAnswerFalse(string group, string key, string field, bool hasDelete, string rows)
        {
            // A bad key makes GET answer one failure object instead of an array, hence the cast to
            // JObject.
            AssertFalse((JObject)service.Get(group + "/abc"));
            AssertFalse(service.Send("PUT", group + "/abc", Body(field, "x")));
            AssertFalse(service.Send("POST", group, "{}"));
            // An empty body must fail even on ID 1, a row that may exist.
            AssertFalse(service.Send("PUT", group + "/1", "{}"));
            if (hasDelete)
            {
                AssertFalse(service.Send("DELETE", group + "/abc", null));
            }
        }

#pragma warning restore xUnit1026

        [Fact]
        public void ConnectedClientReadsTheRegisteredRows()
        {
            // The row goes straight into the database; SaveChanges fills client.ID, which the
            // single-row read below uses.
            var client = new SmartConnectService.接続中クライアント { セッションID = Guid.NewGuid().ToString(), クライアント名 = "PC-" + Guid.NewGuid().ToString("N"), 接続開始日時 = "2026年01月01日 09時00分00秒" };
            RunningService.WithDatabase(db =>
            {
                db.接続中クライアント.Add(client);
                db.SaveChanges();
            });
            Assert.Contains(service.Get("ConnectedClient"), x => (string)x["クライアント名"] == client.クライアント名);
            Assert.Equal(client.セッションID, (string)service.Get("ConnectedClient/" + client.ID).Single()["セッションID"]);
            AssertFalse((JObject)service.Get("ConnectedClient/abc"));
        }

        [Fact]
        public void ReceivedCallRecordListOneFilterAndPut()
        {
            // The ticks count has far more than ten digits, so this keeps its fast-changing tail,
            // which gives each run different numbers.
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            // more calls stored before these than the queries' top
            RunningService.WithDatabase(db =>
            {
                db.着信記録.Add(new SmartConnectService.着信記録 { 着信日時 = "2025年12月31日 09時00分00秒", 着信TEL = "0300000000", 相手TEL = "09" + tag });
                db.着信記録.Add(new SmartConnectService.着信記録 { 着信日時 = "2025年12月31日 10時00分00秒", 着信TEL = "0300000000", 相手TEL = "09" + tag });
                db.SaveChanges();
            });
            // a's 顧客ID, 9000 plus the current second, is what the customer filter below searches
            // for.
            var a = new SmartConnectService.着信記録 { 着信日時 = "2026年01月01日 09時00分00秒", 着信TEL = "0300000000", 相手TEL = "01" + tag, 顧客ID = 9000 + DateTime.Now.Second };
            var b = new SmartConnectService.着信記録 { 着信日時 = "2026年01月02日 09時00分00秒", 着信TEL = "0300000000", 相手TEL = "02" + tag };
            var c = new SmartConnectService.着信記録 { 着信日時 = "2026年01月03日 09時00分00秒", 着信TEL = "0300000000", 相手TEL = "03" + tag };
            RunningService.WithDatabase(db =>
            {
                db.着信記録.AddRange(new[] { a, b, c });
                db.SaveChanges();
            });

            var all = service.Get("ReceivedCall-Record").Select(x => (long)x["ID"]).ToList();
            Assert.Contains(a.ID, all);
            Assert.Contains(c.ID, all);
            Assert.Equal(b.相手TEL, (string)service.Get("ReceivedCall-Record/" + b.ID).Single()["相手TEL"]);

            // 顧客ID or one of the numbers, oldest first
            var byCustomerOrNumber = service.Get("ReceivedCall-Record/2/false/" + a.顧客ID + "/" + b.相手TEL).Select(x => (long)x["ID"]).ToList();
            Assert.Equal(new[] { a.ID, b.ID }, byCustomerOrNumber);
            // two numbers joined by '&', newest first
            var byNumbers = service.Get("ReceivedCall-Record/2/true/0/" + a.相手TEL + "&" + c.相手TEL).Select(x => (long)x["ID"]).ToList();
            Assert.Equal(new[] { c.ID, a.ID }, byNumbers);
            // top 1: the newest fitting call
            Assert.Equal(c.ID, (long)service.Get("ReceivedCall-Record/1/true/0/" + a.相手TEL + "&" + c.相手TEL).Single()["ID"]);

            var put = service.Send("PUT", "ReceivedCall-Record/" + b.ID, "{\"相手TEL\":\"" + b.相手TEL + "\",\"ステータス\":\"対応済\"}");
            Assert.Equal("True", (string)put["result"]);
            Assert.Equal("対応済", (string)service.Get("ReceivedCall-Record/" + b.ID).Single()["ステータス"]);

            AssertFalse((JObject)service.Get("ReceivedCall-Record/abc"));
            // A non-numeric top must be answered as a failure.
            AssertFalse((JObject)service.Get("ReceivedCall-Record/x/true/0/null"));
            AssertFalse(service.Send("PUT", "ReceivedCall-Record/" + b.ID, "{}"));

            // a save that the database refuses is answered as a failure
            RunningService.WithDatabase(db => db.Database.ExecuteSqlCommand("CREATE TRIGGER 更新拒否 BEFORE UPDATE ON 着信記録 BEGIN SELECT RAISE(ABORT, 'refused'); END"));
            try
            {
                AssertFalse(service.Send("PUT", "ReceivedCall-Record/" + b.ID, "{\"ステータス\":\"未対応\"}"));
            }
            finally
            {
                RunningService.WithDatabase(db => db.Database.ExecuteSqlCommand("DROP TRIGGER 更新拒否"));
            }
        }

        /// <summary>
        /// A failure answer is an object with result "False" and a non-empty msg.
        /// </summary>
        static void AssertFalse(JObject answer)
        {
            Assert.Equal("False", (string)answer["result"]);
            Assert.False(string.IsNullOrEmpty((string)answer["msg"]));
        }
    }
}
