/*
 * Plain data classes, each an ID of type long plus string properties, with no logic of their own.
 * They hold CSV and Excel output choices, backup mode, paths and schedule, toast, LINE and mail
 * message texts, and mail account details. Every value except the ID is a string, so the code that
 * reads or writes them must parse and format any flags, ports, times and intervals.
 */
using System.Net.NetworkInformation;
using System.Windows.Controls;
using System.Windows;

namespace WpfSmartConnect
{
    internal class CSVデータ出力
    {
        public long ID { get; set; }
        public string すべてにチェックを付ける { get; set; }
    }

    internal class EXCELデータ出力
    {
        public long ID { get; set; }
        public string すべてにチェックを付ける { get; set; }
    }

    internal class データバックアップ
    {
        public long ID { get; set; }

        /// <summary>
        /// The mode is free text, and nothing here limits which strings are allowed.
        /// </summary>
        public string バックアップモード { get; set; }

        public string 手動バックアップ先パス { get; set; }
        public string 自動バックアップ先フォルダパス { get; set; }

        public string バックアップ曜日 { get; set; }
        public string バックアップ開始時刻 { get; set; }
    }
    internal class メッセージ定義_トースト用
    {
        public long ID { get; set; }
        public string タイトル { get; set; }
        public string メッセージ { get; set; }
    }

    internal class メールアカウント
    {
        public long ID { get; set; }

        /// <summary>
        /// アカウント名
        /// </summary>
        public string アカウント名 { get; set; }

        public string パスワード { get; set; }
        public string 送信者名 { get; set; }

        public string 受信方式 { get; set; }

        public string 受信メールサーバーアドレス { get; set; }

        public string 送信メールサーバーアドレス { get; set; }
        /// <summary>
        /// Port numbers are strings, so nothing here rejects non-numeric text or values outside 0
        /// to 65535.
        /// </summary>
        public string 受信メールサーバーポート番号 { get; set; }
        public string 送信メールサーバーポート番号 { get; set; }
        /// <summary>
        /// These on/off options are strings rather than bool, so the stored text decides how they
        /// are read.
        /// </summary>
        public string 受信メールにSSLを使う { get; set; }
        public string 送信メールにSSLを使う { get; set; }
        public string 送信サーバーは認証が必要 { get; set; }
        public string 受信時と同じ認証を使う { get; set; }
        public string SMTP認証_送信ユーザー名 { get; set; }
        public string SMTP認証_送信パスワード { get; set; }
        public string 同期オプション { get; set; }
        public string 同期間隔 { get; set; }
        public string IMAP用別アカウント名 { get; set; }
    }

    internal class メッセージ定義_LINE用
    {
        public long ID { get; set; }
        public string メッセージ { get; set; }
    }

    internal class メッセージ定義_メール用
    {
        public long ID { get; set; }
        public string 件名 { get; set; }
        public string メッセージ { get; set; }
        public string 本文テキストフォーマット { get; set; }
    }
}
