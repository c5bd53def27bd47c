/*
 * Fetches the LINE access token notification targets from the SCS service in the constructor and
 * exposes them for binding. It also provides an empty collection for rows removed on the settings
 * screen and a line-number list for that screen. The WCF client is opened, called and closed
 * within the constructor, and its address is built from the SvrAddr setting with port 55963. Any
 * exception shows a dialog and aborts the client, and properties assigned after the failing step
 * remain null.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;

using System;
using System.Windows.Forms;
using System.ServiceModel;

namespace WpfSmartConnect
{
    class 通知先LINEアクセストークン一覧
    {
        private ServiceReference2.SCS_ServiceClient _client;

        public ObservableCollection<通知先LINEアクセストークン> d_通知先LINEアクセストークン { get; }
        public ObservableCollection<通知先LINEアクセストークン> d_通知先LINEアクセストークン_削除済み { get; }

        //---設定画面で使用
        public ObservableCollection<対象回線No> d_対象回線No { get; }

        public 通知先LINEアクセストークン一覧()
        {
            // FaultException is a CommunicationException, so its handler has to come first;
            // TimeoutException is unrelated to either and is caught separately.
            try
            {
                //---SCSからデータを受信する
                Properties.Settings app = Properties.Settings.Default;
                _client = new ServiceReference2.SCS_ServiceClient();

                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + app.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // Called with two null arguments; the reply is a JSON array that Json.NET turns
                // into the bound collection, so an empty array yields an empty list rather than
                // null.
                string str = _client.通知先LINEアクセストークン(null, null);

                //---文字列をコレクションに変換する
                d_通知先LINEアクセストークン = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<通知先LINEアクセストークン>>(str);

                d_対象回線No = new ObservableCollection<対象回線No>();
                d_対象回線No.Add(new 対象回線No { Code = '1', Description = "2", Food = "3", IsSelected = true, Name = "aa", Numeric = 10.2 });

                //---初期化
                d_通知先LINEアクセストークン_削除済み = new ObservableCollection<通知先LINEアクセストークン>();

                if (_client != null) { _client.Close(); _client = null; }
            }
            catch (System.ServiceModel.FaultException fex)
            {
                //---残可能性があるのでLogs_MessageBoxのままにしてます
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Abort tears the channel down at once instead of attempting a graceful close.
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
