/*
 * Fetches the phone lines held by the service, then builds the fixed list of line types offered on
 * the settings screen and an empty collection for lines deleted there. The WCF client is created,
 * addressed from SvrAddr with port 55963, called with two null arguments and closed, all in the
 * constructor. On any exception a dialog is shown and the client is aborted. Properties not yet
 * assigned stay null, so a failed fetch leaves all three null.
 */
using System.Collections.ObjectModel;

using System;
using System.Windows.Forms;
using System.ServiceModel;

namespace WpfSmartConnect
{
    /// <summary>
    /// Json.NET fills these from the received objects by property name; names that do not match
    /// keep 0 or null.
    /// </summary>
    class 収容回線
    {
        public long 回線No { get; set; }
        public string 着信TEL { get; set; }
        public string 代表TEL { get; set; }
        public string 種別 { get; set; }
        public string 代理内線番号 { get; set; }
    }

    class 収容回線一覧
    {
        private ServiceReference2.SCS_ServiceClient _client;

        public ObservableCollection<収容回線> d_収容回線 { get; }
        public ObservableCollection<収容回線> d_収容回線_削除済み { get; }

        /// <summary>
        /// Holds five fixed choices in display order; a 種別 value that is not among them is still
        /// kept as received.
        /// </summary>
        public ObservableCollection<string> d_種別 { get; }

        public 収容回線一覧()
        {
            // FaultException comes before its base CommunicationException; TimeoutException is
            // caught separately.
            try
            {
                //---SCSからデータを受信する
                Properties.Settings app = Properties.Settings.Default;
                _client = new ServiceReference2.SCS_ServiceClient();

                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                string str = _client.収容回線(null, null);

                //---文字列をコレクションに変換する
                d_収容回線 = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<収容回線>>(str);

                //---種別：設定画面記述用
                d_種別 = new ObservableCollection<string>();
                d_種別.Add("電話");
                d_種別.Add("FAX");
                d_種別.Add("IP電話");
                d_種別.Add("IP-FAX");
                d_種別.Add("IP-PBX");

                //---配列の初期化
                d_収容回線_削除済み = new ObservableCollection<収容回線>();

                // Executed only when fetch and parse both succeeded.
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
                // Timeout and connection failures share the same troubleshooting hint.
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
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }

        }
    }
}
