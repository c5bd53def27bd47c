/*
 * Fetches the SIP server connection settings from the SCS service during construction. It adds the
 * two digest-authentication choices shown on the settings screen plus an empty collection for
 * deleted rows. The client is created, pointed at the SvrAddr host on port 55963, called with two
 * null arguments and closed before the constructor returns. Any failure shows a dialog and aborts
 * the client, and all three collections stay null.
 */
using System.Collections.ObjectModel;

using System;
using System.Windows.Forms;
using System.ServiceModel;

namespace WpfSmartConnect
{
    class SIPサーバー接続設定一覧
    {
        private ServiceReference2.SCS_ServiceClient _client;

        public ObservableCollection<SIPサーバー接続設定> d_SIPサーバー接続設定 { get; }
        public ObservableCollection<SIPサーバー接続設定> d_SIPサーバー接続設定_削除済み { get; }
        /// <summary>
        /// Holds the two display choices, in order, for whether digest authentication is used.
        /// </summary>
        public ObservableCollection<string> d_ダイジェスト認証 { get; }

        public SIPサーバー接続設定一覧()
        {
            // Handlers are ordered from specific to general: FaultException before its base
            // CommunicationException, then TimeoutException, then any Exception.
            try
            {
                //---SCSからデータを受信する
                Properties.Settings app = Properties.Settings.Default;
                _client = new ServiceReference2.SCS_ServiceClient();

                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // Returns a JSON array string; an empty array gives an empty collection, not null.
                string str = _client.SIPサーバー接続設定(null, null);

                //---文字列をコレクションに変換する
                d_SIPサーバー接続設定 = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<SIPサーバー接続設定>>(str);

                //---ダイジェスト認証：設定画面表示用
                d_ダイジェスト認証 = new ObservableCollection<string>();
                d_ダイジェスト認証.Add("する");
                d_ダイジェスト認証.Add("しない");

                //---初期化
                d_SIPサーバー接続設定_削除済み = new ObservableCollection<SIPサーバー接続設定>();

                // Reached only on success; clearing the field marks the client as finished.
                if (_client != null) { _client.Close(); _client = null; }

            }
            catch (System.ServiceModel.FaultException fex)
            {
                //---残可能性があるのでLogs_MessageBoxのままにしてます
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (System.TimeoutException tex)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (System.ServiceModel.CommunicationException cex)
            {
                //---光CTIスマートコネクトサービスとの通信が確立出来ませんでした。
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Abort drops the channel immediately instead of attempting the graceful close.
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
        }
    }
}
