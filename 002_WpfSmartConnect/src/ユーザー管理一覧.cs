/*
 * Fetches all user account rows once, in the constructor, as JSON through a WCF client pointed at
 * the configured server, and deserializes them into an observable list. It also builds the fixed
 * list of 属性 choices and an empty list for deleted rows. The client is closed before the
 * constructor returns. Errors are caught, shown and logged, never rethrown. The constructor
 * therefore always completes, but after a failure all three get-only lists stay null.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using WpfSmartConnect.ServiceReference2;

namespace WpfSmartConnect
{
    class ユーザー管理一覧
    {
        /// <summary>
        /// ユーザー管理の表示・保管用リスト
        /// </summary>
        public ObservableCollection<ユーザー管理> d_ユーザー管理 { get; }
        /// <summary>
        /// ユーザー管理の削除用リスト
        /// </summary>
        public ObservableCollection<ユーザー管理> d_ユーザー管理_削除済み { get; }
        /// <summary>
        /// ユーザー管理の属性リスト
        /// </summary>
        public ObservableCollection<string> d_属性 { get; }

        // WCF通信用のクライアントオブジェクトを作成します。
        private SCS_ServiceClient _client = null;

        /// <summary>
        /// ユーザー管理の表示用リストのデバッグ&登録
        /// </summary>
        public ユーザー管理一覧()
        {
            // エラーキャッチ
            try
            {
                WpfSmartConnect.Properties.Settings app = WpfSmartConnect.Properties.Settings.Default;

                _client = new SCS_ServiceClient();
                // The endpoint is the SvrAddr setting with a fixed port 55963 and service path;
                // the rest of the client setup comes from configuration.
                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // SCS経由でデータベースよりユーザー管理を取得
                string jti = _client.ユーザー管理(null, null);

                // JSON型パーサー
                d_ユーザー管理 = JsonConvert.DeserializeObject<ObservableCollection<ユーザー管理>>(jti);

                // The four 属性 choices are fixed here in display order and set only after the fetch
                // and parse succeed, so d_属性 is null after a failed load too.
                d_属性 = new ObservableCollection<string>();
                d_属性.Add("管理者");
                d_属性.Add("一般");
                d_属性.Add("ゲスト");
                d_属性.Add("その他");

                // Starts empty; it is null only when an earlier step threw.
                d_ユーザー管理_削除済み = new ObservableCollection<ユーザー管理>();

                // クライアントをクローズ・開放
                if (_client != null) { _client.Close(); _client = null; }
            }
            // エラーキャッチ
            catch (System.ServiceModel.FaultException)
            {
                // This catch sits above the CommunicationException one because FaultException is
                // its subclass and would otherwise never reach here.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // Abort ends the channel at once, as a faulted channel cannot close gracefully;
                // _client is cleared afterwards.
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
                // Other errors, JSON parsing included, show their own message under the caption
                // エラー, which the next Logs_MessageBox call leaves open.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
        }

    }
}
