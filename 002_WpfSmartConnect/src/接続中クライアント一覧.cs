/*
 * Fetches the clients currently connected to the SCS service and exposes them as one bindable
 * collection. Unlike the settings lists, there is no deleted-rows collection and the service call
 * takes no arguments. The WCF client is created, pointed at the SvrAddr host on port 55963, called
 * and closed within the constructor. Any exception shows a dialog and aborts the client, leaving
 * the collection null.
 */
using System.Collections.ObjectModel;

using System;
using System.Windows.Forms;
using System.ServiceModel;

namespace WpfSmartConnect
{
    /// <summary>
    /// Holds one JSON object per connection; property names must match the service's JSON for
    /// Json.NET to fill them, otherwise they keep 0 or null.
    /// </summary>
    class 接続中クライアント
    {
        public long ID { get; set; }
        public string セッションID { get; set; }
        public string クライアント名 { get; set; }
        /// <summary>
        /// The start time stays a string exactly as received.
        /// </summary>
        public string 接続開始日時 { get; set; }
    }

    class 接続中クライアント一覧
    {
        private ServiceReference2.SCS_ServiceClient _client;

        public ObservableCollection<接続中クライアント> d_接続中クライアント { get; }

        public 接続中クライアント一覧()
        { 
            // The FaultException handler precedes CommunicationException because the former
            // derives from the latter.
            try
            {
                //---SCSからデータを受信する
                Properties.Settings app = Properties.Settings.Default;
                _client = new ServiceReference2.SCS_ServiceClient();

                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                string str = _client.接続中クライアント();

                //---文字列をコレクションに変換する
                d_接続中クライアント = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<接続中クライアント>>(str);

                // Only reached after a successful fetch and parse.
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
                // Catches anything else, such as a JSON parse error, and shows its message as is.
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
        }
    }
}
