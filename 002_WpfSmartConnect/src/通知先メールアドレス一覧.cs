/*
 * Fetches the notification email address list from the SCS service once, inside the constructor,
 * and exposes it for binding. Alongside it come an empty collection for rows deleted on the
 * settings screen and a fixed list of character encodings. The WCF client is created, pointed at
 * the configured server, called and closed within the constructor, so no connection outlives
 * construction. On any failure a dialog is shown, the client is aborted, and all three collections
 * stay null.
 */
using System.Collections.ObjectModel;

using System;
using System.Windows.Forms;
using System.ServiceModel;

namespace WpfSmartConnect
{
    class 通知先メールアドレス一覧
    {
        /// <summary>
        /// Lives only during the constructor; every exit path sets it back to null.
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client;

        public ObservableCollection<通知先メールアドレス> d_通知先メールアドレス { get; }
        public ObservableCollection<通知先メールアドレス> d_通知先メールアドレス_削除済み { get; }
        public ObservableCollection<string> d_文字コード { get; }

        public 通知先メールアドレス一覧()
        {
            // Handlers run most specific first: FaultException derives from CommunicationException
            // and must stay ahead of it, while TimeoutException is caught on its own.
            try
            {
                //---SCSからデータを受信する
                Properties.Settings app = Properties.Settings.Default;
                _client = new ServiceReference2.SCS_ServiceClient();

                // The host comes from the saved SvrAddr setting, followed by the fixed port 55963
                // and service path; this replaces the endpoint address from configuration.
                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                string str = _client.通知先メールアドレス(null, null);

                //---文字列をコレクションに変換する
                d_通知先メールアドレス = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<通知先メールアドレス>>(str);

                //---文字コード：設定画面表示用
                d_文字コード = new ObservableCollection<string>();
                d_文字コード.Add("JISコード");
                d_文字コード.Add("UTF-8");

                //---初期化
                d_通知先メールアドレス_削除済み = new ObservableCollection<通知先メールアドレス>();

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
