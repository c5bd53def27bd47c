/*
 * Incoming calls: the service registers as an extension with each SIP server whose レジスト is on,
 * and for each incoming INVITE writes a 着信記録 row, pushes the call to the registered desktop
 * clients, and sends the filled-in mail and LINE notices to the targets that fit the call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using log4net;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using pjsua2xamarin.pjsua2;

namespace SmartConnectService
{
    /// <summary>
    /// Holds incoming-call state in static fields. 開始 starts the pjsua2 library and one 着信アカウント per
    /// enabled SIP server, and pjsua2 then calls back into those accounts. Each incoming call is
    /// handed to 着信 on a pool thread, and 停止 shuts the accounts and the library down.
    /// </summary>
    public static class 着信処理
    {
        static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stays null when 開始 finds no server with レジスト on; 停止 then skips libDestroy.
        /// </summary>
        static Endpoint endpoint;
        static string LINE通知URL;
        static readonly List<着信アカウント> アカウント一覧 = new List<着信アカウント>();

        /// <summary>設定のオン: 一覧の "True"、メールアカウント画面の "ON"、コンボの "する"</summary>
        public static bool オン(string value)
        {
            // null counts as "", and the value is trimmed first. " on " and "TRUE" are on, "する"
            // must match exactly, and "False" or null are off.
            var v = (value ?? "").Trim();
            return string.Equals(v, "True", StringComparison.OrdinalIgnoreCase) || string.Equals(v, "ON", StringComparison.OrdinalIgnoreCase) || v == "する";
        }

        /// <summary>比較用にハイフンと空白を除いた番号</summary>
        static string 番号(string tel) => (tel ?? "").Replace("-", "").Replace(" ", "").Trim();

        /// <summary>レジストがオンの SIP サーバーごとに内線として登録し、着信を待つ。</summary>
        public static void 開始()
        {
            // Read before the early return below, so it is set whenever 開始 has run. Without the
            // LineNotifyUrl setting, the public LINE Notify endpoint is used.
            LINE通知URL = ConfigurationManager.AppSettings["LineNotifyUrl"] ?? "https://notify-api.line.me/api/notify";
            List<SIPサーバー接続設定> 設定一覧;
            using (var db = Service.OpenDatabase())
            {
                // The rows are loaded with ToList first because オン is a C# method that LINQ to
                // Entities cannot turn into SQL.
                設定一覧 = db.SIPサーバー接続設定.AsNoTracking().ToList().Where(x => オン(x.レジスト)).ToList();
            }
            if (設定一覧.Count == 0)
            {
                return;
            }
            // pjsua2 needs this order: create, init, a transport, then start. Port 0 lets the
            // system pick a free UDP port.
            endpoint = new Endpoint();
            endpoint.libCreate();
            endpoint.libInit(new EpConfig());
            endpoint.transportCreate(pjsip_transport_type_e.PJSIP_TRANSPORT_UDP, new TransportConfig { port = 0 });
            endpoint.libStart();
            foreach (var 設定 in 設定一覧)
            {
                // Builds the registrar host with an optional port. Port "5060" gives "host:5060";
                // a blank port gives just the host, and SIP's default port applies.
                var ホスト = 設定.アドレスまたはドメイン + (string.IsNullOrWhiteSpace(設定.ポート番号) ? "" : ":" + 設定.ポート番号.Trim());
                // The extension number names the account; when it is blank, the user ID is used
                // instead.
                var 内線 = string.IsNullOrWhiteSpace(設定.内線番号) ? 設定.ユーザーID : 設定.内線番号;
                var config = new AccountConfig { idUri = "sip:" + 内線 + "@" + 設定.アドレスまたはドメイン };
                config.regConfig.registrarUri = "sip:" + ホスト;
                if (オン(設定.ダイジェスト認証))
                {
                    // Realm "*" lets these credentials answer a challenge from any realm, and data
                    // type 0 marks the password as plain text.
                    config.sipConfig.authCreds.Add(new AuthCredInfo("digest", "*", 設定.ユーザーID, 0, 設定.パスワード));
                }
                var account = new 着信アカウント(設定.ID);
                account.create(config);
                アカウント一覧.Add(account);
            }
        }

        public static void 停止()
        {
            foreach (var account in アカウント一覧)
            {
                account.shutdown();
            }
            アカウント一覧.Clear();
            endpoint?.libDestroy();
            endpoint = null;
        }

        class 着信アカウント : Account
        {
            readonly long 設定ID;

            public 着信アカウント(long 設定ID)
            {
                this.設定ID = 設定ID;
            }

            public override void onRegState(OnRegStateParam prm)
            {
                // Code 200 means registered. Any other code is stored together with its reason,
                // for example "登録失敗 (401 Unauthorized)".
                var 状態 = prm.code == 200 ? "登録済み" : "登録失敗 (" + prm.code + " " + prm.reason + ")";
                try
                {
                    using (var db = Service.OpenDatabase())
                    {
                        var row = db.SIPサーバー接続設定.FirstOrDefault(x => x.ID == 設定ID);
                        // The row is saved only when the text changes, so repeated registrations
                        // with the same outcome do not write to the database.
                        if (row != null && row.状態 != 状態)
                        {
                            row.状態 = 状態;
                            db.SaveChanges();
                        }
                    }
                    logger.Info("SIP登録 " + 設定ID + ": " + 状態);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }
            }

            public override void onIncomingCall(OnIncomingCallParam prm)
            {
                // Only the remote and local URIs are read from the call; their user parts become
                // the caller and called numbers.
                var info = new Call(this, prm.callId).getInfo();
                var 相手TEL = ユーザー部(info.remoteUri);
                var 着信TEL = ユーザー部(info.localUri);
                // The database, mail and LINE work runs on a pool thread so that this callback
                // returns at once.
                Task.Run(() => 着信(相手TEL, 着信TEL));
            }

            static string ユーザー部(string uri)
            {
                // Takes the user part after sip:, sips: or tel:, drops a leading +, and stops at
                // @, ; or >. "<sip:+1234@host>" gives "1234"; no match gives "".
                var match = Regex.Match(uri ?? "", @"(?:sips?|tel):\+?([^@;>]+)");
                return match.Success ? match.Groups[1].Value : "";
            }
        }

        /// <summary>着信1件: 記録し、クライアント・メール・LINE へ知らせる。</summary>
        public static void 着信(string 相手TEL, string 着信TEL)
        {
            logger.Info("着信: " + 相手TEL + " → " + 着信TEL);
            var 記録 = new 着信記録 { 着信日時 = DateTime.Now.ToString(RestService.日時書式), 着信TEL = 着信TEL, 相手TEL = 相手TEL };
            収容回線 回線;
            顧客アドレス帳 顧客;
            List<電話番号検索サイト> 検索サイト;
            メッセージ定義_メール用 メール定義;
            メッセージ定義_LINE用 LINE定義;
            メッセージ定義_トースト用 トースト定義;
            using (var db = Service.OpenDatabase())
            {
                // Lines are compared with hyphens and spaces removed, in memory because 番号 cannot
                // become SQL. The first match wins; with no match, 回線 stays null and so does 種別.
                回線 = db.収容回線.AsNoTracking().ToList().FirstOrDefault(x => 番号(x.着信TEL) == 番号(着信TEL));
                var 発信 = 番号(相手TEL);
                // An empty caller number skips the lookup, since "" would otherwise match any
                // customer with a blank phone field. Otherwise a customer matches when any of
                // their six numbers equals the caller's.
                顧客 = 発信 == "" ? null : db.顧客アドレス帳.AsNoTracking().ToList().FirstOrDefault(x =>
                    new[] { x.電話1, x.電話2, x.電話3, x.FAX, x.携帯電話, x.IP電話 }.Any(t => 番号(t) == 発信));
                記録.種別 = 回線?.種別;
                記録.顧客ID = 顧客?.顧客ID ?? 0;
                記録.顧客名 = 顧客?.会社名;
                記録.担当者名 = 顧客?.担当者名;
                db.着信記録.Add(記録);
                // The record is saved before any notice is sent, so a failing notice does not lose
                // it.
                db.SaveChanges();

                検索サイト = db.電話番号検索サイト.AsNoTracking().ToList().Where(x => オン(x.有効)).ToList();
                // Only the lowest-ID definition of each kind is used. A kind with no row sends no
                // notice of that kind.
                メール定義 = db.メッセージ定義_メール用.AsNoTracking().OrderBy(x => x.ID).FirstOrDefault();
                LINE定義 = db.メッセージ定義_LINE用.AsNoTracking().OrderBy(x => x.ID).FirstOrDefault();
                トースト定義 = db.メッセージ定義_トースト用.AsNoTracking().OrderBy(x => x.ID).FirstOrDefault();
            }
            var 値 = 差し込み値(記録, 顧客, 検索サイト);

            try
            {
                // Clients, mail and LINE each have their own try, so a failure in one still lets
                // the others run.
                DuplexService.全クライアントへ(c =>
                {
                    c.Notify_URLCall(記録.着信日時, 相手TEL, 着信TEL, 記録.顧客ID, 記録.顧客名, 記録.担当者名, 記録.種別);
                    c.Notify_CommandCall(記録.着信日時, 相手TEL, 着信TEL, 記録.顧客ID, 記録.顧客名, 記録.担当者名, 記録.種別);
                    if (トースト定義 != null)
                    {
                        c.SendData(差し込み(トースト定義.タイトル, 値), 差し込み(トースト定義.メッセージ, 値));
                    }
                });
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            try
            {
                if (メール定義 != null)
                {
                    メール送信(メール定義, 値, 回線, 顧客);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            try
            {
                if (LINE定義 != null)
                {
                    LINE送信(差し込み(LINE定義.メッセージ, 値), 回線, 顧客);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>対象回線No・対象顧客ID が空か、この着信に合う</summary>
        static bool 対象(string 対象回線No, string 対象顧客ID, 収容回線 回線, 顧客アドレス帳 顧客)
        {
            return (string.IsNullOrWhiteSpace(対象回線No) || (回線 != null && 対象回線No.Trim() == 回線.回線No.ToString()))
                && (string.IsNullOrWhiteSpace(対象顧客ID) || (顧客 != null && 対象顧客ID.Trim() == 顧客.顧客ID.ToString()));
        }

        /// <summary>メッセージ定義画面が挿入する {{…}} の値</summary>
        public static Dictionary<string, string> 差し込み値(着信記録 記録, 顧客アドレス帳 顧客, IEnumerable<電話番号検索サイト> 検索サイト)
        {
            // With no customer, an empty 顧客アドレス帳 is used, so every customer field gives null, and
            // 顧客ID gives "" rather than "0".
            var c = 顧客 ?? new 顧客アドレス帳();
            // 住所1 and 住所2 are joined by a space. When both are blank, 住所 is "" and so is 地図URL.
            var 住所 = ((c.住所1 ?? "").Trim() + " " + (c.住所2 ?? "").Trim()).Trim();
            // 電話番号検索サイト lists each enabled site's URL with {{相手TEL}} filled in, one per line,
            // separated by CRLF.
            return new Dictionary<string, string>
            {
                { "着信日時", 記録.着信日時 }, { "相手TEL", 記録.相手TEL }, { "着信TEL", 記録.着信TEL }, { "種別", 記録.種別 },
                { "顧客ID", 顧客 == null ? "" : c.顧客ID.ToString() }, { "会社名", c.会社名 }, { "会社ふりがな", c.会社名ふりがな },
                { "担当者名", c.担当者名 }, { "担当者ふりがな", c.担当者名ふりがな },
                { "電話1", c.電話1 }, { "電話2", c.電話2 }, { "電話3", c.電話3 }, { "FAX", c.FAX }, { "携帯電話", c.携帯電話 }, { "IP電話", c.IP電話 },
                { "電子メール1", c.電子メール1 }, { "電子メール2", c.電子メール2 }, { "URL", c.URL }, { "生年月日", c.生年月日 },
                { "部署", c.部署 }, { "役職", c.役職 }, { "性別", c.性別 }, { "郵便番号", c.郵便番号 }, { "住所1", c.住所1 }, { "住所2", c.住所2 },
                { "連絡先", c.連絡先 }, { "連絡方法", c.連絡方法 }, { "メモ", c.メモ },
                { "電話番号検索サイト", string.Join("\r\n", 検索サイト.Select(s => (s.URL ?? "").Replace("{{相手TEL}}", 記録.相手TEL))) },
                // 顧客カードの地図ボタンと同じ URL
                { "地図URL", 住所 == "" ? "" : "http://maps.google.co.jp/maps?hl=ja&q=" + HttpUtility.UrlEncode(住所) + "&lr=lang_ja&um=1&ie=UTF-8&sa=N&tab=wl&z=15" },
            };
        }

        public static string 差し込み(string text, Dictionary<string, string> 値)
        {
            // Replaces each {{name}} in a single pass. A known name gives its value, with null
            // becoming "". An unknown name stays as written, and inserted values are not expanded
            // again. With 相手TEL 1234, "{{相手TEL}} {{x}}" gives "1234 {{x}}".
            return Regex.Replace(text ?? "", @"\{\{([^{}]+)\}\}", m => 値.TryGetValue(m.Groups[1].Value, out var v) ? v ?? "" : m.Value);
        }

        static void メール送信(メッセージ定義_メール用 定義, Dictionary<string, string> 値, 収容回線 回線, 顧客アドレス帳 顧客)
        {
            List<通知先メールアドレス> 宛先;
            メールアカウント 口座;
            using (var db = Service.OpenDatabase())
            {
                宛先 = db.通知先メールアドレス.AsNoTracking().ToList().Where(x => オン(x.有効) && 対象(x.対象回線No, x.対象顧客ID, 回線, 顧客)).ToList();
                口座 = db.メールアカウント.AsNoTracking().OrderBy(x => x.ID).FirstOrDefault();
            }
            // With no recipient or no account, no SMTP connection is opened.
            if (宛先.Count == 0 || 口座 == null)
            {
                return;
            }
            var 件名 = 差し込み(定義.件名, 値);
            var 本文 = 差し込み(定義.メッセージ, 値);
            // The mail is HTML when the format text contains "html" in any case. Anything else,
            // including null, sends plain text.
            var html = (定義.本文テキストフォーマット ?? "").IndexOf("html", StringComparison.OrdinalIgnoreCase) >= 0;
            using (var smtp = new SmtpClient())
            {
                // A port that does not parse falls back to 25. With SSL on, MailKit's Auto option
                // decides how TLS is used; with it off, the connection is made without TLS.
                smtp.Connect(口座.送信メールサーバーアドレス, int.TryParse(口座.送信メールサーバーポート番号, out var port) ? port : 25,
                    オン(口座.送信メールにSSLを使う) ? SecureSocketOptions.Auto : SecureSocketOptions.None);
                if (オン(口座.送信サーバーは認証が必要))
                {
                    // When the same authentication as for receiving is on, the account name and
                    // password are used to log in. Otherwise the separate SMTP user and password
                    // are used.
                    if (オン(口座.受信時と同じ認証を使う))
                    {
                        smtp.Authenticate(口座.アカウント名, 口座.パスワード);
                    }
                    else
                    {
                        smtp.Authenticate(口座.SMTP認証_送信ユーザー名, 口座.SMTP認証_送信パスワード);
                    }
                }
                // One connection serves all recipients. Each message has its own try, so a bad
                // address or a refused message is logged and the rest are still sent.
                foreach (var 先 in 宛先)
                {
                    try
                    {
                        // Only the exact text "JISコード" selects ISO-2022-JP. Any other value uses
                        // UTF-8 for the sender name, subject and body.
                        var encoding = 先.文字コード == "JISコード" ? Encoding.GetEncoding("iso-2022-jp") : Encoding.UTF8;
                        var message = new MimeMessage();
                        message.From.Add(new MailboxAddress(encoding, 口座.送信者名 ?? "", 口座.アカウント名));
                        message.To.Add(MailboxAddress.Parse(先.メールアドレス));
                        message.Headers.Replace(HeaderId.Subject, encoding, 件名);
                        var part = new TextPart(html ? "html" : "plain");
                        part.SetText(encoding, 本文);
                        message.Body = part;
                        smtp.Send(message);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("メール送信 " + 先.メールアドレス + ": " + ex.Message);
                    }
                }
                smtp.Disconnect(true);
            }
        }

        static void LINE送信(string メッセージ, 収容回線 回線, 顧客アドレス帳 顧客)
        {
            List<通知先LINEアクセストークン> 宛先;
            using (var db = Service.OpenDatabase())
            {
                宛先 = db.通知先LINEアクセストークン.AsNoTracking().ToList().Where(x => オン(x.有効) && 対象(x.対象回線No, x.対象顧客ID, 回線, 顧客)).ToList();
            }
            var url = LINE通知URL;
            using (var http = new HttpClient())
            {
                foreach (var 先 in 宛先)
                {
                    try
                    {
                        // A new request is built for each recipient, since an HttpRequestMessage
                        // cannot be sent twice.
                        var request = new HttpRequestMessage(HttpMethod.Post, url)
                        {
                            Content = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("message", メッセージ) }),
                        };
                        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", 先.アクセストークン);
                        // Blocks this pool thread until LINE answers. A non-success status is
                        // logged, not thrown, so the next recipient still gets the notice.
                        var response = http.SendAsync(request).Result;
                        if (!response.IsSuccessStatusCode)
                        {
                            logger.Error("LINE通知: " + (int)response.StatusCode + " " + response.ReasonPhrase);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error("LINE通知 " + url + ": " + ex.Message);
                    }
                }
            }
        }
    }
}
