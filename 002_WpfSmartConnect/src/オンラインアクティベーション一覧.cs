/*
 * Loads all license activation rows once, in the constructor, from the service at the configured
 * server. A WCF client fetches the rows as a JSON string, which is deserialized into an observable
 * list for display. An empty list is then made to collect deleted rows. The client lives only
 * inside the constructor. On any failure an error dialog is shown and logged through
 * Logs_MessageBox and the client is aborted. Because the get-only properties can be set only here,
 * both lists stay null after a failure, so callers must check them.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using WpfSmartConnect.ServiceReference2;

namespace WpfSmartConnect
{
    class オンラインアクティベーション一覧
    {
        /// <summary>
        /// オンラインアクティベーションの表示・保管用リスト
        /// </summary>
        public ObservableCollection<オンラインアクティベーション> d_オンラインアクティベーション { get; }
        /// <summary>
        /// オンラインアクティベーションの削除用リスト
        /// </summary>
        public ObservableCollection<オンラインアクティベーション> d_オンラインアクティベーション_削除済み { get; }

        // WCF通信用のクライアントオブジェクトを作成します。
        private SCS_ServiceClient _client = null;

        /// <summary>
        /// オンラインアクティベーションの表示用リストのデバッグ&登録
        /// </summary>
        public オンラインアクティベーション一覧()
        {
            // エラーキャッチ
            try
            {
                WpfSmartConnect.Properties.Settings app = WpfSmartConnect.Properties.Settings.Default;

                _client = new SCS_ServiceClient();
                // Only the address comes from settings: the host is SvrAddr, with fixed port 55963
                // and service path, while the binding and timeouts stay those of the client's
                // configuration.
                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // SCS経由でデータベースよりオンラインアクティベーションを取得
                string jti = _client.オンラインアクティベーション(null, null);

                // JSON型パーサー
                d_オンラインアクティベーション = JsonConvert.DeserializeObject<ObservableCollection<オンラインアクティベーション>>(jti);
                // Made only after deserialization succeeds, so it is null whenever a failure left
                // the main list null; a JSON null response gives a null main list but an empty one
                // here.
                d_オンラインアクティベーション_削除済み = new ObservableCollection<オンラインアクティベーション>();

                // クライアントをクローズ・開放
                if (_client != null) { _client.Close(); _client = null; }
            }
            // エラーキャッチ
            catch (System.ServiceModel.FaultException)
            {
                // FaultException derives from CommunicationException, so this catch must stay
                // above that one to be reached; TimeoutException is not a CommunicationException.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // Abort drops the channel without the closing handshake a faulted channel cannot
                // complete; clearing _client leaves no channel referenced.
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
                // Any other error, such as malformed JSON, shows the exception text under the
                // caption エラー, which a later Logs_MessageBox call does not close.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
        }

    }
}
