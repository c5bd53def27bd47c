/*
 * Holds one user account row read from service JSON by ユーザー管理一覧, which offers four fixed choices
 * for 属性.
 */
using System;

namespace WpfSmartConnect
{
    // データベースのユーザー管理テーブルと定義・レイアウトを合わせること。

    class ユーザー管理
    {
        public Int64 ID { get; set; }
        public string ユーザー名 { get; set; }
        public string パスワード { get; set; }
        public string 属性 { get; set; }        
        public string 画面表示NG { get; set; }
        public string 登録NG { get; set; }
    }
}
