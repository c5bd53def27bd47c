/*
 * Holds one notification e-mail row; 有効, 文字コード and the target line and customer IDs are all
 * strings.
 */
using System;

namespace WpfSmartConnect
{
    // データベースの通知先メールアドレステーブルと定義・レイアウトを合わせること。

    class 通知先メールアドレス
    {
        public Int64 ID { get; set; }
        public string 有効 { get; set; }
        public string メールアドレス { get; set; }
        public string 文字コード { get; set; }
        public string 対象回線No { get; set; }
        public string 対象顧客ID { get; set; }
    }
}
