/*
 * Offers a second WCF contract of operations that take and return plain strings, with no HTTP
 * attributes attached. Ten operations take a json string plus a del_json string, others take a
 * single json or nothing, and 着信記録 takes query-style arguments with upd_json. GetStream returns a
 * Stream for a path the caller supplies.
 */
using System.Linq;
using System.ServiceModel;
using System.IO;

namespace SmartConnectService
{
    [ServiceContract]
    public interface ISCS_Service
    {
        #region 操作
        [OperationContract]
        string バージョン();

        [OperationContract]
        string ライセンス();

        [OperationContract]
        string 認証アクセスコード();

        [OperationContract]
        string[] 体験モード残日数();

        [OperationContract]
        string 収容回線(string json, string del_json);

        [OperationContract]
        string SIPサーバー接続設定(string json, string del_json);

        [OperationContract]
        string 接続中クライアント();

        [OperationContract]
        string 顧客アドレス帳(string json, string del_json);

        /// <summary>
        /// The = defaults are C# compile-time values only and are not in the service metadata, so
        /// callers going through a generated proxy must pass every argument.
        /// </summary>
        [OperationContract]
        string 着信記録(int top = 0, bool descending = true, long k_id = 0, string[] from = null, string upd_json = null);

        [OperationContract]
        string 着信時URL呼出(string json, string del_json);

        [OperationContract]
        string 着信時コマンド呼出(string json, string del_json);

        [OperationContract]
        string 通知先LINEアクセストークン(string json, string del_json);

        [OperationContract]
        string 通知先メールアドレス(string json, string del_json);

        [OperationContract]
        string 電話番号検索サイト(string json, string del_json);

        [OperationContract]
        string メッセージ定義_メール用(string json);

        [OperationContract]
        string メッセージ定義_LINE用(string json);

        [OperationContract]
        string メッセージ定義_トースト用(string json);

        [OperationContract]
        string メールアカウント(string json);

        [OperationContract]
        string オンラインアクティベーション(string json, string del_json);

        [OperationContract]
        string データバックアップ(string json);

        [OperationContract]
        string ユーザー管理(string json, string del_json);

        [OperationContract]
        string CSVデータ出力(string json);

        [OperationContract]
        string EXCELデータ出力(string json);
        #endregion

        /// <summary>
        /// This is the only operation here that returns Stream. The path comes from the caller, and
        /// the binding's transfer mode decides whether the content is buffered or streamed.
        /// </summary>
        [OperationContract]
        Stream GetStream(string filePath);
    }
}
