/*
 * Tests an incoming call from end to end. The database is seeded with a line, a customer, SIP
 * settings, message templates, a mail account and notification targets. 着信処理 is then started
 * against loopback SIP, SMTP and HTTP servers, and the SIP peer places a call and cancels it. The
 * checks cover the stored call record, three pushes to a registered duplex client, the mails with
 * their charsets and filled templates, and exactly one LINE post. Work done on other threads is
 * awaited with Eventually polling or BlockingCollection timeouts.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using SmartConnectService;
using Xunit;

namespace SmartConnect.Tests
{
    [Collection("service")]
    public class IncomingCallTests : IClassFixture<DuplexHost>
    {
        readonly RunningService service;

        public IncomingCallTests(RunningService service, DuplexHost host)
        {
            this.service = service;
        }

        /// <summary>
        /// Polls read every 200 ms for up to 15 seconds and returns the first non-null value, or
        /// null on timeout so the caller's Assert.NotNull fails.
        /// </summary>
        static T Eventually<T>(Func<T> read) where T : class
        {
            var until = DateTime.Now.AddSeconds(15);
            T value;
            while ((value = read()) == null && DateTime.Now < until)
            {
                Thread.Sleep(200);
            }
            return value;
        }

        /// <summary>Sets the one row (ID 1) that the definition screens keep.</summary>
        static void Single<T>(DbSet<T> set, Action<T> fill) where T : class, new()
        {
            // Find needs a long key, so 1L is passed. When row 1 is missing a new entity is added
            // instead, and fill runs on a tracked entity either way, so the caller's next
            // SaveChanges writes it.
            var row = set.Find(1L) ?? set.Add(new T());
            fill(row);
        }

        [Fact]
        public void CallIsRecordedAndNotified()
        {
            // A random six-digit tag keeps this run's numbers apart from other rows in the shared
            // database.
            var tag = new Random().Next(100000, 999999).ToString();
            // With tag 123456, called is 0312345600 and caller is 09012345611. The line and the
            // customer are stored hyphenated (03-12345600, 090-12345611), yet the record must show
            // the plain numbers and still match both.
            var called = "03" + tag + "00";
            var caller = "090" + tag + "11";
            using (var peer = new SipPeer("301", "secret"))
            using (var smtp = new SmtpSink())
            using (var line = new HttpReceiver("http://localhost:55972/api/"))
            {
                var 回線 = new 収容回線 { 着信TEL = called.Insert(2, "-"), 種別 = "代表" };
                var 顧客 = new 顧客アドレス帳 { 会社名 = "テスト商事", 担当者名 = "山田 太郎", 電話2 = caller.Insert(3, "-"), 住所1 = "東京都千代田区" };
                var sip = new SIPサーバー接続設定 { レジスト = "True", 接続先名 = "test", アドレスまたはドメイン = "localhost", ポート番号 = peer.Port.ToString(), ユーザーID = "301", パスワード = "secret", ダイジェスト認証 = "する", 内線番号 = "301" };
                RunningService.WithDatabase(db =>
                {
                    db.収容回線.Add(回線);
                    db.顧客アドレス帳.Add(顧客);
                    // Existing SIP settings, mail targets, LINE targets and search sites are
                    // cleared, so only this test's rows decide whom the call reaches.
                    db.SIPサーバー接続設定.RemoveRange(db.SIPサーバー接続設定.ToList());
                    db.SIPサーバー接続設定.Add(sip);
                    db.通知先メールアドレス.RemoveRange(db.通知先メールアドレス.ToList());
                    db.通知先LINEアクセストークン.RemoveRange(db.通知先LINEアクセストークン.ToList());
                    db.電話番号検索サイト.RemoveRange(db.電話番号検索サイト.ToList());
                    // Saving here assigns 回線.回線No and 顧客.顧客ID before the target rows below use
                    // them.
                    db.SaveChanges();
                    // The mail template uses the search-site and map placeholders, which the mail
                    // check further down expects expanded in that order.
                    Single(db.メッセージ定義_メール用, d => { d.件名 = "着信 {{相手TEL}} {{会社名}}"; d.メッセージ = "{{担当者名}}様から {{着信TEL}} ({{種別}})\r\n{{電話番号検索サイト}}\r\n{{地図URL}}"; d.本文テキストフォーマット = "テキスト"; });
                    Single(db.メッセージ定義_LINE用, d => d.メッセージ = "LINE {{相手TEL}} {{会社名}}");
                    Single(db.メッセージ定義_トースト用, d => { d.タイトル = "着信 {{会社名}}"; d.メッセージ = "{{担当者名}} {{顧客ID}}"; });
                    Single(db.メールアカウント, a => { a.アカウント名 = "cti@example.jp"; a.送信者名 = "CTI"; a.送信メールサーバーアドレス = "localhost"; a.送信メールサーバーポート番号 = smtp.Port.ToString(); a.送信メールにSSLを使う = "OFF"; a.送信サーバーは認証が必要 = "OFF"; });
                    db.電話番号検索サイト.Add(new 電話番号検索サイト { 有効 = "True", サイト名 = "検索", URL = "https://search.example/{{相手TEL}}" });
                    // Only the first two addresses should get mail. The third is disabled, and the
                    // fourth is bound to a customer ID one above this customer's.
                    db.通知先メールアドレス.AddRange(new[]
                    {
                        new 通知先メールアドレス { 有効 = "True", メールアドレス = "jis@example.jp", 文字コード = "JISコード", 対象回線No = 回線.回線No.ToString() },
                        new 通知先メールアドレス { 有効 = "True", メールアドレス = "utf8@example.jp", 文字コード = "UTF-8" },
                        new 通知先メールアドレス { 有効 = "False", メールアドレス = "off@example.jp", 文字コード = "UTF-8" },
                        new 通知先メールアドレス { 有効 = "True", メールアドレス = "other@example.jp", 文字コード = "UTF-8", 対象顧客ID = (顧客.顧客ID + 1).ToString() },
                    });
                    // Only the first token should be posted to. The second is disabled, and the
                    // third is bound to a line number that is not this call's.
                    db.通知先LINEアクセストークン.AddRange(new[]
                    {
                        new 通知先LINEアクセストークン { 有効 = "True", アクセストークン = "tok-" + tag, 対象顧客ID = 顧客.顧客ID.ToString() },
                        new 通知先LINEアクセストークン { 有効 = "False", アクセストークン = "tok-off" },
                        new 通知先LINEアクセストークン { 有効 = "True", アクセストークン = "tok-other-line", 対象回線No = (回線.回線No + 1).ToString() },
                    });
                    db.SaveChanges();
                });

                var callback = new RecordingCallback();
                var factory = DuplexHost.Client(callback);
                // Registers a duplex client so the call has somewhere to push; the wait below
                // makes sure it is listed before the call comes in.
                factory.CreateChannel().Regist("PC-call [user : test]");
                Assert.NotNull(Eventually(() => service.Get("ConnectedClient").FirstOrDefault(x => (string)x["クライアント名"] == "PC-call [user : test]")));

                try
                {
                    // Starting the handler makes it REGISTER with the peer, and Registered is set
                    // once the peer's digest check passes.
                    着信処理.開始();
                    Assert.True(peer.Registered.Wait(15000));
                    // (the list read hides row ID 1, so read the row itself)
                    Assert.NotNull(Eventually(() =>
                    {
                        string 状態 = null;
                        // Reads the row by the ID it got when saved.
                        RunningService.WithDatabase(db => 状態 = db.SIPサーバー接続設定.Find(sip.ID).状態);
                        return 状態 == "登録済み" ? 状態 : null;
                    }));

                    // Expects 180 for the INVITE, 200 for the CANCEL and then 487 ending the
                    // INVITE, each given as its status line followed by its CSeq.
                    Assert.Equal(new[] { "SIP/2.0 180 Ringing 1 INVITE", "SIP/2.0 200 OK 1 CANCEL", "SIP/2.0 487 Request Terminated 1 INVITE" }, peer.CallAndCancel(caller, called));

                    var record = Eventually(() => service.Get("ReceivedCall-Record").FirstOrDefault(x => (string)x["相手TEL"] == caller));
                    Assert.NotNull(record);
                    Assert.Equal(called, (string)record["着信TEL"]);
                    Assert.Equal("代表", (string)record["種別"]);
                    Assert.Equal(顧客.顧客ID, (long)record["顧客ID"]);
                    Assert.Equal("テスト商事", (string)record["顧客名"]);
                    Assert.Equal("山田 太郎", (string)record["担当者名"]);
                    // The stored timestamp must be the fixed-width 年月日 時分秒 form, with two digits
                    // for every part but the year.
                    Assert.Matches(@"^\d{4}年\d{2}月\d{2}日 \d{2}時\d{2}分\d{2}秒$", (string)record["着信日時"]);

                    // The three pushes are taken in whatever order they arrive, so each one is
                    // checked with Contains.
                    var pushed = new[] { callback.Next(), callback.Next(), callback.Next() };
                    // Both Notify pushes carry the record's values in the callback's argument
                    // order: time, caller, called, customer ID, company, contact, 種別.
                    var values = string.Join("|", (string)record["着信日時"], caller, called, 顧客.顧客ID, "テスト商事", "山田 太郎", "代表");
                    Assert.Contains("Notify_URLCall|" + values, pushed);
                    Assert.Contains("Notify_CommandCall|" + values, pushed);
                    Assert.Contains("SendData|着信 テスト商事|山田 太郎 " + 顧客.顧客ID, pushed);

                    var mails = new List<MimeKit.MimeMessage>();
                    // Collects mails until none arrives for ten seconds, so an unexpected extra
                    // mail shows up in the recipient check.
                    while (smtp.Messages.TryTake(out var mail, 10000))
                    {
                        mails.Add(mail);
                    }
                    Assert.Equal(new[] { "jis@example.jp", "utf8@example.jp" }, mails.Select(m => m.To.Mailboxes.Single().Address).OrderBy(a => a));
                    foreach (var mail in mails)
                    {
                        // The target set to JISコード must be sent as iso-2022-jp and the other as
                        // utf-8; charset names are compared ignoring case.
                        var charset = mail.To.Mailboxes.Single().Address == "jis@example.jp" ? "iso-2022-jp" : "utf-8";
                        Assert.Equal(charset, ((MimeKit.TextPart)mail.Body).ContentType.Charset, StringComparer.OrdinalIgnoreCase);
                        Assert.Equal("着信 " + caller + " テスト商事", mail.Subject);
                        // Line endings are normalised before comparing, and only the start is
                        // checked, so the text after the map URL's q= is left out.
                        Assert.StartsWith("山田 太郎様から " + called + " (代表)\nhttps://search.example/" + caller + "\nhttp://maps.google.co.jp/maps?hl=ja&q=", mail.TextBody.Replace("\r\n", "\n"));
                    }

                    Assert.True(line.Posts.TryTake(out var post, 10000));
                    Assert.Equal("Bearer tok-" + tag + "|message=LINE " + caller + " テスト商事", post);
                    // No second post may come within two seconds; the disabled token and the other
                    // line's token must not be used.
                    Assert.False(line.Posts.TryTake(out _, 2000));
                }
                finally
                {
                    // Stops the handler and drops the client even when an assertion failed, so
                    // later tests do not find a running handler.
                    着信処理.停止();
                    factory.Abort();
                }
            }
        }
    }
}
