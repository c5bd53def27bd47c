/*
 * Holds one license activation row as filled by オンラインアクティベーション一覧 from service JSON; Json.NET
 * matches properties to JSON keys by name, so a renamed property is left unfilled.
 */
using System;

namespace WpfSmartConnect
{
    // データベースのオンラインアクティベーションテーブルと定義・レイアウトを合わせること。

    class オンラインアクティベーション
    {
        public Int64 ID { get; set; }
        public string クライアント名 { get; set; }
        public string ライセンスコード { get; set; }
        public string 状態 { get; set; }
        public string 詳細 { get; set; }
        public string オプション1 { get; set; }
        public string オプション2 { get; set; }
        public string オプション3 { get; set; }
        public string オプション4 { get; set; }
        public string オプション5 { get; set; }
        public string ハッシュ値 { get; set; }
        public string 最終マイグレーション日時 { get; set; }
        public string データ更新日時 { get; set; }

    }
}
