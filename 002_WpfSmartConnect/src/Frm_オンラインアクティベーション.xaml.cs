/*
 * Shows a grid of オンラインアクティベーション rows bound to an オンラインアクティベーション一覧 context and sends the user's
 * edits to a remote SCS_ServiceClient service. On construction, the window restores its saved
 * bounds and fetches 認証アクセスコード from the service for a label. The register button serializes the
 * current rows, plus the rows captured by the Delete-key handler, into two JSON strings for a
 * single service call. Each service use creates its own client in _client, then closes and nulls
 * it, so the field holds a client only while a call is in progress. Window bounds are read from
 * application settings on open and written back on close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using System.ServiceModel;
using System.Collections.ObjectModel;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;

namespace WpfSmartConnect
{
    /// <summary>
    /// Interaction logic for Frm_オンラインアクティベーション.xaml
    /// </summary>
    public partial class Frm_オンラインアクティベーション : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Holds a service client only for the span of one call: the constructor and
        /// Btn_Regist_Click each create a fresh instance and set the field back to null afterwards,
        /// on success and failure alike.
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client;

        public Frm_オンラインアクティベーション()
        {            
            try
            {
                InitializeComponent();
                
                Properties.Settings setting = Properties.Settings.Default;

                // Runs before the window is shown, which is when WindowStartupLocation is read, so
                // a CenterScreen choice made inside it still takes effect.
                RecoverWindowBounds();

                // Btn_Regist_Click and the Delete-key handler both cast DataContext back to
                // オンラインアクティベーション一覧, so the grid's context must stay this type.
                dg_ichiran.DataContext = new オンラインアクティベーション一覧();

                _client = new ServiceReference2.SCS_ServiceClient();
                // The endpoint is built from the SvrAddr setting with the fixed port 55963 and a
                // fixed service path, so only the host part is configurable. Btn_Regist_Click and
                // Frm_バージョン情報 build the same string.
                _client.Endpoint.Address = new EndpointAddress(@"http://" + setting.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                 
                // This synchronous call runs on the UI thread during construction; if it throws,
                // the catch clauses below show a message and the constructor still completes with
                // the label left unset.
                Lbl_Activate_AccessCode.Content = @"[認証アクセスコード] " + _client.認証アクセスコード();

                if (_client != null)
                {
                    _client.Close();
                    _client = null;
                }

            }
            catch (FaultException)
            {
                // FaultException derives from CommunicationException, so this clause must stay
                // ahead of the CommunicationException clause, which would otherwise take it.
                // TimeoutException is not a CommunicationException and is caught on its own.
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信でエラーが発生しました。", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    // Abort tears the channel down at once, without the orderly shutdown a failed
                    // channel may not be able to complete.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信がタイムアウトしました。

以下の確認をしてください。
 1. サーバーアドレスが間違っていないか？
 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (CommunicationException)
            {
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信が確立出来ません。

以下の確認をしてください。
 1. サーバーアドレスが間違っていないか？
 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                // Any failure not matched above shows the exception's own message instead of a
                // fixed text.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }

            }
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing runs OnClosing below, so the bounds are saved when the user cancels too.
            this.Close();
        }

        private void Dg_ichiran_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            try
            {
                switch ((string)(e.PropertyName))
                {
                    case "ID":
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Asks for confirmation, then sends the grid's rows and the recorded deleted rows in one
        /// service call. A null or empty reply means success and closes the window. Any other reply
        /// is shown as a message and leaves the window open for another attempt. Declining the
        /// dialog does nothing.
        /// </summary>
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Because the handler is async void, this try is the only place that can catch
                // exceptions raised after the await.
                var result = await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, this.Title, @"この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, null);
                if (result == MessageDialogResult.Affirmative)
                {
                    // Set only after the user confirms; every exit below, including each catch
                    // clause, puts the Arrow cursor back.
                    this.Cursor = Cursors.Wait;

                    Properties.Settings setting = Properties.Settings.Default;

                    _client = new ServiceReference2.SCS_ServiceClient();
                    _client.Endpoint.Address = new EndpointAddress(@"http://" + setting.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    ObservableCollection<オンラインアクティベーション> tbl =  ((オンラインアクティベーション一覧)(dg_ichiran.DataContext)).d_オンラインアクティベーション;
                    ObservableCollection<オンラインアクティベーション> del = ((オンラインアクティベーション一覧)(dg_ichiran.DataContext)).d_オンラインアクティベーション_削除済み;
                    // The rows go as a full snapshot rather than as changes: tbl carries every row
                    // now in the grid, and del carries only what the Delete-key handler recorded.
                    string ret = _client.オンラインアクティベーション(JsonConvert.SerializeObject(tbl), JsonConvert.SerializeObject(del));

                    // For example, a reply of null or "" closes the window, while a reply of any
                    // non-empty text is shown in a dialog instead.
                    if (String.IsNullOrEmpty(ret) == true)
                    {
                        // Close raises OnClosing and then returns, so the cursor and client lines
                        // below still run afterwards.
                        this.Close();
                    }
                    else
                    {
                        await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, this.Title, ret, MessageDialogStyle.Affirmative, null);
                    }
                    this.Cursor = Cursors.Arrow;

                    if (_client != null)
                    {
                        _client.Close();
                        _client = null;
                    }
                }
            }
            catch (FaultException)
            {
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信でエラーが発生しました。", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信がタイムアウトしました。

以下の確認をしてください。
 1. サーバーアドレスが間違っていないか？
 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (CommunicationException)
            {
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信が確立出来ません。

以下の確認をしてください。
 1. サーバーアドレスが間違っていないか？
 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }


        /// <summary>
        /// Runs in the preview phase, before the grid itself handles the Delete key, so the
        /// selected rows are recorded while they are still selected. The deleted list filled here
        /// is the second collection Btn_Regist_Click serializes.
        /// </summary>
        private void Dg_ichiran_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
               if (e.Key == Key.Delete)
                {
                    DataGrid dgrd = sender as DataGrid;
                    if (dgrd != null)
                    {
                        if (dgrd.SelectedItems.Count > 0)
                        {
                            foreach(System.Object obj in dgrd.SelectedItems)
                            {
                                // The text test keeps only items whose ToString contains this
                                // text, which filters out other row objects such as the grid's
                                // new-item placeholder before the cast below.
                                if (obj.ToString().IndexOf("オンラインアクティベーション") >= 0)
                                {
                                    ((オンラインアクティベーション一覧)dg_ichiran.DataContext).d_オンラインアクティベーション_削除済み.Add((オンラインアクティベーション)obj);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Bounds are saved before base.OnClosing raises Closing, so they are stored even if a
        /// Closing handler then cancels the close.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                SaveWindowBounds();

                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores the five bounds values and persists them with Save; RecoverWindowBounds reads the
        /// same five keys on the next open.
        /// </summary>
        private void SaveWindowBounds()
        {
            try
            {
                Properties.Settings setting = Properties.Settings.Default;
                setting.オンラインアクティベーション_WindowMaximized = this.WindowState == WindowState.Maximized;
                setting.オンラインアクティベーション_WindowLeft = this.Left;
                setting.オンラインアクティベーション_WindowTop = this.Top;
                setting.オンラインアクティベーション_WindowWidth = this.Width;
                setting.オンラインアクティベーション_WindowHeight = this.Height;

                setting.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Restores the bounds one value at a time, each only when it fits the current screens, so
        /// a stale value from a larger or removed monitor is skipped instead of placing the window
        /// off screen.
        /// </summary>
        private void RecoverWindowBounds()
        {
            try
            {
                Properties.Settings setting = Properties.Settings.Default;

                // All four coordinates at -1 with no maximized flag is the never-saved state, in
                // which the window is centered. Any saved value disables centering, even if that
                // value is then rejected below.
                if ((setting.オンラインアクティベーション_WindowMaximized == false) && (setting.オンラインアクティベーション_WindowLeft == -1) && (setting.オンラインアクティベーション_WindowTop == -1) && (setting.オンラインアクティベーション_WindowWidth == -1) && (setting.オンラインアクティベーション_WindowHeight == -1))
                {
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // The saved rectangle must end inside the virtual screen. For example, on a
                // 1920-wide virtual screen, Left 100 with Width 800 ends at 900 < 1920 and is
                // applied, while Left 1500 ends at 2300 and leaves Left at its default.
                if (setting.オンラインアクティベーション_WindowLeft >= 0 && setting.オンラインアクティベーション_WindowLeft + setting.オンラインアクティベーション_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    this.Left = setting.オンラインアクティベーション_WindowLeft;
                }

                if (setting.オンラインアクティベーション_WindowTop >= 0 && setting.オンラインアクティベーション_WindowTop + setting.オンラインアクティベーション_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    this.Top = setting.オンラインアクティベーション_WindowTop;
                }

                // Width and height are checked against the primary screen's work area instead; a
                // value of -1 or 0 fails the > 0 test.
                if (setting.オンラインアクティベーション_WindowWidth > 0 && setting.オンラインアクティベーション_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = setting.オンラインアクティベーション_WindowWidth;
                }

                if (setting.オンラインアクティベーション_WindowHeight > 0 && setting.オンラインアクティベーション_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    this.Height = setting.オンラインアクティベーション_WindowHeight;
                }

                // Applied last, after position and size, so those values become the restore bounds
                // of the maximized window.
                if (setting.オンラインアクティベーション_WindowMaximized)
                {
                    this.WindowState = System.Windows.WindowState.Maximized;
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }


    }
}
