/*
 * Fetches every customer address book entry once, in the constructor, as a JSON string from the
 * service at the configured server. The entries are deserialized into an observable list, and the
 * constructor builds the two 性別 choices and an empty list for deleted entries. The WCF client is
 * closed before returning. Failures are caught per exception type, shown and logged through
 * Logs_MessageBox, and the client is aborted. All three get-only lists then stay null.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Windows;
using WpfSmartConnect.ServiceReference2;

namespace WpfSmartConnect
{
    class 顧客アドレス帳一覧
    {
        /// <summary>
        /// 顧客アドレス帳の表示・保管用リスト
        /// </summary>
        public ObservableCollection<顧客アドレス帳> d_顧客アドレス帳 { get; }
        /// <summary>
        /// 顧客アドレス帳の削除用リスト
        /// </summary>
        public ObservableCollection<顧客アドレス帳> d_顧客アドレス帳_削除済み { get; }
        /// <summary>
        /// 顧客アドレス帳の性別リスト
        /// </summary>
        public ObservableCollection<string> d_性別 { get; }

        // WCF通信用のクライアントオブジェクトを作成します。
        private SCS_ServiceClient _client = null;

        /// <summary>
        /// 顧客アドレス帳の表示用リストのデバッグ&登録
        /// </summary>
        public 顧客アドレス帳一覧()
        {
            // エラーキャッチ
            try
            {
                WpfSmartConnect.Properties.Settings app = WpfSmartConnect.Properties.Settings.Default;

                _client = new SCS_ServiceClient();
                // The host comes from the SvrAddr setting; port 55963 and the service path are
                // fixed here.
                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // SCS経由でデータベースより顧客アドレス帳を取得
                string jti = _client.顧客アドレス帳(null, null);

                // JSON型パーサー
                d_顧客アドレス帳 = JsonConvert.DeserializeObject<ObservableCollection<顧客アドレス帳>>(jti);

                // Fixed two-item list of 性別 choices, made only on success like the other lists.
                d_性別 = new ObservableCollection<string>();
                d_性別.Add("男");
                d_性別.Add("女");

                // Starts empty, so the deleted-entry list exists exactly when the fetch and parse
                // succeeded.
                d_顧客アドレス帳_削除済み = new ObservableCollection<顧客アドレス帳>();

                // クライアントをクローズ・開放
                if (_client != null) { _client.Close(); _client = null; }
            }
            // エラーキャッチ
            catch (System.ServiceModel.FaultException)
            {
                // Must precede the CommunicationException catch, since FaultException derives from
                // it.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }

            }
            // エラーキャッチ
            catch (System.TimeoutException)
            {
                // The timeout and connection-failure dialogs ask the user to check the server
                // address and whether the service is installed; both use the caption the next Show
                // call closes.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。" +
                    "\r\n\r\n以下の確認をしてください。" +
                    "\r\n 1. サーバーアドレスが間違っていないか？" +
                    "\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？"
                    , "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            // エラーキャッチ
            catch (System.ServiceModel.CommunicationException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。" +
                    "\r\n\r\n以下の確認をしてください。" +
                    "\r\n 1. サーバーアドレスが間違っていないか？" +
                    "\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？"
                    , "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            // エラーキャッチ
            catch (Exception ex)
            {
                // Any other exception, e.g. from JSON parsing, is shown with its own message and
                // caption エラー.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // Abort drops the channel immediately, as Close on a faulted channel would throw;
                // _client is then cleared.
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
        }

    }
}
