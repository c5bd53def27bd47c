/*
 * Shows the SIP server connection entries in an editable grid and sends the changes to a remote
 * service when the user registers them. The constructor restores the saved window bounds, turns
 * the register button on or off from a settings string, and binds the grid to a new list holder.
 * That holder carries two lists: the rows shown in the grid, and a queue of deleted rows that the
 * Delete-key handler fills. On register, the user confirms, both lists are sent as JSON through a
 * service client made for that call, and the window closes if the reply is empty. Window bounds
 * are saved to user settings when the window closes and read back the next time it opens.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Input;

namespace WpfSmartConnect
{
    public partial class Frm_SIPサーバー接続設定 : MetroWindow
    {
        // 光CTIスマートコネクトサービスサーバーエンドポイント作成
        private ServiceReference2.SCS_ServiceClient _client = null;

        // ------------------------------
        // SIPサーバー接続設定画面構築処理
        // ------------------------------
        public Frm_SIPサーバー接続設定()
        {
            // Exceptions during setup are shown in a message box rather than thrown, so the window
            // still opens with whatever setup finished before the failure.
            try
            {
                this.InitializeComponent();
                this.RecoverWindowBounds();

                // 要件定義に事前登録しない場合 登録ボタンを使用不可とする
                var st = WpfSmartConnect.Properties.Settings.Default;
                // 登録NG is searched as plain text, so registering is turned off whenever the string
                // contains "詳細設定" anywhere in it.
                if (st.登録NG.IndexOf("詳細設定") >= 0)
                {
                    this.Btn_Regist.IsEnabled = false;
                }
                else
                {
                    this.Btn_Regist.IsEnabled = true;
                }

                // SIPサーバー接続設定情報格納先参照関連付け
                this.dg_ichiran.DataContext = new SIPサーバー接続設定一覧();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Grid edits and the deletion queue live only in the DataContext object, so closing here
        /// sends nothing to the service.
        /// </summary>
        private void Btn_Cancel_Click(object sender, System.Windows.RoutedEventArgs e) => this.Close();

        // ------------------------
        // SIPサーバー接続設定登録処理
        // ------------------------
        private async void Btn_Regist_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Every failure path below resets the cursor, shows a message and discards the client,
            // so the next click starts again with a fresh connection.
            try
            {
                // 確認
                var ret = await DialogManager.ShowMessageAsync(this, Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, null);
                // Any answer other than Affirmative leaves the window open and sends nothing.
                if (ret == MessageDialogResult.Affirmative)
                {
                    this.Cursor = System.Windows.Input.Cursors.Wait;

                    var st = WpfSmartConnect.Properties.Settings.Default;
                    // A new client is made for each registration and kept in the field so that the
                    // catch blocks can release it. It is pointed at the configured server address
                    // on a fixed port and path.
                    _client = new ServiceReference2.SCS_ServiceClient();
                    _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + st.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    // 追加・更新リストと削除リスト取得
                    var items = ((SIPサーバー接続設定一覧)this.dg_ichiran.DataContext).d_SIPサーバー接続設定;
                    // Rows deleted in the grid are no longer in the first list, so the separate
                    // deleted list is the only way the service learns which entries to remove.
                    var items_del = ((SIPサーバー接続設定一覧)this.dg_ichiran.DataContext).d_SIPサーバー接続設定_削除済み;

                    // Both lists go to the service in one call as JSON text. The reply is a
                    // message string, and a null or empty reply means success.
                    var resultText = _client.SIPサーバー接続設定(JsonConvert.SerializeObject(items), JsonConvert.SerializeObject(items_del));

                    if (string.IsNullOrEmpty(resultText))
                    {
                        // 成功したら画面を閉じる
                        this.Close();
                    }
                    else
                    {
                        // A non-empty reply is shown to the user and the window stays open, so the
                        // user can correct the rows and register again.
                        await DialogManager.ShowMessageAsync(this, Title, resultText, MessageDialogStyle.Affirmative, null);
                    }

                    this.Cursor = System.Windows.Input.Cursors.Arrow;

                    // After a completed call the client is closed and cleared whether or not the
                    // service reported success.
                    if (_client != null)
                    {
                        _client.Close();
                        _client = null;
                    }
                }
            }
            catch (System.ServiceModel.FaultException err)
            {
                // The order of the catches matters: FaultException derives from
                // CommunicationException and must come before it, and anything else falls through
                // to the general Exception handler.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // 途中で止まる場合はClient開放
                if (_client != null)
                {
                    // Abort drops the channel without waiting on the service. Clearing the field
                    // then makes the next registration build a new client.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException err)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // 途中で止まる場合はClient開放
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException err)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                // Other WCF transport failures end up here, such as an endpoint that cannot be
                // found at the configured address.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // 途中で止まる場合はClient開放
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                // Errors that do not come from the service end up here, for example a failed cast
                // if the DataContext is not the expected list type.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // 途中で止まる場合はClient開放
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        // ---------------------------------------
        // DataGrid加工処理
        // ---------------------------------------
        private void Dg_ichiran_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            try
            {
                // 列を加工する
                switch (e.PropertyName)
                {
                    // DB構造体に存在する項目のうちSIPサーバー接続設定項目以外の列を非表示とする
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

        // ---------------------------------------
        // DataGrid削除処理
        // ---------------------------------------
        private void Dg_ichiran_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Only a Delete that the grid carries out (not one in a cell being edited) queues rows;
                // the grid's own handling still removes them from the displayed list after this handler.
                if (e.Key == Key.Delete && System.Windows.Controls.DataGrid.DeleteCommand.CanExecute(null, (IInputElement)sender))
                {
                    // The handler is attached to the grid, so sender is that grid and the cast
                    // holds.
                    var dg = (System.Windows.Controls.DataGrid)sender;
                    if (dg != null)
                    {
                        // This handler runs before the grid deletes the rows, which is why the
                        // selection still holds them here. Once they are removed, they are no
                        // longer selected or listed.
                        if (dg.SelectedItems.Count > 0)
                        {
                            foreach (var tbl in dg.SelectedItems)
                            {
                                // Only items whose ToString text contains the row type's name are
                                // cast and queued. Other selected items, such as the grid's
                                // new-row placeholder, are skipped.
                                if (tbl.ToString().IndexOf("SIPサーバー接続設定") >= 0)
                                {
                                    // 削除として保存リストへ追加
                                    ((SIPサーバー接続設定一覧)this.dg_ichiran.DataContext).d_SIPサーバー接続設定_削除済み.Add((SIPサーバー接続設定)tbl);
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

        // --------------------------
        // フォームクローズ時
        // --------------------------
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // フォーム位置情報退避
                this.SaveWindowBounds();
                // Bounds are saved before base.OnClosing, so they are written even if a Closing
                // handler cancels the close.
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // フォームの位置情報をuser.configに退避
        private void SaveWindowBounds()
        {
            try
            {
                var st = WpfSmartConnect.Properties.Settings.Default;
                // The maximized state is kept as its own flag. Left, Top, Width and Height are
                // stored as they stand, and Save writes them all to the user settings file
                // together.
                st.SIPサーバー接続設定_WindowMaximized = this.WindowState == System.Windows.WindowState.Maximized;
                st.SIPサーバー接続設定_WindowLeft = Left;
                st.SIPサーバー接続設定_WindowTop = Top;
                st.SIPサーバー接続設定_WindowWidth = Width;
                st.SIPサーバー接続設定_WindowHeight = Height;
                st.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // user.config内の位置情報に基づいてフォームを表示
        private void RecoverWindowBounds()
        {
            try
            {
                var st = WpfSmartConnect.Properties.Settings.Default;
                // All four numbers at -1 with the window not maximized means no bounds were ever
                // saved. Only in that case is the window centered on the screen.
                if (st.SIPサーバー接続設定_WindowMaximized == false &&
                    st.SIPサーバー接続設定_WindowLeft == -1 &&
                    st.SIPサーバー接続設定_WindowTop == -1 &&
                    st.SIPサーバー接続設定_WindowWidth == -1 &&
                    st.SIPサーバー接続設定_WindowHeight == -1)
                {
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
                if (st.SIPサーバー接続設定_WindowLeft >= 0)
                {   // ディスプレイ外を表示しない様に、補正後の位置が画面内チェック
                    // Left is restored only when the saved right edge stays inside the virtual
                    // screen. For example, Left 1500 plus Width 600 is 2100, which is not below
                    // 1920, so Left keeps its default. A negative Left is never restored.
                    if ((st.SIPサーバー接続設定_WindowLeft + st.SIPサーバー接続設定_WindowWidth) < SystemParameters.VirtualScreenWidth)
                    {
                        this.Left = st.SIPサーバー接続設定_WindowLeft;
                    }
                }
                if (st.SIPサーバー接続設定_WindowTop >= 0)
                {
                    if ((st.SIPサーバー接続設定_WindowTop + st.SIPサーバー接続設定_WindowHeight) < SystemParameters.VirtualScreenHeight)
                    {
                        this.Top = st.SIPサーバー接続設定_WindowTop;
                    }
                }
                // A saved size is used only if it is positive and fits the primary work area, so
                // the -1 marker always fails this test.
                if (st.SIPサーバー接続設定_WindowWidth > 0 && st.SIPサーバー接続設定_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = st.SIPサーバー接続設定_WindowWidth;
                }
                if (st.SIPサーバー接続設定_WindowHeight > 0 && st.SIPサーバー接続設定_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    this.Height = st.SIPサーバー接続設定_WindowHeight;
                }
                // Maximize is applied last, after the normal bounds are set, so those bounds are
                // what the window returns to when restored.
                if (st.SIPサーバー接続設定_WindowMaximized)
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
