/*
 * Holds one number lookup site row read by 電話番号検索サイト一覧; 有効 is a string, not a bool.
 */
using System;

namespace WpfSmartConnect
{
    // データベースの電話番号検索サイトテーブルと定義・レイアウトを合わせること。

    class 電話番号検索サイト
    {
        public Int64 ID { get; set; }
        public string 有効 { get; set; }
        public string サイト名 { get; set; }
        public string URL { get; set; }

    }
}
