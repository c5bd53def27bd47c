/*
 * Loads every number lookup site row once, in the constructor, from the service at the configured
 * server. A WCF client fetches the rows as JSON, which is deserialized into an observable list for
 * display. An empty list is then made for deleted rows. The client is closed before the
 * constructor returns. Each failure kind shows and logs its own dialog and aborts the client. The
 * constructor never throws, but both get-only lists stay null after a failure.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using WpfSmartConnect.ServiceReference2;

namespace WpfSmartConnect
{
    class 電話番号検索サイト一覧
    {
        /// <summary>
        /// 電話番号検索サイトの表示・保管用リスト
        /// </summary>
        public ObservableCollection<電話番号検索サイト> d_電話番号検索サイト { get; }
        /// <summary>
        /// 電話番号検索サイトの削除用リスト
        /// </summary>
        public ObservableCollection<電話番号検索サイト> d_電話番号検索サイト_削除済み { get; }

        // WCF通信用のクライアントオブジェクトを作成します。
        private SCS_ServiceClient _client = null;

        /// <summary>
        /// 電話番号検索サイトの表示用リストのデバッグ&登録
        /// </summary>
        public 電話番号検索サイト一覧()
        {
            // エラーキャッチ
            try
            {
                WpfSmartConnect.Properties.Settings app = WpfSmartConnect.Properties.Settings.Default;

                _client = new SCS_ServiceClient();
                // The host is the SvrAddr setting; port 55963 and the service path are fixed, and
                // the binding comes from configuration.
                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // SCS経由でデータベースより電話番号検索サイトを取得
                string jti = _client.電話番号検索サイト(null, null);

                // JSON型パーサー
                d_電話番号検索サイト = JsonConvert.DeserializeObject<ObservableCollection<電話番号検索サイト>>(jti);

                // Made only after a successful parse, so it is null exactly when an earlier step
                // threw.
                d_電話番号検索サイト_削除済み = new ObservableCollection<電話番号検索サイト>();

                // クライアントをクローズ・開放
                if (_client != null) { _client.Close(); _client = null; }
            }
            // エラーキャッチ
            catch (System.ServiceModel.FaultException)
            {
                // Placed before the CommunicationException catch because FaultException is its
                // subclass.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // Abort releases the channel without a graceful close, which a faulted channel
                // cannot do, and _client is cleared.
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }

            }
            // エラーキャッチ
            catch (System.TimeoutException)
            {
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
                // Other exceptions, such as a JSON parse error, show their own message under the
                // caption エラー.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
        }

    }
}
