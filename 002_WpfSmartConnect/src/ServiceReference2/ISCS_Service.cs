namespace WpfSmartConnect.ServiceReference2
{
    using System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference2.ISCS_Service")]
    public interface ISCS_Service
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/バージョン", ReplyAction="http://tempuri.org/ISCS_Service/バージョンResponse")]
        string バージョン();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/バージョン", ReplyAction="http://tempuri.org/ISCS_Service/バージョンResponse")]
        System.Threading.Tasks.Task<string> バージョンAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/ライセンス", ReplyAction="http://tempuri.org/ISCS_Service/ライセンスResponse")]
        string ライセンス();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/ライセンス", ReplyAction="http://tempuri.org/ISCS_Service/ライセンスResponse")]
        System.Threading.Tasks.Task<string> ライセンスAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/認証アクセスコード", ReplyAction="http://tempuri.org/ISCS_Service/認証アクセスコードResponse")]
        string 認証アクセスコード();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/認証アクセスコード", ReplyAction="http://tempuri.org/ISCS_Service/認証アクセスコードResponse")]
        System.Threading.Tasks.Task<string> 認証アクセスコードAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/体験モード残日数", ReplyAction="http://tempuri.org/ISCS_Service/体験モード残日数Response")]
        string[] 体験モード残日数();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/体験モード残日数", ReplyAction="http://tempuri.org/ISCS_Service/体験モード残日数Response")]
        System.Threading.Tasks.Task<string[]> 体験モード残日数Async();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/収容回線", ReplyAction="http://tempuri.org/ISCS_Service/収容回線Response")]
        string 収容回線(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/収容回線", ReplyAction="http://tempuri.org/ISCS_Service/収容回線Response")]
        System.Threading.Tasks.Task<string> 収容回線Async(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/SIPサーバー接続設定", ReplyAction="http://tempuri.org/ISCS_Service/SIPサーバー接続設定Response")]
        string SIPサーバー接続設定(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/SIPサーバー接続設定", ReplyAction="http://tempuri.org/ISCS_Service/SIPサーバー接続設定Response")]
        System.Threading.Tasks.Task<string> SIPサーバー接続設定Async(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/接続中クライアント", ReplyAction="http://tempuri.org/ISCS_Service/接続中クライアントResponse")]
        string 接続中クライアント();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/接続中クライアント", ReplyAction="http://tempuri.org/ISCS_Service/接続中クライアントResponse")]
        System.Threading.Tasks.Task<string> 接続中クライアントAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/顧客アドレス帳", ReplyAction="http://tempuri.org/ISCS_Service/顧客アドレス帳Response")]
        string 顧客アドレス帳(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/顧客アドレス帳", ReplyAction="http://tempuri.org/ISCS_Service/顧客アドレス帳Response")]
        System.Threading.Tasks.Task<string> 顧客アドレス帳Async(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/着信記録", ReplyAction="http://tempuri.org/ISCS_Service/着信記録Response")]
        string 着信記録(int top, bool descending, long k_id, string[] from, string upd_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/着信記録", ReplyAction="http://tempuri.org/ISCS_Service/着信記録Response")]
        System.Threading.Tasks.Task<string> 着信記録Async(int top, bool descending, long k_id, string[] from, string upd_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/着信時URL呼出", ReplyAction="http://tempuri.org/ISCS_Service/着信時URL呼出Response")]
        string 着信時URL呼出(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/着信時URL呼出", ReplyAction="http://tempuri.org/ISCS_Service/着信時URL呼出Response")]
        System.Threading.Tasks.Task<string> 着信時URL呼出Async(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/着信時コマンド呼出", ReplyAction="http://tempuri.org/ISCS_Service/着信時コマンド呼出Response")]
        string 着信時コマンド呼出(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/着信時コマンド呼出", ReplyAction="http://tempuri.org/ISCS_Service/着信時コマンド呼出Response")]
        System.Threading.Tasks.Task<string> 着信時コマンド呼出Async(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/通知先LINEアクセストークン", ReplyAction="http://tempuri.org/ISCS_Service/通知先LINEアクセストークンResponse")]
        string 通知先LINEアクセストークン(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/通知先LINEアクセストークン", ReplyAction="http://tempuri.org/ISCS_Service/通知先LINEアクセストークンResponse")]
        System.Threading.Tasks.Task<string> 通知先LINEアクセストークンAsync(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/通知先メールアドレス", ReplyAction="http://tempuri.org/ISCS_Service/通知先メールアドレスResponse")]
        string 通知先メールアドレス(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/通知先メールアドレス", ReplyAction="http://tempuri.org/ISCS_Service/通知先メールアドレスResponse")]
        System.Threading.Tasks.Task<string> 通知先メールアドレスAsync(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/電話番号検索サイト", ReplyAction="http://tempuri.org/ISCS_Service/電話番号検索サイトResponse")]
        string 電話番号検索サイト(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/電話番号検索サイト", ReplyAction="http://tempuri.org/ISCS_Service/電話番号検索サイトResponse")]
        System.Threading.Tasks.Task<string> 電話番号検索サイトAsync(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/メッセージ定義_メール用", ReplyAction="http://tempuri.org/ISCS_Service/メッセージ定義_メール用Response")]
        string メッセージ定義_メール用(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/メッセージ定義_メール用", ReplyAction="http://tempuri.org/ISCS_Service/メッセージ定義_メール用Response")]
        System.Threading.Tasks.Task<string> メッセージ定義_メール用Async(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/メッセージ定義_LINE用", ReplyAction="http://tempuri.org/ISCS_Service/メッセージ定義_LINE用Response")]
        string メッセージ定義_LINE用(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/メッセージ定義_LINE用", ReplyAction="http://tempuri.org/ISCS_Service/メッセージ定義_LINE用Response")]
        System.Threading.Tasks.Task<string> メッセージ定義_LINE用Async(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/メッセージ定義_トースト用", ReplyAction="http://tempuri.org/ISCS_Service/メッセージ定義_トースト用Response")]
        string メッセージ定義_トースト用(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/メッセージ定義_トースト用", ReplyAction="http://tempuri.org/ISCS_Service/メッセージ定義_トースト用Response")]
        System.Threading.Tasks.Task<string> メッセージ定義_トースト用Async(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/メールアカウント", ReplyAction="http://tempuri.org/ISCS_Service/メールアカウントResponse")]
        string メールアカウント(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/メールアカウント", ReplyAction="http://tempuri.org/ISCS_Service/メールアカウントResponse")]
        System.Threading.Tasks.Task<string> メールアカウントAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/オンラインアクティベーション", ReplyAction="http://tempuri.org/ISCS_Service/オンラインアクティベーションResponse")]
        string オンラインアクティベーション(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/オンラインアクティベーション", ReplyAction="http://tempuri.org/ISCS_Service/オンラインアクティベーションResponse")]
        System.Threading.Tasks.Task<string> オンラインアクティベーションAsync(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/データバックアップ", ReplyAction="http://tempuri.org/ISCS_Service/データバックアップResponse")]
        string データバックアップ(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/データバックアップ", ReplyAction="http://tempuri.org/ISCS_Service/データバックアップResponse")]
        System.Threading.Tasks.Task<string> データバックアップAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/ユーザー管理", ReplyAction="http://tempuri.org/ISCS_Service/ユーザー管理Response")]
        string ユーザー管理(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/ユーザー管理", ReplyAction="http://tempuri.org/ISCS_Service/ユーザー管理Response")]
        System.Threading.Tasks.Task<string> ユーザー管理Async(string json, string del_json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/CSVデータ出力", ReplyAction="http://tempuri.org/ISCS_Service/CSVデータ出力Response")]
        string CSVデータ出力(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/CSVデータ出力", ReplyAction="http://tempuri.org/ISCS_Service/CSVデータ出力Response")]
        System.Threading.Tasks.Task<string> CSVデータ出力Async(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/EXCELデータ出力", ReplyAction="http://tempuri.org/ISCS_Service/EXCELデータ出力Response")]
        string EXCELデータ出力(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/EXCELデータ出力", ReplyAction="http://tempuri.org/ISCS_Service/EXCELデータ出力Response")]
        System.Threading.Tasks.Task<string> EXCELデータ出力Async(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/GetStream", ReplyAction="http://tempuri.org/ISCS_Service/GetStreamResponse")]
        System.IO.Stream GetStream(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCS_Service/GetStream", ReplyAction="http://tempuri.org/ISCS_Service/GetStreamResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetStreamAsync(string filePath);
    }
}
