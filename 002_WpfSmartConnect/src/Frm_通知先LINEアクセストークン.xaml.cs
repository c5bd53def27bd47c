/*
 * 通知先LINEアクセストークンの一覧画面: 行の追加・編集、Delete キーで削除予定に積み、登録で (一覧, 削除済み) をサービスへ送る。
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
    public partial class Frm_通知先LINEアクセストークン : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Holds the service client only while a registration is running; every exit path of
        /// Btn_Regist_Click closes or aborts it and sets it back to null.
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client;

        public Frm_通知先LINEアクセストークン()
        {
            try
            {
                InitializeComponent();

                // Runs in the constructor, before the window is shown, because
                // WindowStartupLocation only takes effect when it is set before showing.
                RecoverWindowBounds();

                // 登録NG is the restriction text that the login window saved; if it contains 詳細設定,
                // the user may view and edit the list but cannot register it. An empty string, as
                // saved for an unrestricted user, leaves the button enabled.
                if( Settings.Default.登録NG.IndexOf("詳細設定") >= 0)
                {
                    Btn_Regist.IsEnabled = false;
                }
                else
                {
                    Btn_Regist.IsEnabled = true;
                }

                // The grid edits this object's d_通知先LINEアクセストークン collection, and the Delete
                // handler fills its 削除済み collection. Btn_Regist_Click later reads both from this
                // same DataContext.
                dg_ichiran.DataContext = new 通知先LINEアクセストークン一覧();
            }
            catch (Exception ex)
            {
                // A failure here is only reported and the window still opens; if it happened
                // before the DataContext was set, the grid has nothing bound.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        async private void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is sent unless the user confirms; a negative answer leaves the method
                // without touching the service.
                var result = await DialogManager.ShowMessageAsync(this,
                  this.Title, "この内容で登録してもよろしいですか？",
                  MessageDialogStyle.AffirmativeAndNegative, null);

                if (result == MessageDialogResult.Affirmative)
                {
                    this.Cursor = Cursors.Wait;

                    Settings settings = Settings.Default;

                    _client = new ServiceReference2.SCS_ServiceClient();
                    // The host comes from SvrAddr as the login window saved it, with the same
                    // fixed port and path that the login uses.
                    _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    // Both the current rows and the rows queued for deletion go as compact JSON,
                    // so the service receives the whole list and the removals in one call.
                    string ret_json = JsonConvert.SerializeObject(((通知先LINEアクセストークン一覧)dg_ichiran.DataContext).d_通知先LINEアクセストークン, Newtonsoft.Json.Formatting.None);
                    string ret_del = JsonConvert.SerializeObject(((通知先LINEアクセストークン一覧)dg_ichiran.DataContext).d_通知先LINEアクセストークン_削除済み, Newtonsoft.Json.Formatting.None);
                    // The call is synchronous and runs on the UI thread, so the window stays
                    // unresponsive until the service answers; the wait cursor set above is shown
                    // meanwhile.
                    string r = _client.通知先LINEアクセストークン(ret_json, ret_del);

                    // A null or empty reply counts as success and closes the window, which also
                    // saves its bounds through OnClosing. Any other reply is shown as a message,
                    // and the window stays open with its rows and deletion queue unchanged.
                    if (string.IsNullOrEmpty(r))
                    {
                        this.Close();
                    }
                    else
                    {
                        await DialogManager.ShowMessageAsync(this, this.Title, r, MessageDialogStyle.Affirmative, null);
                    }

                    // This is reached after either branch, including after Close, so the cursor
                    // and the client are reset in both cases.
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
                // FaultException derives from CommunicationException, so this handler must stay
                // before the CommunicationException one; otherwise a service fault would be
                // reported as a connection failure.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
                return;
            }
            catch (TimeoutException)
            {
                // TimeoutException is not a CommunicationException, so without this handler a
                // timeout would fall through to the general message.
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
                // Any other communication failure ends here, such as a wrong address or a host
                // with no service listening.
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
                // Errors outside communication end here, for example from serialization or from
                // the DataContext casts, and show the exception's own text.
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

        private void Dg_ichiran_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // DeleteCommand can execute only when the grid allows row deletion, has a
                // selection and has no cell in edit. Rows are therefore queued only when the grid
                // itself is about to remove them. PreviewKeyDown runs before the grid handles the
                // key, while the rows are still selected.
                if (e.Key == Key.Delete && DataGrid.DeleteCommand.CanExecute(null, (IInputElement)sender))
                {
                    DataGrid _dg = (DataGrid)sender;

                    if (_dg != null)
                    {
                        if (_dg.SelectedItems.Count > 0)
                        {
                            foreach (object _row in _dg.SelectedItems)
                            {
                                // Only items whose ToString text contains the type name are cast
                                // and queued; any other selected item is skipped without an error.
                                if (_row.ToString().IndexOf("通知先LINEアクセストークン") >= 0)
                                {
                                    ((通知先LINEアクセストークン一覧)dg_ichiran.DataContext).d_通知先LINEアクセストークン_削除済み.Add((通知先LINEアクセストークン)_row);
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
        /// Bounds are saved on every close, whether from Cancel, a successful registration or the
        /// title bar. They are saved before base.OnClosing raises Closing, so they are kept even if
        /// a handler cancels the close.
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

        private void SaveWindowBounds()
        {
            try
            {
                Settings settings = Settings.Default;
                // The maximized flag is stored apart from the four bounds, so RecoverWindowBounds
                // can apply the size first and maximize last.
                settings.通知先LINEアクセストークン_WindowMaximized = (this.WindowState == WindowState.Maximized);
                settings.通知先LINEアクセストークン_WindowLeft = this.Left;
                settings.通知先LINEアクセストークン_WindowTop = this.Top;
                settings.通知先LINEアクセストークン_WindowWidth = this.Width;
                settings.通知先LINEアクセストークン_WindowHeight = this.Height;

                // This persists the values, so the next time this window opens, even in a later
                // run, RecoverWindowBounds reads them.
                settings.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void RecoverWindowBounds()
        {
            try
            {
                Settings settings = Settings.Default;

                // All four bounds at -1 with no maximized flag is treated as the state where
                // nothing has been saved yet; the window is then centred at its default size.
                if ((settings.通知先LINEアクセストークン_WindowMaximized == false) && (settings.通知先LINEアクセストークン_WindowLeft == -1) && (settings.通知先LINEアクセストークン_WindowTop == -1) && (settings.通知先LINEアクセストークン_WindowWidth == -1) && (settings.通知先LINEアクセストークン_WindowHeight == -1))
                {
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
                else
                {
                    // Otherwise each value is applied on its own, and only if it passes its check;
                    // a value that fails keeps the window's default. Example: a Left of 1700 with
                    // a Width of 300 gives 2000, which is not below a virtual screen width of
                    // 1920, so Left is not restored.
                    if (settings.通知先LINEアクセストークン_WindowLeft >= 0)
                    {
                        if ((settings.通知先LINEアクセストークン_WindowLeft + settings.通知先LINEアクセストークン_WindowWidth) < System.Windows.SystemParameters.VirtualScreenWidth)
                        {
                            this.Left = settings.通知先LINEアクセストークン_WindowLeft;
                        }
                    }
                    // This is the same check vertically: Top plus Height must stay below
                    // VirtualScreenHeight, which spans all monitors.
                    if (settings.通知先LINEアクセストークン_WindowTop >= 0)
                    {
                        if ((settings.通知先LINEアクセストークン_WindowTop + settings.通知先LINEアクセストークン_WindowHeight) < System.Windows.SystemParameters.VirtualScreenHeight)
                        {
                            this.Top = settings.通知先LINEアクセストークン_WindowTop;
                        }
                    }
                    if (settings.通知先LINEアクセストークン_WindowWidth > 0)
                    {
                        // Size is limited by WorkArea, the primary monitor's area without the
                        // taskbar, while position is checked against the whole virtual screen.
                        // Example: a saved width of 2000 on a work area 1920 wide is ignored.
                        if (settings.通知先LINEアクセストークン_WindowWidth <= System.Windows.SystemParameters.WorkArea.Width)
                        {
                            this.Width = settings.通知先LINEアクセストークン_WindowWidth;
                        }
                    }
                    if (settings.通知先LINEアクセストークン_WindowHeight > 0)
                    {
                        if (settings.通知先LINEアクセストークン_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
                        {
                            this.Height = settings.通知先LINEアクセストークン_WindowHeight;
                        }
                    }
                    // Maximizing comes after Left, Top, Width and Height, so those become the
                    // bounds the window returns to when it is restored.
                    if (settings.通知先LINEアクセストークン_WindowMaximized)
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
