/*
 * The login: the server address, a user name and a password, checked against the ユーザー管理 rows
 * that the service returns. On success it saves SvrAddr and the user's 登録NG into Settings and
 * hands the user's 画面表示NG to the main window. While the service has no user at all, anyone may
 * log in with no restriction, so that the first administrator can be registered.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using WpfSmartConnect.Properties;

namespace WpfSmartConnect
{
    public partial class Frm_ログイン : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>ログインしたユーザーの画面表示NG (非表示にするメニュー)</summary>
        public string p_画面表示NG { get; private set; } = "";

        public Frm_ログイン()
        {
            InitializeComponent();
            Txt_SvrAddr.Text = Settings.Default.SvrAddr;
            Txt_ユーザー名.Focus();
        }

        private async void Btn_Login_Click(object sender, RoutedEventArgs e)
        {
            ServiceReference2.SCS_ServiceClient client = null;
            try
            {
                this.Cursor = Cursors.Wait;
                client = new ServiceReference2.SCS_ServiceClient();
                client.Endpoint.Address = new EndpointAddress("http://" + Txt_SvrAddr.Text.Trim() + ":55963/CTI_SmartConnectService/SCS_Service/");
                var users = JsonConvert.DeserializeObject<ObservableCollection<ユーザー管理>>(client.ユーザー管理(null, null));
                client.Close();
                this.Cursor = Cursors.Arrow;

                string 登録NG = "";
                if (users.Count > 0)
                {
                    var user = users.FirstOrDefault(x => x.ユーザー名 == Txt_ユーザー名.Text && x.パスワード == Pwd_パスワード.Password);
                    if (user == null)
                    {
                        await this.ShowMessageAsync(this.Title, "ユーザー名またはパスワードが違います。");
                        return;
                    }
                    登録NG = user.登録NG ?? "";
                    p_画面表示NG = user.画面表示NG ?? "";
                }

                var settings = Settings.Default;
                settings.SvrAddr = Txt_SvrAddr.Text.Trim();
                settings.登録NG = 登録NG;
                settings.Save();
                this.DialogResult = true;
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                this.Cursor = Cursors.Arrow;
                client?.Abort();
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Arrow;
                client?.Abort();
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
