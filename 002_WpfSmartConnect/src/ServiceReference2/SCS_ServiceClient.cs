namespace WpfSmartConnect.ServiceReference2 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SCS_ServiceClient : System.ServiceModel.ClientBase<ISCS_Service>, ISCS_Service {
        public SCS_ServiceClient() {
        }
        
        public SCS_ServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SCS_ServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SCS_ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SCS_ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string バージョン() {
            return base.Channel.バージョン();
        }
        
        public System.Threading.Tasks.Task<string> バージョンAsync() {
            return base.Channel.バージョンAsync();
        }
        
        public string ライセンス() {
            return base.Channel.ライセンス();
        }
        
        public System.Threading.Tasks.Task<string> ライセンスAsync() {
            return base.Channel.ライセンスAsync();
        }
        
        public string 認証アクセスコード() {
            return base.Channel.認証アクセスコード();
        }
        
        public System.Threading.Tasks.Task<string> 認証アクセスコードAsync() {
            return base.Channel.認証アクセスコードAsync();
        }
        
        public string[] 体験モード残日数() {
            return base.Channel.体験モード残日数();
        }
        
        public System.Threading.Tasks.Task<string[]> 体験モード残日数Async() {
            return base.Channel.体験モード残日数Async();
        }
        
        public string 収容回線(string json, string del_json) {
            return base.Channel.収容回線(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> 収容回線Async(string json, string del_json) {
            return base.Channel.収容回線Async(json, del_json);
        }
        
        public string SIPサーバー接続設定(string json, string del_json) {
            return base.Channel.SIPサーバー接続設定(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> SIPサーバー接続設定Async(string json, string del_json) {
            return base.Channel.SIPサーバー接続設定Async(json, del_json);
        }
        
        public string 接続中クライアント() {
            return base.Channel.接続中クライアント();
        }
        
        public System.Threading.Tasks.Task<string> 接続中クライアントAsync() {
            return base.Channel.接続中クライアントAsync();
        }
        
        public string 顧客アドレス帳(string json, string del_json) {
            return base.Channel.顧客アドレス帳(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> 顧客アドレス帳Async(string json, string del_json) {
            return base.Channel.顧客アドレス帳Async(json, del_json);
        }
        
        public string 着信記録(int top, bool descending, long k_id, string[] from, string upd_json) {
            return base.Channel.着信記録(top, descending, k_id, from, upd_json);
        }
        
        public System.Threading.Tasks.Task<string> 着信記録Async(int top, bool descending, long k_id, string[] from, string upd_json) {
            return base.Channel.着信記録Async(top, descending, k_id, from, upd_json);
        }
        
        public string 着信時URL呼出(string json, string del_json) {
            return base.Channel.着信時URL呼出(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> 着信時URL呼出Async(string json, string del_json) {
            return base.Channel.着信時URL呼出Async(json, del_json);
        }
        
        public string 着信時コマンド呼出(string json, string del_json) {
            return base.Channel.着信時コマンド呼出(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> 着信時コマンド呼出Async(string json, string del_json) {
            return base.Channel.着信時コマンド呼出Async(json, del_json);
        }
        
        public string 通知先LINEアクセストークン(string json, string del_json) {
            return base.Channel.通知先LINEアクセストークン(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> 通知先LINEアクセストークンAsync(string json, string del_json) {
            return base.Channel.通知先LINEアクセストークンAsync(json, del_json);
        }
        
        public string 通知先メールアドレス(string json, string del_json) {
            return base.Channel.通知先メールアドレス(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> 通知先メールアドレスAsync(string json, string del_json) {
            return base.Channel.通知先メールアドレスAsync(json, del_json);
        }
        
        public string 電話番号検索サイト(string json, string del_json) {
            return base.Channel.電話番号検索サイト(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> 電話番号検索サイトAsync(string json, string del_json) {
            return base.Channel.電話番号検索サイトAsync(json, del_json);
        }
        
        public string メッセージ定義_メール用(string json) {
            return base.Channel.メッセージ定義_メール用(json);
        }
        
        public System.Threading.Tasks.Task<string> メッセージ定義_メール用Async(string json) {
            return base.Channel.メッセージ定義_メール用Async(json);
        }
        
        public string メッセージ定義_LINE用(string json) {
            return base.Channel.メッセージ定義_LINE用(json);
        }
        
        public System.Threading.Tasks.Task<string> メッセージ定義_LINE用Async(string json) {
            return base.Channel.メッセージ定義_LINE用Async(json);
        }
        
        public string メッセージ定義_トースト用(string json) {
            return base.Channel.メッセージ定義_トースト用(json);
        }
        
        public System.Threading.Tasks.Task<string> メッセージ定義_トースト用Async(string json) {
            return base.Channel.メッセージ定義_トースト用Async(json);
        }
        
        public string メールアカウント(string json) {
            return base.Channel.メールアカウント(json);
        }
        
        public System.Threading.Tasks.Task<string> メールアカウントAsync(string json) {
            return base.Channel.メールアカウントAsync(json);
        }
        
        public string オンラインアクティベーション(string json, string del_json) {
            return base.Channel.オンラインアクティベーション(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> オンラインアクティベーションAsync(string json, string del_json) {
            return base.Channel.オンラインアクティベーションAsync(json, del_json);
        }
        
        public string データバックアップ(string json) {
            return base.Channel.データバックアップ(json);
        }
        
        public System.Threading.Tasks.Task<string> データバックアップAsync(string json) {
            return base.Channel.データバックアップAsync(json);
        }
        
        public string ユーザー管理(string json, string del_json) {
            return base.Channel.ユーザー管理(json, del_json);
        }
        
        public System.Threading.Tasks.Task<string> ユーザー管理Async(string json, string del_json) {
            return base.Channel.ユーザー管理Async(json, del_json);
        }
        
        public string CSVデータ出力(string json) {
            return base.Channel.CSVデータ出力(json);
        }
        
        public System.Threading.Tasks.Task<string> CSVデータ出力Async(string json) {
            return base.Channel.CSVデータ出力Async(json);
        }
        
        public string EXCELデータ出力(string json) {
            return base.Channel.EXCELデータ出力(json);
        }
        
        public System.Threading.Tasks.Task<string> EXCELデータ出力Async(string json) {
            return base.Channel.EXCELデータ出力Async(json);
        }
        
        public System.IO.Stream GetStream(string filePath) {
            return base.Channel.GetStream(filePath);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetStreamAsync(string filePath) {
            return base.Channel.GetStreamAsync(filePath);
        }
    }
}
