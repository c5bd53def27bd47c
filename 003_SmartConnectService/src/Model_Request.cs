/*
 * Data contracts for the request bodies of the service's REST resources. Each class is a flat set
 * of properties, every one marked [DataMember] with a Name equal to the property name, so the wire
 * names stay fixed even if a property is renamed in code. The types hold no logic or validation. A
 * member missing from the incoming body keeps its default: 0 for the long keys and null for
 * strings. No Order is given, so DataContractSerializer's XML form orders elements by name rather
 * than by declaration.
 */
using System.Runtime.Serialization;

namespace SmartConnectService
{
    // One request type per REST resource; the handlers re-read each as its entity, so members
    // carry the entity's names and types.
    [DataContract()]
    public class Request_ContainmentLine
    {
        /// <summary>
        /// 回線No is a long, so a body without it yields 0, not null; telephone numbers and 種別 stay
        /// as text, which keeps leading zeros and hyphens.
        /// </summary>
        [DataMember(Name = "回線No")]
        public long 回線No { get; set; }
        [DataMember(Name = "着信TEL")]
        public string 着信TEL { get; set; }
        [DataMember(Name = "代表TEL")]
        public string 代表TEL { get; set; }
        [DataMember(Name = "種別")]
        public string 種別 { get; set; }
        [DataMember(Name = "代理内線番号")]
        public string 代理内線番号 { get; set; }
    }

    /// <summary>
    /// Flags such as レジスト and 状態, the port and both timestamps are strings, so no number, boolean
    /// or date parsing happens during deserialization; the text sent is the text received.
    /// </summary>
    [DataContract()]
    public class Request_SIP_ServerConnection
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "レジスト")]
        public string レジスト { get; set; }
        [DataMember(Name = "状態")]
        public string 状態 { get; set; }
        [DataMember(Name = "接続先名")]
        public string 接続先名 { get; set; }
        [DataMember(Name = "アドレスまたはドメイン")]
        public string アドレスまたはドメイン { get; set; }
        [DataMember(Name = "ダイジェスト認証")]
        public string ダイジェスト認証 { get; set; }
        [DataMember(Name = "ユーザーID")]
        public string ユーザーID { get; set; }
        [DataMember(Name = "パスワード")]
        public string パスワード { get; set; }
        [DataMember(Name = "内線番号")]
        public string 内線番号 { get; set; }
        [DataMember(Name = "ポート番号")]
        public string ポート番号 { get; set; }
        [DataMember(Name = "最終マイグレーション日時")]
        public string 最終マイグレーション日時 { get; set; }
        [DataMember(Name = "データ更新日時")]
        public string データ更新日時 { get; set; }
    }

    /// <summary>
    /// The widest request. 顧客ID is its only numeric member, while phone numbers, 生年月日 and 性別 are
    /// kept as plain text.
    /// </summary>
    [DataContract()]
    public class Request_CustomerAddress
    {
        [DataMember(Name = "顧客ID")]
        public long 顧客ID { get; set; }
        [DataMember(Name = "会社名")]
        public string 会社名 { get; set; }
        [DataMember(Name = "会社名ふりがな")]
        public string 会社名ふりがな { get; set; }
        [DataMember(Name = "電話1")]
        public string 電話1 { get; set; }
        [DataMember(Name = "電話2")]
        public string 電話2 { get; set; }
        [DataMember(Name = "電話3")]
        public string 電話3 { get; set; }
        [DataMember(Name = "FAX")]
        public string FAX { get; set; }
        [DataMember(Name = "携帯電話")]
        public string 携帯電話 { get; set; }
        [DataMember(Name = "IP電話")]
        public string IP電話 { get; set; }
        [DataMember(Name = "担当者名")]
        public string 担当者名 { get; set; }
        [DataMember(Name = "担当者名ふりがな")]
        public string 担当者名ふりがな { get; set; }
        [DataMember(Name = "生年月日")]
        public string 生年月日 { get; set; }
        [DataMember(Name = "性別")]
        public string 性別 { get; set; }
        [DataMember(Name = "部署")]
        public string 部署 { get; set; }
        [DataMember(Name = "役職")]
        public string 役職 { get; set; }
        [DataMember(Name = "電子メール1")]
        public string 電子メール1 { get; set; }
        [DataMember(Name = "電子メール2")]
        public string 電子メール2 { get; set; }
        [DataMember(Name = "URL")]
        public string URL { get; set; }
        /// <summary>
        /// The only binary member: DataContractSerializer writes a byte array as base64 in XML, and
        /// the JSON serializer writes it as an array of numbers.
        /// </summary>
        [DataMember(Name = "顔写真イメージ")]
        public byte[] 顔写真イメージ { get; set; }
        [DataMember(Name = "郵便番号")]
        public string 郵便番号 { get; set; }
        [DataMember(Name = "住所1")]
        public string 住所1 { get; set; }
        [DataMember(Name = "住所2")]
        public string 住所2 { get; set; }
        [DataMember(Name = "連絡先")]
        public string 連絡先 { get; set; }
        [DataMember(Name = "連絡方法")]
        public string 連絡方法 { get; set; }
        [DataMember(Name = "メモ")]
        public string メモ { get; set; }
    }

    /// <summary>
    /// Carries both the numeric 顧客ID and the text names 顧客名 and 担当者名, so a record holds an ID and
    /// display names side by side. 着信日時 is a string rather than a DateTime.
    /// </summary>
    [DataContract()]
    public class Request_ReceivedCall_Record
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "着信日時")]
        public string 着信日時 { get; set; }
        [DataMember(Name = "着信TEL")]
        public string 着信TEL { get; set; }
        [DataMember(Name = "相手TEL")]
        public string 相手TEL { get; set; }
        [DataMember(Name = "種別")]
        public string 種別 { get; set; }
        [DataMember(Name = "顧客ID")]
        public long 顧客ID { get; set; }
        [DataMember(Name = "顧客名")]
        public string 顧客名 { get; set; }
        [DataMember(Name = "担当者名")]
        public string 担当者名 { get; set; }
        [DataMember(Name = "件名")]
        public string 件名 { get; set; }
        [DataMember(Name = "内容")]
        public string 内容 { get; set; }
        [DataMember(Name = "ステータス")]
        public string ステータス { get; set; }
        [DataMember(Name = "通知アクション")]
        public string 通知アクション { get; set; }
    }

    /// <summary>
    /// Same shape as Request_IncomingCall_Command except for the last member: 呼出URL here, 呼出コマンド
    /// there. 有効 is a string, not a bool.
    /// </summary>
    [DataContract()]
    public class Request_IncomingCall_URL
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "有効")]
        public string 有効 { get; set; }
        [DataMember(Name = "着信TEL")]
        public string 着信TEL { get; set; }
        [DataMember(Name = "相手TEL")]
        public string 相手TEL { get; set; }
        [DataMember(Name = "呼出URL")]
        public string 呼出URL { get; set; }
    }

    /// <summary>
    /// Matches Request_IncomingCall_URL member for member, with 呼出コマンド in place of 呼出URL.
    /// </summary>
    [DataContract()]
    public class Request_IncomingCall_Command
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "有効")]
        public string 有効 { get; set; }
        [DataMember(Name = "着信TEL")]
        public string 着信TEL { get; set; }
        [DataMember(Name = "相手TEL")]
        public string 相手TEL { get; set; }
        [DataMember(Name = "呼出コマンド")]
        public string 呼出コマンド { get; set; }
    }

    /// <summary>
    /// 対象回線No and 対象顧客ID are declared as single strings, not collections, so whatever set of
    /// targets they name travels as one text value.
    /// </summary>
    [DataContract()]
    public class Request_Notification_LINE_AccessToken
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "有効")]
        public string 有効 { get; set; }
        [DataMember(Name = "アクセストークン")]
        public string アクセストークン { get; set; }
        [DataMember(Name = "対象回線No")]
        public string 対象回線No { get; set; }
        [DataMember(Name = "対象顧客ID")]
        public string 対象顧客ID { get; set; }
    }

    /// <summary>
    /// Same layout as Request_Notification_LINE_AccessToken, with メールアドレス and 文字コード in place of
    /// アクセストークン; 文字コード is free text, not an Encoding.
    /// </summary>
    [DataContract()]
    public class Request_Notification_Email_Address
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "有効")]
        public string 有効 { get; set; }
        [DataMember(Name = "メールアドレス")]
        public string メールアドレス { get; set; }
        [DataMember(Name = "文字コード")]
        public string 文字コード { get; set; }
        [DataMember(Name = "対象回線No")]
        public string 対象回線No { get; set; }
        [DataMember(Name = "対象顧客ID")]
        public string 対象顧客ID { get; set; }
    }

    /// <summary>
    /// A flag, a display name and a URL, keyed by ID; the URL is not checked or parsed here.
    /// </summary>
    [DataContract()]
    public class Request_PhoneNumber_SearchSite
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "有効")]
        public string 有効 { get; set; }
        [DataMember(Name = "サイト名")]
        public string サイト名 { get; set; }
        [DataMember(Name = "URL")]
        public string URL { get; set; }
    }

    /// <summary>
    /// The mail message definition is the only one with a 件名 and a body format member;
    /// 本文テキストフォーマット, like the rest, is plain text.
    /// </summary>
    [DataContract()]
    public class Request_MessDef_Mail
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "件名")]
        public string 件名 { get; set; }
        [DataMember(Name = "メッセージ")]
        public string メッセージ { get; set; }
        [DataMember(Name = "本文テキストフォーマット")]
        public string 本文テキストフォーマット { get; set; }
    }

    /// <summary>
    /// The LINE definition carries only an ID and the message text.
    /// </summary>
    [DataContract()]
    public class Request_MessDef_Line
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "メッセージ")]
        public string メッセージ { get; set; }
    }

    /// <summary>
    /// The toast definition adds タイトル to the message text, unlike the LINE one.
    /// </summary>
    [DataContract()]
    public class Request_MessDef_Toast
    {
        [DataMember(Name = "ID")]
        public long ID { get; set; }
        [DataMember(Name = "タイトル")]
        public string タイトル { get; set; }
        [DataMember(Name = "メッセージ")]
        public string メッセージ { get; set; }
    }
}
