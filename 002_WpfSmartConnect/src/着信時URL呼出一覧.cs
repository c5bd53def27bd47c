/*
 * Fetches the call-triggered URL settings from the SCS service during construction and exposes
 * them as a bindable collection. An empty companion collection is filled by the settings screen
 * with deleted rows. The WCF client exists only inside the constructor: it is built, pointed at
 * the SvrAddr host on port 55963, called, then closed. Every failure path shows a dialog and
 * aborts the client, leaving both collections null.
 */
using System.Collections.ObjectModel;

using System;
using System.Windows.Forms;
using System.ServiceModel;

namespace WpfSmartConnect
{
    class 着信時URL呼出一覧
    {
        private ServiceReference2.SCS_ServiceClient _client;

        public ObservableCollection<着信時URL呼出> d_着信時URL呼出 { get; }
        public ObservableCollection<着信時URL呼出> d_着信時URL呼出_削除済み { get; }

        public 着信時URL呼出一覧()
        {
            // TimeoutException is not a CommunicationException, so it gets its own handler;
            // FaultException sits before CommunicationException because it derives from it.
            try
            {
                //---SCSからデータを受信する
                Properties.Settings app = Properties.Settings.Default;
                _client = new ServiceReference2.SCS_ServiceClient();

                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // The reply is a JSON array; a null reply makes Json.NET throw, and that exception
                // lands in the generic handler below.
                string str = _client.着信時URL呼出(null, null);

                //---文字列をコレクションに変換する
                d_着信時URL呼出 = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<着信時URL呼出>>(str);

                //---初期化
                d_着信時URL呼出_削除済み = new ObservableCollection<着信時URL呼出>();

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
                // Timeout and connection failures share the hint to check the server address and
                // that the service is installed.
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
