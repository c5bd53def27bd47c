/*
 * Holds one customer address book entry, filled by 顧客アドレス帳一覧 from service JSON by matching
 * property names to keys. 顧客ID is the Int64 key, and every other field, birth date included, is a
 * string except the photo.
 */
using System;

namespace WpfSmartConnect
{
    // データベースの顧客アドレス帳テーブルと定義・レイアウトを合わせること。

    class 顧客アドレス帳
    {        
        public Int64 顧客ID { get; set; }
        public string 会社名 { get; set; }
        public string 会社名ふりがな { get; set; }
        public string 電話1 { get; set; }
        public string 電話2 { get; set; }
        public string 電話3 { get; set; }
        public string FAX { get; set; }
        public string 携帯電話 { get; set; }
        public string IP電話 { get; set; }
        public string 担当者名 { get; set; }
        public string 担当者名ふりがな { get; set; }
        public string 生年月日 { get; set; }
        public string 性別 { get; set; }
        public string 部署 { get; set; }
        public string 役職 { get; set; }
        public string 電子メール1 { get; set; }
        public string 電子メール2 { get; set; }
        public string URL { get; set; }
        /// <summary>
        /// Json.NET reads a byte array from a base64 JSON string; the photo is null when its key is
        /// missing or null.
        /// </summary>
        public byte[] 顔写真イメージ { get; set; }
        public string 郵便番号 { get; set; }
        public string 住所1 { get; set; }
        public string 住所2 { get; set; }
        public string 連絡先 { get; set; }
        public string 連絡方法 { get; set; }
        public string メモ { get; set; }
    }
}
