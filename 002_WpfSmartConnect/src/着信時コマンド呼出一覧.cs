/*
 * Fetches the call-triggered command settings from the SCS service in the constructor and exposes
 * them for binding. A second, initially empty collection holds rows deleted on the settings
 * screen. The client is created, addressed from the SvrAddr setting, called once and closed before
 * the constructor returns. If the call or the deserialization throws, a dialog explains the
 * failure and both collections stay null.
 */
using System.Collections.ObjectModel;

using System;
using System.Windows.Forms;
using System.ServiceModel;

namespace WpfSmartConnect
{
    class 着信時コマンド呼出一覧
    {
        private ServiceReference2.SCS_ServiceClient _client;

        public ObservableCollection<着信時コマンド呼出> d_着信時コマンド呼出 { get; }
        public ObservableCollection<着信時コマンド呼出> d_着信時コマンド呼出_削除済み { get; }

        public 着信時コマンド呼出一覧()
        {
            // Catch order matters: FaultException must precede its base CommunicationException,
            // and the final Exception handler shows the raw message for anything else, such as
            // malformed JSON.
            try
            {
                //---SCSからデータを受信する
                Properties.Settings app = Properties.Settings.Default;
                _client = new ServiceReference2.SCS_ServiceClient();

                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // This fetch passes the same null, null argument pair as the other list fetches;
                // the result is JSON text.
                string str = _client.着信時コマンド呼出(null, null);

                //---文字列をコレクションに変換する
                d_着信時コマンド呼出 = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<着信時コマンド呼出>>(str);

                //---初期化
                d_着信時コマンド呼出_削除済み = new ObservableCollection<着信時コマンド呼出>();

                // Reached only when fetching and parsing succeeded; the field is cleared so the
                // client is not reused.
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
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
        }
    }
}
