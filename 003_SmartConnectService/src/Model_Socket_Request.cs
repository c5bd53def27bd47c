/*
 * Defines the data contracts exchanged over the socket link: one request type per settings area
 * (mail account, online activation, backup, user management, CSV and Excel output) and a shared
 * Response. Each DataMember Name repeats its property name, so the wire keys stay fixed even if a
 * property is renamed. Apart from the long IDs, every value travels as a string, including ports,
 * flags and intervals. The receiving code has to parse and check them. A member missing from the
 * incoming data is left at its default: 0 for ID, null for the strings.
 */
using System.Runtime.Serialization;

//メール口座登録画面にデータ項目追記したらここにも記載追記
namespace SmartConnectService
{
    /// <summary>
    /// Carries one mail account row; ID is the only numeric field.
    /// </summary>
    [DataContract()]
    public class Request_Mail_Account
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "アカウント名")]
        public string アカウント名 { get; set; }
        [DataMember(Name = "パスワード")]
        public string パスワード { get; set; }
        [DataMember(Name = "送信者名")]
        public string 送信者名 { get; set; }
        [DataMember(Name = "受信方式")]
        public string 受信方式 { get; set; }
        [DataMember(Name = "受信メールサーバーアドレス")]
        public string 受信メールサーバーアドレス { get; set; }
        [DataMember(Name = "送信メールサーバーアドレス")]
        public string 送信メールサーバーアドレス { get; set; }
        /// <summary>
        /// Port numbers arrive as text, so a value such as "587" must be converted before use and
        /// may be empty or non-numeric.
        /// </summary>
        [DataMember(Name = "受信メールサーバーポート番号")]
        public string 受信メールサーバーポート番号 { get; set; }
        [DataMember(Name = "送信メールサーバーポート番号")]
        public string 送信メールサーバーポート番号 { get; set; }
        /// <summary>
        /// The on/off options are strings rather than bool, so their accepted values are set by
        /// whatever code reads them.
        /// </summary>
        [DataMember(Name = "受信メールにSSLを使う")]
        public string 受信メールにSSLを使う { get; set; }
        [DataMember(Name = "送信メールにSSLを使う")]
        public string 送信メールにSSLを使う { get; set; }
        [DataMember(Name = "送信サーバーは認証が必要")]
        public string 送信サーバーは認証が必要 { get; set; }
        [DataMember(Name = "受信時と同じ認証を使う")]
        public string 受信時と同じ認証を使う { get; set; }
        [DataMember(Name = "SMTP認証_送信ユーザー名")]
        public string SMTP認証_送信ユーザー名 { get; set; }
        [DataMember(Name = "SMTP認証_送信パスワード")]
        public string SMTP認証_送信パスワード { get; set; }
        [DataMember(Name = "同期オプション")]
        public string 同期オプション { get; set; }
        [DataMember(Name = "同期間隔")]
        public string 同期間隔 { get; set; }
        [DataMember(Name = "IMAP用別アカウント名")]
        public string IMAP用別アカウント名 { get; set; }
    }

    /// <summary>
    /// Mirrors the activation record, including the hash and timestamps, which are also sent as
    /// plain strings.
    /// </summary>
    [DataContract()]
    public class Request_Online_Activation
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "クライアント名")]
        public string クライアント名 { get; set; }
        [DataMember(Name = "ライセンスコード")]
        public string ライセンスコード { get; set; }
        [DataMember(Name = "状態")]
        public string 状態 { get; set; }
        [DataMember(Name = "詳細")]
        public string 詳細 { get; set; }
        [DataMember(Name = "オプション1")]
        public string オプション1 { get; set; }
        [DataMember(Name = "オプション2")]
        public string オプション2 { get; set; }
        [DataMember(Name = "オプション3")]
        public string オプション3 { get; set; }
        [DataMember(Name = "オプション4")]
        public string オプション4 { get; set; }
        [DataMember(Name = "オプション5")]
        public string オプション5 { get; set; }
        [DataMember(Name = "ハッシュ値")]
        public string ハッシュ値 { get; set; }
        [DataMember(Name = "最終マイグレーション日時")]
        public string 最終マイグレーション日時 { get; set; }
        [DataMember(Name = "データ更新日時")]
        public string データ更新日時 { get; set; }
    }

    /// <summary>
    /// Holds both the manual target path and the automatic folder path; バックアップモード decides which one
    /// applies.
    /// </summary>
    [DataContract()]
    public class Request_DataBackup
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "バックアップモード")]
        public string バックアップモード { get; set; }
        [DataMember(Name = "手動バックアップ先パス")]
        public string 手動バックアップ先パス { get; set; }
        [DataMember(Name = "自動バックアップ先フォルダパス")]
        public string 自動バックアップ先フォルダパス { get; set; }
        [DataMember(Name = "バックアップ曜日")]
        public string バックアップ曜日 { get; set; }
        [DataMember(Name = "バックアップ開始時刻")]
        public string バックアップ開始時刻 { get; set; }
    }

    /// <summary>
    /// The two NG fields are strings as well, not booleans.
    /// </summary>
    [DataContract()]
    public class Request_UserManagement
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "ユーザー名")]
        public string ユーザー名 { get; set; }
        [DataMember(Name = "パスワード")]
        public string パスワード { get; set; }
        [DataMember(Name = "属性")]
        public string 属性 { get; set; }
        [DataMember(Name = "画面表示NG")]
        public string 画面表示NG { get; set; }
        [DataMember(Name = "登録NG")]
        public string 登録NG { get; set; }
    }

    /// <summary>
    /// The CSV and Excel requests have identical members but stay separate types, so each can
    /// change without affecting the other.
    /// </summary>
    [DataContract()]
    public class Request_Output_CSV
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "すべてにチェックを付ける")]
        public string すべてにチェックを付ける { get; set; }
    }

    [DataContract()]
    public class Request_Output_EXCEL
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "すべてにチェックを付ける")]
        public string すべてにチェックを付ける { get; set; }
    }

    /// <summary>
    /// Sent back for any request; the lowercase names result and msg are the wire keys.
    /// </summary>
    [DataContract()]
    public class Response
    {
        [DataMember(Name = "result")]
        public string result { get; set; }
        [DataMember(Name = "msg")]
        public string msg { get; set; }
    }
}
