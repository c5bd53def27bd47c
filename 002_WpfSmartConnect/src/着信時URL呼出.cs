/*
 * Holds one row pairing an incoming number and a caller number with a URL to call; all fields but
 * ID are strings.
 */
using System;

namespace WpfSmartConnect
{
    // データベースの着信時URL呼出テーブルと定義・レイアウトを合わせること。

    class 着信時URL呼出
    {
        public Int64 ID { get; set; }
        public string 有効 { get; set; }
        public string 着信TEL { get; set; }
        public string 相手TEL { get; set; }
        public string 呼出URL { get; set; }
    }
}
