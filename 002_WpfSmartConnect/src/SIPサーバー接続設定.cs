/*
 * Holds one SIP server connection row with an Int64 ID; every other column, port and timestamps
 * included, is a string, so parsing and checks fall to the code that uses them.
 */
using System;

namespace WpfSmartConnect
{
    // データベースのSIPサーバー接続設定テーブルと定義・レイアウトを合わせること。

    class SIPサーバー接続設定
    {
        public Int64 ID { get; set; }
        public string レジスト { get; set; }
        public string 状態 { get; set; }
        public string 接続先名 { get; set; }
        public string アドレスまたはドメイン { get; set; }
        public string ダイジェスト認証 { get; set; }
        public string ユーザーID { get; set; }
        public string パスワード { get; set; }
        public string 内線番号 { get; set; }
        public string ポート番号 { get; set; }
        public string 最終マイグレーション日時 { get; set; }
        public string データ更新日時 { get; set; }

    }
}
