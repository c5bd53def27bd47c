/*
 * Fetches incoming-call records from the SCS service in the constructor, forwarding the caller's
 * three optional filters. It exposes them for the call list screen along with an empty collection
 * that the update screen fills with edited records. The client is opened, called and closed inside
 * the constructor, and each record maps one JSON object onto 着信記録. On failure a dialog is shown
 * and both collections remain null.
 */
using System.Collections.ObjectModel;
using System.Linq;

using System;
using System.Windows.Forms;


namespace WpfSmartConnect
{
    class 着信記録一覧
    {
        private ServiceReference2.SCS_ServiceClient _client;

        //---着信一覧画面のみで使用
        public ObservableCollection<着信記録> d_着信記録 { get; }

        //---更新画面で使用
        public ObservableCollection<着信記録> d_着信記録_更新済み { get; }

        /// <summary>
        /// top, k_id and from default to 0, 0 and null and are passed through unchanged. The
        /// service additionally always receives true as its second argument and null as its last.
        /// </summary>
        public 着信記録一覧(int top = 0, long k_id = 0, string[] from = null)
        {
            // The FaultException handler must stay above CommunicationException, its base class.
            try
            {
                //---SCSからデータを受信する
                Properties.Settings app = Properties.Settings.Default;
                _client = new ServiceReference2.SCS_ServiceClient();

                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                string str = _client.着信記録(top, true, k_id, from, null);

                //---文字列をコレクションに変換する
                d_着信記録 = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<着信記録>>(str);

                //---初期化
                d_着信記録_更新済み = new ObservableCollection<着信記録>();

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

    /// <summary>
    /// Json.NET fills these by matching JSON property names case-insensitively; a name that does
    /// not match is left at its default, 0 or null.
    /// </summary>
    class 着信記録
    {
        public long ID { get; set; }
        /// <summary>
        /// Kept as the string the service sends; no date parsing happens here, so sorting on it is
        /// textual.
        /// </summary>
        public string 着信日時 { get; set; }
        public string 着信TEL { get; set; }
        public string 相手TEL { get; set; }
        public string 種別 { get; set; }
        public long 顧客ID { get; set; }
        public string 顧客名 { get; set; }
        public string 担当者名 { get; set; }
        public string 件名 { get; set; }
        public string 内容 { get; set; }
        public string ステータス { get; set; }
        public string 通知アクション { get; set; }
    }
}
