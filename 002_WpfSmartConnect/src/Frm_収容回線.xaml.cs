/*
 * Shows a grid of 収容回線 rows that the user can edit and delete, then sends them to the SCS service.
 * The constructor restores the saved window bounds, enables registering unless 登録NG contains
 * "詳細設定", and binds a fresh 収容回線一覧 to the grid. Pressing Delete in the grid copies the selected
 * rows into d_収容回線_削除済み. Registering serializes the current list and the deleted list to JSON and
 * passes both to the service's 収容回線 operation; an empty reply closes the window. Closing stores
 * the window bounds back into Settings for the next open.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using MahApps.Metro.Controls.Dialogs;
using WpfSmartConnect.Properties;
using System.ServiceModel;
using Newtonsoft.Json;

namespace WpfSmartConnect
{
    /// <summary>
    /// Frm_収容回線.xaml の相互作用ロジック
    /// </summary>
    public partial class Frm_収容回線 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Created only inside Btn_Regist_Click and reset to null once closed or aborted, so it is
        /// null between registrations.
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client;

        // コンストラクタ
        public Frm_収容回線()
        {
            try
            {
                InitializeComponent();

                // ウインドウのサイズと位置を設定する
                RecoverWindowBounds();

                // 認証チェック
                if( Settings.Default.登録NG.IndexOf("詳細設定") >= 0)
                {
                    // IndexOf returns -1 when the text is absent, so "詳細設定" appearing anywhere in
                    // 登録NG disables registration.
                    Btn_Regist.IsEnabled = false;
                }
                else
                {
                    Btn_Regist.IsEnabled = true;
                }

                // The delete handler and Btn_Regist_Click both cast DataContext back to 収容回線一覧, so
                // any other object assigned here would make those casts throw.
                dg_ichiran.DataContext = new 収容回線一覧();
            }
            catch (Exception ex)
            {
                // Errors during construction are only reported; the window is still returned to
                // its caller.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // 閉じる
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // 登録
        async private void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //確認ダイアログを表示する
                var result = await DialogManager.ShowMessageAsync(this,
                  this.Title, "この内容で登録してもよろしいですか？",
                  MessageDialogStyle.AffirmativeAndNegative, null);

                //「はい」を選択した場合
                if (result == MessageDialogResult.Affirmative)
                {
                    // The wait cursor is set only after the user confirms, and every catch below
                    // resets it to Arrow.
                    this.Cursor = Cursors.Wait;

                    Settings settings = Settings.Default;

                    _client = new ServiceReference2.SCS_ServiceClient();
                    // The address is always plain HTTP on port 55963 with a fixed service path;
                    // only the host comes from SvrAddr.
                    _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    // Formatting.None produces compact JSON. The live rows and the deleted rows
                    // are sent as two separate strings, so the service can tell edits apart from
                    // removals.
                    string ret_json = JsonConvert.SerializeObject(((収容回線一覧)dg_ichiran.DataContext).d_収容回線, Newtonsoft.Json.Formatting.None);
                    string ret_del = JsonConvert.SerializeObject(((収容回線一覧)dg_ichiran.DataContext).d_収容回線_削除済み, Newtonsoft.Json.Formatting.None);
                    // A null or empty reply means success. Any other text is shown to the user and
                    // the window stays open with its data intact.
                    string r = _client.収容回線(ret_json, ret_del);

                    if (string.IsNullOrEmpty(r))
                    {
                        this.Close();
                    }
                    else
                    {
                        await DialogManager.ShowMessageAsync(this, this.Title, r, MessageDialogStyle.Affirmative, null);
                    }

                    // Runs only after the error dialog has been dismissed, because that call is
                    // awaited.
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
                // FaultException derives from CommunicationException, so this catch must stay
                // before the CommunicationException one, or it would never be reached.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    // The channel is aborted before Close so that a faulted channel is torn down
                    // rather than closed gracefully.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
                return;
            }
            catch (TimeoutException)
            {
                // A TimeoutException leaves the confirmation-free path halfway; the dialog tells
                // the user to check the server address and whether the service is installed.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
                return;
            }
            catch (CommunicationException)
            {
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
                return;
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
                return;
            }
        }

        // キー操作
        private void Dg_ichiran_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // PreviewKeyDown runs before the grid handles Delete itself, so the rows are still
                // in SelectedItems when they are recorded here. The CanExecute check skips the
                // case where the grid would not delete anything.
                if (e.Key == Key.Delete && DataGrid.DeleteCommand.CanExecute(null, (IInputElement)sender))
                {
                    DataGrid _dg = (DataGrid)sender;

                    if (_dg != null)
                    {
                        if (_dg.SelectedItems.Count > 0)
                        {
                            foreach (object _row in _dg.SelectedItems)
                            {
                                // Only items whose ToString contains "収容回線" are recorded. Anything
                                // else, such as the grid's new-item placeholder, is skipped, so
                                // the cast below applies only to real rows.
                                if (_row.ToString().IndexOf("収容回線") >= 0)
                                {
                                    ((収容回線一覧)dg_ichiran.DataContext).d_収容回線_削除済み.Add((収容回線)_row);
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

        // 終了する
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // ウインドウのサイズと位置を保存する
                SaveWindowBounds();

                // The base call sits inside the try, so an exception raised before it would skip
                // it. SaveWindowBounds catches its own errors, though.
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // ウインドウのサイズと位置を保存する
        private void SaveWindowBounds()
        {
            try
            {
                Settings settings = Settings.Default;
                // The maximized flag is saved separately from the four numbers so that
                // RecoverWindowBounds can apply the maximize after restoring them.
                settings.収容回線_WindowMaximized = (this.WindowState == WindowState.Maximized);
                settings.収容回線_WindowLeft = this.Left;
                settings.収容回線_WindowTop = this.Top;
                settings.収容回線_WindowWidth = this.Width;
                settings.収容回線_WindowHeight = this.Height;

                // Save persists the values so that RecoverWindowBounds reads them the next time
                // this window is constructed.
                settings.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // ウインドウのサイズと位置を設定する
        private void RecoverWindowBounds()
        {
            try
            {
                Settings settings = Settings.Default;

                // Not maximized with all four values at -1 is treated as "never saved", and the
                // window is centered instead.
                if ((settings.収容回線_WindowMaximized == false) && (settings.収容回線_WindowLeft == -1) && (settings.収容回線_WindowTop == -1) && (settings.収容回線_WindowWidth == -1) && (settings.収容回線_WindowHeight == -1))
                {
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
                else
                {
                    // Each value is restored independently, and only if it fits. For example, Left
                    // 1800 with Width 300 on a 1920-wide virtual screen gives 2100, which is not
                    // below 1920, so Left keeps its XAML value while Width may still be applied.
                    if (settings.収容回線_WindowLeft >= 0)
                    {
                        if ((settings.収容回線_WindowLeft + settings.収容回線_WindowWidth) < System.Windows.SystemParameters.VirtualScreenWidth)
                        {
                            this.Left = settings.収容回線_WindowLeft;
                        }
                    }
                    if (settings.収容回線_WindowTop >= 0)
                    {
                        if ((settings.収容回線_WindowTop + settings.収容回線_WindowHeight) < System.Windows.SystemParameters.VirtualScreenHeight)
                        {
                            this.Top = settings.収容回線_WindowTop;
                        }
                    }
                    if (settings.収容回線_WindowWidth > 0)
                    {
                        // Size is checked against WorkArea, which excludes the taskbar, while
                        // position is checked against the whole virtual screen.
                        if (settings.収容回線_WindowWidth <= System.Windows.SystemParameters.WorkArea.Width)
                        {
                            this.Width = settings.収容回線_WindowWidth;
                        }
                    }
                    if (settings.収容回線_WindowHeight > 0)
                    {
                        if (settings.収容回線_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
                        {
                            this.Height = settings.収容回線_WindowHeight;
                        }
                    }
                    // Maximizing happens last, after the normal bounds above have been set.
                    if (settings.収容回線_WindowMaximized)
                    {
                        this.WindowState = WindowState.Maximized;
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
