/*
 * ISCS_Service, the SOAP contract that the desktop client calls: each operation hands its
 * arguments to the worker of the same name with no = -1 (the list and write form). A write
 * answers "" when the worker's result is True, else the worker's message; a read answers the
 * worker's JSON.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace SmartConnectService
{
    public partial class RestService : ISCS_Service
    {
        /// <summary>
        /// Length of the trial in days, counted by 体験モード残日数 from the start time that 初回起動を記録
        /// stores.
        /// </summary>
        const int 体験期間日数 = 30;
        /// <summary>サービスが日時を書く書式 (着信日時、接続開始日時、データ更新日時)</summary>
        internal const string 日時書式 = "yyyy年MM月dd日 HH時mm分ss秒";

        /// <summary>
        /// Turns a worker's answer into the SOAP reply. A null or empty json marks a read, so the
        /// answer goes back unchanged. Otherwise the answer is read as a Response: result "True"
        /// gives "", and any other result gives msg. An answer that is not JSON is passed on as it
        /// is, so the client still sees the worker's text.
        /// </summary>
        static string 応答(string json, string workerAnswer)
        {
            if (string.IsNullOrEmpty(json))
            {
                return workerAnswer;
            }
            try
            {
                var res = JsonConvert.DeserializeObject<Response>(workerAnswer);
                return res.result == "True" ? "" : res.msg;
            }
            catch (JsonException)
            {
                return workerAnswer;
            }
        }

        public string 収容回線(string json, string del_json) => 応答(json, 収容回線(-1, json, del_json));
        public string SIPサーバー接続設定(string json, string del_json) => 応答(json, SIPサーバー接続設定(-1, json, del_json));
        /// <summary>
        /// This call takes no json, so the worker's answer is returned without going through 応答.
        /// </summary>
        public string 接続中クライアント() => 接続中クライアント(-1);
        public string 顧客アドレス帳(string json, string del_json) => 応答(json, 顧客アドレス帳(-1, json, del_json));
        /// <summary>
        /// Here upd_json decides between read and write. Without it, the call returns the worker's
        /// records as chosen by top, descending, k_id and from.
        /// </summary>
        public string 着信記録(int top, bool descending, long k_id, string[] from, string upd_json) => 応答(upd_json, 着信記録(-1, top, descending, k_id, from, upd_json));
        public string 着信時URL呼出(string json, string del_json) => 応答(json, 着信時URL呼出(-1, json, del_json));
        public string 着信時コマンド呼出(string json, string del_json) => 応答(json, 着信時コマンド呼出(-1, json, del_json));
        public string 通知先LINEアクセストークン(string json, string del_json) => 応答(json, 通知先LINEアクセストークン(-1, json, del_json));
        public string 通知先メールアドレス(string json, string del_json) => 応答(json, 通知先メールアドレス(-1, json, del_json));
        public string 電話番号検索サイト(string json, string del_json) => 応答(json, 電話番号検索サイト(-1, json, del_json));
        public string メッセージ定義_メール用(string json) => 応答(json, メッセージ定義_メール用(-1, json));
        public string メッセージ定義_LINE用(string json) => 応答(json, メッセージ定義_LINE用(-1, json));
        public string メッセージ定義_トースト用(string json) => 応答(json, メッセージ定義_トースト用(-1, json));
        public string メールアカウント(string json) => 応答(json, メールアカウント(-1, json));
        public string オンラインアクティベーション(string json, string del_json) => 応答(json, オンラインアクティベーション(-1, json, del_json));
        public string データバックアップ(string json) => 応答(json, データバックアップ(-1, json));
        public string ユーザー管理(string json, string del_json) => 応答(json, ユーザー管理(-1, json, del_json));
        public string CSVデータ出力(string json) => 応答(json, CSVデータ出力(-1, json));
        public string EXCELデータ出力(string json) => 応答(json, EXCELデータ出力(-1, json));

        public string バージョン() => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>データフォルダにあるその名前のファイル (手動バックアップは "cti_scs.db")</summary>
        public Stream GetStream(string filePath)
        {
            // Path.GetFileName drops any folder part of filePath, so only a file directly in the
            // data folder is read: "a\b\cti_scs.db" becomes "cti_scs.db". The whole file is read
            // into memory before the stream is returned.
            return new MemoryStream(File.ReadAllBytes(Path.Combine(Service.DataFolder, Path.GetFileName(filePath))));
        }

        /// <summary>
        /// サービスの初回起動を オンラインアクティベーション の ID 1 の行に記録する (一覧には出ない行)。
        /// 体験期間はこの日から数える。
        /// </summary>
        public static void 初回起動を記録(Model_SCS db)
        {
            // Only the first start writes the row. Later starts keep the original time, so
            // restarting the service does not restart the trial.
            if (db.オンラインアクティベーション.Any(x => x.ID == 1))
            {
                return;
            }
            var now = DateTime.Now.ToString(日時書式);
            // The start time is stored in 最終マイグレーション日時 using 日時書式, and 体験モード残日数 reads it back from
            // there.
            db.オンラインアクティベーション.Add(new オンラインアクティベーション { ID = 1, クライアント名 = Environment.MachineName, 状態 = "体験版", 最終マイグレーション日時 = now, データ更新日時 = now });
            db.SaveChanges();
        }

        static オンラインアクティベーション 初回起動()
        {
            using (var db = Service.OpenDatabase())
            {
                return db.オンラインアクティベーション.AsNoTracking().FirstOrDefault(x => x.ID == 1);
            }
        }

        public string ライセンス() => 初回起動()?.状態 ?? "";

        /// <summary>[0] 体験開始日時, [1] 体験期間の残り日数 (0 未満にならない), [2] 認証済みライセンスなら "true"。
        /// 認証できるライセンスサーバーはないので、常に "false"。</summary>
        public string[] 体験モード残日数()
        {
            var row = 初回起動();
            var 残日数 = 0;
            // Only a value in exactly 日時書式 is accepted. A missing row or any other format leaves
            // 残日数 at 0.
            if (row != null && DateTime.TryParseExact(row.最終マイグレーション日時, 日時書式, null, System.Globalization.DateTimeStyles.None, out var 開始))
            {
                // Counts whole calendar days from the start date to today and ignores the start's
                // time of day. A start 12 days ago gives 30 - 12 = 18; a start 45 days ago gives
                // -15, which is raised to 0.
                残日数 = Math.Max(0, 体験期間日数 - (DateTime.Today - 開始.Date).Days);
            }
            return new[] { row?.最終マイグレーション日時 ?? "", 残日数.ToString(), "false" };
        }

        /// <summary>この PC を表すコード: コンピューター名と MAC アドレスから作る。</summary>
        public string 認証アクセスコード()
        {
            // Picks one MAC address. Loopback interfaces are dropped, and so are addresses that
            // are empty or made only of zeros. The ordinally smallest of the rest is kept, so the
            // choice does not depend on interface order. The result is "" when none is left.
            var mac = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString())
                .Where(a => a.Trim('0').Length > 0)
                .OrderBy(a => a, StringComparer.Ordinal)
                .FirstOrDefault() ?? "";
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + mac));
                // The first 10 bytes of the SHA-256 hash give 20 uppercase hex digits. These are
                // split into five groups of four, such as "1A2B-3C4D-5E6F-7081-92A3".
                var hex = string.Concat(hash.Take(10).Select(b => b.ToString("X2")));
                return string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 4, 4)));
            }
        }
    }
}
