/*
 * Holds one LINE access token notification row; the enabled flag and the target line and customer
 * IDs are strings.
 */
using System;

namespace WpfSmartConnect
{
    // データベースの通知先LINEアクセストークンテーブルと定義・レイアウトを合わせること。

    class 通知先LINEアクセストークン
    {
        public Int64 ID { get; set; }
        public string 有効 { get; set; }
        public string アクセストークン { get; set; }
        public string 対象回線No { get; set; }
        public string 対象顧客ID { get; set; }
    }
}
