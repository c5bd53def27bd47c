/*
 * Lets a user review the user list, edit two per-user permission strings and send the whole list
 * back to a WCF service. Each row's 画面表示NG and 登録NG fields hold space-separated feature tokens. A
 * side drawer turns the chosen field into toggles, and closing the drawer rebuilds the string from
 * those toggles. The Delete key copies removed rows into a separate list so that registration can
 * send both lists as JSON. Registration refuses to send unless at least one row has 属性 "管理者", and
 * from every such row it strips the ユーザー管理 token first. The window restores its position and size
 * from application settings on open and saves them on close.
 */
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Windows;
using System.Windows.Input;
using System.ServiceModel;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace WpfSmartConnect
{
    public partial class Frm_ユーザー管理 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Created only inside a confirmed registration that has an admin row, and set back to null
        /// once the call ends or fails, so each registration gets a fresh client.
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client;

        /// <summary>
        /// Scratch token string shared by the drawer handlers. The two open handlers fill it from
        /// the selected row, and the close handler rebuilds it from the toggles before writing it
        /// back.
        /// </summary>
        private string Txt_InsertText = "";
        /// <summary>
        /// Restores the saved window bounds, gates the register button on a settings string and
        /// binds the grid to a new ユーザー管理一覧. Every handler below casts the grid's DataContext back
        /// to that type.
        /// </summary>
        public Frm_ユーザー管理()
        {
            try
            {
                InitializeComponent();

                //画面レイアウトを復元
                RecoverWindowBounds();

                Properties.Settings Default = Properties.Settings.Default;

                // A substring test on the app-wide 登録NG setting: if it contains "ユーザー管理" anywhere,
                // registering from this window is disabled.
                if (!(Default.登録NG.IndexOf("ユーザー管理") < 0))
                {
                    //登録ボタン非活性
                    Btn_Regist.IsEnabled = false;
                }
                else
                {
                    //登録ボタン活性
                    Btn_Regist.IsEnabled = true;
                }

                // The grid and all the handlers read the same two collections from this object:
                // the live rows and the rows removed with Delete.
                dg_ichiran.DataContext = new ユーザー管理一覧();

            }
            catch (Exception ex)
            {
                // Any failure during setup is only shown, so the window can still open with part
                // of its state unset.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //キャンセル
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Close goes through OnClosing, which saves the window bounds.
            this.Close();
        }

        //登録
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            // The exception handlers below all reset the cursor and release the service client,
            // but only if execution got past the cursor change or the client creation.
            try
            {
                Properties.Settings Default = Properties.Settings.Default;

                //登録しますか？
                MessageDialogResult result = await
                            DialogManager.ShowMessageAsync(this, this.Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, null);
                // Any answer other than Affirmative, including a dismissed dialog, leaves
                // everything untouched.
                if (result == MessageDialogResult.Affirmative)
                {

                    this.Cursor = Cursors.Wait;//砂時計

                    DataGrid dg = this.dg_ichiran;
                    // These are the same collection instances the grid edits, so the changes made
                    // in the loop below are written into the bound rows themselves.
                    ObservableCollection<ユーザー管理> tbl = ((ユーザー管理一覧)dg.DataContext).d_ユーザー管理;
                    ObservableCollection<ユーザー管理> del = ((ユーザー管理一覧)dg.DataContext).d_ユーザー管理_削除済み;

                    // Becomes true if at least one row has 属性 exactly equal to "管理者"; rows whose
                    // 属性 is null or differs are not counted.
                    bool _k_flag = false;
                    foreach (var _t in tbl)
                    {
                        // For each admin row, the ユーザー管理 token is removed from both NG strings
                        // before sending. For example, "着信記録 ユーザー管理 詳細設定" becomes "着信記録  詳細設定",
                        // and collapsing the double space and trimming gives "着信記録 詳細設定". This
                        // happens before the send, so the rows keep the change even if the call
                        // fails.
                        if (_t.属性 == "管理者")
                        {
                            _k_flag = true;
                            //例外登録
                            _t.画面表示NG = (_t.画面表示NG ?? "").Replace("ユーザー管理", "").Replace("  ", " ").Trim();
                            // Only one pass collapses double spaces, so a run of three or more
                            // spaces left by the removal is only partly shortened.
                            _t.登録NG = (_t.登録NG ?? "").Replace("ユーザー管理", "").Replace("  ", " ").Trim();
                        }
                    }

                    // With no admin row, nothing is sent and the client stays null.
                    if (_k_flag)
                    {
                        _client = new ServiceReference2.SCS_ServiceClient();
                        // The endpoint is built each time from the SvrAddr setting, a fixed port
                        // 55963 and a fixed path, so changing the server address needs no restart
                        // of this window.
                        _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + Default.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");
                        // Both lists are sent as compact JSON: the full current list and the rows
                        // removed since the window opened. The call is synchronous, so the UI
                        // thread waits for the service.
                        string ret = _client.ユーザー管理( JsonConvert.SerializeObject(tbl, Formatting.None), JsonConvert.SerializeObject(del, Formatting.None));
                        // A null or empty reply counts as success and closes the window. Any other
                        // text is treated as a message from the server and shown, and the window
                        // stays open.
                        if (string.IsNullOrEmpty(ret))
                        {
                            this.Close();
                        }
                        else
                        {
                            await
                                DialogManager.ShowMessageAsync(this, this.Title, ret);
                        }
                    }
                    else
                    {
                        await
                            DialogManager.ShowMessageAsync(this, this.Title, "管理者ユーザーが含まれていません。\r\n管理者ユーザーを一人以上登録して下さい。");
                    }

                    // The cursor is reset on the normal path only after the awaited dialog has
                    // closed.
                    this.Cursor = Cursors.Arrow;//矢印

                    // Null when no admin row was found, so Close runs only when a call was made.
                    if (_client != null)
                    {
                        _client.Close();
                        _client = null;
                    }

                }
            }
            catch (FaultException)
            {
                // FaultException derives from CommunicationException, so it has to be caught
                // before that broader handler to get its own message.
                this.Cursor = Cursors.Arrow;//矢印

                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    // After a failed call the client is aborted and dropped, so a retry builds a
                    // new one.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                this.Cursor = Cursors.Arrow;//矢印

                // TimeoutException is not a CommunicationException, so it needs its own handler;
                // the message points the user to the server address and the service installation.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.Cursor = Cursors.Arrow;//矢印

                // Catches the remaining WCF transport failures, such as an unreachable server,
                // with the same checklist as for a timeout.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Arrow;//矢印

                // Any other failure, including one in JSON serialization or in the admin-row loop,
                // is shown with its raw message.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        //ID列非表示
        private void Dg_ichiran_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            try
            {
                // Runs once per property while the grid builds its columns automatically.
                switch (e.PropertyName)
                {
                    case "ID":
                        // Cancelling keeps the ID property out of the grid, so it cannot be seen
                        // or edited there.
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //行削除
        private void Dg_ichiran_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The Preview event runs before the grid's own Delete handling, so the rows about
                // to be removed are still in SelectedItems here. CanExecute stops the copy when
                // the grid will not delete, for example while a cell is being edited.
                if (e.Key == Key.Delete && DataGrid.DeleteCommand.CanExecute(null, (IInputElement)sender))
                {
                    if (sender is DataGrid _d)
                    {
                        if (_d.SelectedItems.Count > 0)
                        {
                            foreach (var _t in _d.SelectedItems)
                            {
                                // Only items whose ToString() text contains "ユーザー管理" are copied
                                // into the deleted list; any other selected item is skipped.
                                if (!(_t.ToString().IndexOf("ユーザー管理") < 0))
                                {
                                    //削除済み退避
                                    ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理_削除済み.Add((ユーザー管理)_t);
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

        //詳細ボタン（表示）
        private void DgvBtn_画面表示NG_Click(object sender, RoutedEventArgs e)
        {
            // Opens the drawer for 画面表示NG. Every toggle is shown, and each toggle's state is
            // loaded from the selected row's string.
            try
            {
                //テキストセット
                Tb_drower_title.Text = "画面表示NG";

                // The title text set above is what the close handler later uses to decide which
                // field to write back, so the title and the toggle setup must stay paired.
                Lbl_着信記録.Visibility = Visibility.Visible;
                Tgl_着信記録.Visibility = Visibility.Visible;
                Lbl_顧客アドレス帳.Visibility = Visibility.Visible;
                Tgl_顧客アドレス帳.Visibility = Visibility.Visible;
                Lbl_接続中クライアント.Visibility = Visibility.Visible;
                Tgl_接続中クライアント.Visibility = Visibility.Visible;
                Lbl_詳細設定.Visibility = Visibility.Visible;
                Tgl_詳細設定.Visibility = Visibility.Visible;
                Lbl_EXCELデータ出力.Visibility = Visibility.Visible;
                Tgl_EXCELデータ出力.Visibility = Visibility.Visible;
                Lbl_CSVデータ出力.Visibility = Visibility.Visible;
                Tgl_CSVデータ出力.Visibility = Visibility.Visible;
                Lbl_データバックアップ.Visibility = Visibility.Visible;
                Tgl_データバックアップ.Visibility = Visibility.Visible;
                Lbl_オンラインアクティベーション.Visibility = Visibility.Visible;
                Tgl_オンラインアクティベーション.Visibility = Visibility.Visible;
                Lbl_オンラインヘルプ.Visibility = Visibility.Visible;
                Tgl_オンラインヘルプ.Visibility = Visibility.Visible;
                Lbl_バージョン.Visibility = Visibility.Visible;
                Tgl_バージョン.Visibility = Visibility.Visible;

                try
                {
                    // If nothing is selected the index is -1 and the indexer throws; the inner
                    // catch then leaves the buffer empty and the toggles keep their previous
                    // state.
                    int _i = ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理.IndexOf(dg_ichiran.SelectedItem as ユーザー管理);
                    // A null field is read as an empty string, so every toggle starts off.
                    Txt_InsertText = (((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理[_i].画面表示NG ?? "");

                    //管理者ユーザーのユーザー管理は表示NG不可
                    if (((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理[_i].属性 == "管理者")
                    {
                        // The ユーザー管理 toggle is hidden for admin rows. Its checked state is still
                        // loaded below, and registration strips that token from admin rows in any
                        // case.
                        Lbl_ユーザー管理.Visibility = Visibility.Hidden;
                        Tgl_ユーザー管理.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        Lbl_ユーザー管理.Visibility = Visibility.Visible;
                        Tgl_ユーザー管理.Visibility = Visibility.Visible;
                    }

                    // Each toggle is checked when its token appears anywhere in the string. A
                    // token that sits inside a longer token would also match, which no current
                    // pair does.
                    if (!(Txt_InsertText.IndexOf("着信記録") < 0))
                    {
                        Tgl_着信記録.IsChecked = true;
                    }
                    else
                    {
                        Tgl_着信記録.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("顧客アドレス帳") < 0))
                    {
                        Tgl_顧客アドレス帳.IsChecked = true;
                    }
                    else
                    {
                        Tgl_顧客アドレス帳.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("ユーザー管理") < 0))
                    {
                        Tgl_ユーザー管理.IsChecked = true;
                    }
                    else
                    {
                        Tgl_ユーザー管理.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("接続中クライアント") < 0))
                    {
                        Tgl_接続中クライアント.IsChecked = true;
                    }
                    else
                    {
                        Tgl_接続中クライアント.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("詳細設定") < 0))
                    {
                        Tgl_詳細設定.IsChecked = true;
                    }
                    else
                    {
                        Tgl_詳細設定.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("EXCELデータ出力") < 0))
                    {
                        Tgl_EXCELデータ出力.IsChecked = true;
                    }
                    else
                    {
                        Tgl_EXCELデータ出力.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("CSVデータ出力") < 0))
                    {
                        Tgl_CSVデータ出力.IsChecked = true;
                    }
                    else
                    {
                        Tgl_CSVデータ出力.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("データバックアップ") < 0))
                    {
                        Tgl_データバックアップ.IsChecked = true;
                    }
                    else
                    {
                        Tgl_データバックアップ.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("オンラインアクティベーション") < 0))
                    {
                        Tgl_オンラインアクティベーション.IsChecked = true;
                    }
                    else
                    {
                        Tgl_オンラインアクティベーション.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("オンラインヘルプ") < 0))
                    {
                        Tgl_オンラインヘルプ.IsChecked = true;
                    }
                    else
                    {
                        Tgl_オンラインヘルプ.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("バージョン") < 0))
                    {
                        Tgl_バージョン.IsChecked = true;
                    }
                    else
                    {
                        Tgl_バージョン.IsChecked = false;
                    }
                }
                catch
                {
                    // The toggles are not cleared here, so they keep whatever the last drawer
                    // left, as the comment above describes.
                    Txt_InsertText = "";
                }
                // Cancels any cell or row edit that the button click inside the grid may have
                // started, so the grid does not keep the row in edit mode while the drawer is
                // used.
                dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

        }

        //詳細ボタン（登録）
        private void DgvBtn_登録NG_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //テキストセット
                Tb_drower_title.Text = "登録NG";

                // The 登録NG drawer shows only the 顧客アドレス帳, 詳細設定 and (for non-admins) ユーザー管理
                // toggles. The hidden toggles are still loaded from the string below, so their
                // tokens survive the write-back unchanged.
                Lbl_着信記録.Visibility = Visibility.Hidden;
                Tgl_着信記録.Visibility = Visibility.Hidden;
                Lbl_顧客アドレス帳.Visibility = Visibility.Visible;
                Tgl_顧客アドレス帳.Visibility = Visibility.Visible;
                Lbl_接続中クライアント.Visibility = Visibility.Hidden;
                Tgl_接続中クライアント.Visibility = Visibility.Hidden;
                Lbl_詳細設定.Visibility = Visibility.Visible;
                Tgl_詳細設定.Visibility = Visibility.Visible;
                Lbl_EXCELデータ出力.Visibility = Visibility.Hidden;
                Tgl_EXCELデータ出力.Visibility = Visibility.Hidden;
                Lbl_CSVデータ出力.Visibility = Visibility.Hidden;
                Tgl_CSVデータ出力.Visibility = Visibility.Hidden;
                Lbl_データバックアップ.Visibility = Visibility.Hidden;
                Tgl_データバックアップ.Visibility = Visibility.Hidden;
                Lbl_オンラインアクティベーション.Visibility = Visibility.Hidden;
                Tgl_オンラインアクティベーション.Visibility = Visibility.Hidden;
                Lbl_オンラインヘルプ.Visibility = Visibility.Hidden;
                Tgl_オンラインヘルプ.Visibility = Visibility.Hidden;
                Lbl_バージョン.Visibility = Visibility.Hidden;
                Tgl_バージョン.Visibility = Visibility.Hidden;

                try
                {
                    // Same lookup as the 画面表示NG drawer. With no row selected the index is -1 and
                    // the indexer throws into the inner catch.
                    int _i = ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理.IndexOf(dg_ichiran.SelectedItem as ユーザー管理);
                    Txt_InsertText = (((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理[_i].登録NG ?? "");

                    //管理者ユーザーのユーザー管理は登録NG不可
                    if (((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理[_i].属性 == "管理者")
                    {
                        // As in the display drawer, admin rows cannot have ユーザー管理 toggled here.
                        Lbl_ユーザー管理.Visibility = Visibility.Hidden;
                        Tgl_ユーザー管理.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        Lbl_ユーザー管理.Visibility = Visibility.Visible;
                        Tgl_ユーザー管理.Visibility = Visibility.Visible;
                    }

                    // The loading matches the display drawer token for token, so a string written
                    // from one drawer round-trips through the other.
                    if (!(Txt_InsertText.IndexOf("着信記録") < 0))
                    {
                        Tgl_着信記録.IsChecked = true;
                    }
                    else
                    {
                        Tgl_着信記録.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("顧客アドレス帳") < 0))
                    {
                        Tgl_顧客アドレス帳.IsChecked = true;
                    }
                    else
                    {
                        Tgl_顧客アドレス帳.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("ユーザー管理") < 0))
                    {
                        Tgl_ユーザー管理.IsChecked = true;
                    }
                    else
                    {
                        Tgl_ユーザー管理.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("接続中クライアント") < 0))
                    {
                        Tgl_接続中クライアント.IsChecked = true;
                    }
                    else
                    {
                        Tgl_接続中クライアント.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("詳細設定") < 0))
                    {
                        Tgl_詳細設定.IsChecked = true;
                    }
                    else
                    {
                        Tgl_詳細設定.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("EXCELデータ出力") < 0))
                    {
                        Tgl_EXCELデータ出力.IsChecked = true;
                    }
                    else
                    {
                        Tgl_EXCELデータ出力.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("CSVデータ出力") < 0))
                    {
                        Tgl_CSVデータ出力.IsChecked = true;
                    }
                    else
                    {
                        Tgl_CSVデータ出力.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("データバックアップ") < 0))
                    {
                        Tgl_データバックアップ.IsChecked = true;
                    }
                    else
                    {
                        Tgl_データバックアップ.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("オンラインアクティベーション") < 0))
                    {
                        Tgl_オンラインアクティベーション.IsChecked = true;
                    }
                    else
                    {
                        Tgl_オンラインアクティベーション.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("オンラインヘルプ") < 0))
                    {
                        Tgl_オンラインヘルプ.IsChecked = true;
                    }
                    else
                    {
                        Tgl_オンラインヘルプ.IsChecked = false;
                    }
                    if (!(Txt_InsertText.IndexOf("バージョン") < 0))
                    {
                        Tgl_バージョン.IsChecked = true;
                    }
                    else
                    {
                        Tgl_バージョン.IsChecked = false;
                    }
                }
                catch
                {
                    // Only the buffer is cleared; the toggles keep their previous state.
                    Txt_InsertText = "";
                }
                // Cancels any edit the click may have started, as in the display drawer.
                dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

        }

        //詳細ボタン（セット＆クローズ）
        private void Btn_ドロワー閉じる_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The string is rebuilt from scratch, always in the fixed order of the checks
                // below, not in the order it was read. Hidden toggles count too.
                Txt_InsertText = "";

                // IsChecked is a nullable bool, so only an explicit true adds the token; false and
                // an indeterminate null both leave it out.
                if (Tgl_着信記録.IsChecked == true)
                {
                    Txt_InsertText += "着信記録" + " ";
                }

                if (Tgl_顧客アドレス帳.IsChecked == true)
                {
                    Txt_InsertText += "顧客アドレス帳" + " ";
                }

                if (Tgl_ユーザー管理.IsChecked == true)
                {
                    Txt_InsertText += "ユーザー管理" + " ";
                }

                if (Tgl_接続中クライアント.IsChecked == true)
                {
                    Txt_InsertText += "接続中クライアント" + " ";
                }

                if (Tgl_詳細設定.IsChecked == true)
                {
                    Txt_InsertText += "詳細設定" + " ";
                }

                if (Tgl_EXCELデータ出力.IsChecked == true)
                {
                    Txt_InsertText += "EXCELデータ出力" + " ";
                }

                if (Tgl_CSVデータ出力.IsChecked == true)
                {
                    Txt_InsertText += "CSVデータ出力" + " ";
                }

                if (Tgl_データバックアップ.IsChecked == true)
                {
                    Txt_InsertText += "データバックアップ" + " ";
                }

                if (Tgl_オンラインアクティベーション.IsChecked == true)
                {
                    Txt_InsertText += "オンラインアクティベーション" + " ";
                }

                if (Tgl_オンラインヘルプ.IsChecked == true)
                {
                    Txt_InsertText += "オンラインヘルプ" + " ";
                }

                if (Tgl_バージョン.IsChecked == true)
                {
                    Txt_InsertText += "バージョン" + " ";
                }

                // Each token is followed by a space, so the trailing one is trimmed when stored.
                // For example, with 着信記録 and 詳細設定 checked the buffer is "着信記録 詳細設定 " and the
                // stored value is "着信記録 詳細設定". With nothing checked the stored value is an empty
                // string.
                int _i = ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理.IndexOf(dg_ichiran.SelectedItem as ユーザー管理);
                // With no selected row, or the new-row line selected, the settings become a new user
                // row; that row has only this one field set and no 属性.
                if (_i >= 0 && _i < ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理.Count)
                {
                    // Chooses which field to write from the drawer title set by the open handler.
                    // A title other than these two writes nothing.
                    switch (Tb_drower_title.Text)
                    {
                        case "画面表示NG":
                            ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理[_i].画面表示NG = Txt_InsertText.TrimEnd();
                            break;
                        case "登録NG":
                            ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理[_i].登録NG = Txt_InsertText.TrimEnd();
                            break;
                    }
                }
                else
                {
                    // A new row is appended to the live list, so it is included in the next
                    // registration.
                    switch (Tb_drower_title.Text)
                    {
                        case "画面表示NG":
                            ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理.Add(new ユーザー管理() { 画面表示NG = Txt_InsertText.TrimEnd() });
                            break;
                        case "登録NG":
                            ((ユーザー管理一覧)dg_ichiran.DataContext).d_ユーザー管理.Add(new ユーザー管理() { 登録NG = Txt_InsertText.TrimEnd() });
                            break;
                    }
                }

                // Redraws every row so the changed field appears in the grid.
                dg_ichiran.Items.Refresh();

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //詳細ボタン（クリア）
        private void Btn_クリア_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unchecks every toggle, including those the current drawer hides, so closing the
                // drawer after this clears all tokens in the field.
                Tgl_着信記録.IsChecked = false;
                Tgl_顧客アドレス帳.IsChecked = false;
                Tgl_ユーザー管理.IsChecked = false;
                Tgl_接続中クライアント.IsChecked = false;
                Tgl_詳細設定.IsChecked = false;
                Tgl_EXCELデータ出力.IsChecked = false;
                Tgl_CSVデータ出力.IsChecked = false;
                Tgl_データバックアップ.IsChecked = false;
                Tgl_オンラインアクティベーション.IsChecked = false;
                Tgl_オンラインヘルプ.IsChecked = false;
                Tgl_バージョン.IsChecked = false;
                // Clearing the buffer has no effect on the row by itself; the row changes only
                // when the drawer's close button rebuilds and writes the string.
                Txt_InsertText = "";
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //クローズ時にウィンドウレイアウトを記憶
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Bounds are saved before the base handler runs. A failure is only shown, and in
                // that case the base OnClosing call is skipped.
                SaveWindowBounds();
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //ウィンドウの位置とサイズを記憶
        private void SaveWindowBounds()
        {
            try
            {
                Properties.Settings Default = Properties.Settings.Default;

                // The maximized flag is stored apart from the bounds, so restoring can reapply it
                // after the position and size are set.
                Default.ユーザー管理_WindowMaximized = (this.WindowState == System.Windows.WindowState.Maximized);

                Default.ユーザー管理_WindowLeft = this.Left;
                Default.ユーザー管理_WindowTop = this.Top;
                Default.ユーザー管理_WindowWidth = this.Width;
                Default.ユーザー管理_WindowHeight = this.Height;
                // Save writes the user-scoped settings to disk, so the bounds carry over to the
                // next start.
                Default.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //ウィンドウの位置とサイズを復元
        private void RecoverWindowBounds()
        {
            try
            {
                Properties.Settings Default = Properties.Settings.Default;

                // -1 in every bound together with a false maximized flag marks a first run, and
                // the window is then centred on the screen.
                if (!(Default.ユーザー管理_WindowMaximized) && Default.ユーザー管理_WindowLeft == -1.0 && Default.ユーザー管理_WindowTop == -1.0 && Default.ユーザー管理_WindowWidth == -1.0 && Default.ユーザー管理_WindowHeight == -1.0)
                {
                    // 初回起動時
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
                // A stored Left is applied only if it is not negative and the window's right edge
                // stays inside the virtual screen. For example, Left 1500 with Width 600 on a
                // 1920-wide virtual screen gives 2100, which is not under 1920, so Left keeps its
                // XAML value.
                if (Default.ユーザー管理_WindowLeft >= 0.0 && Default.ユーザー管理_WindowLeft + Default.ユーザー管理_WindowWidth < System.Windows.SystemParameters.VirtualScreenWidth)
                {
                    this.Left = Default.ユーザー管理_WindowLeft;
                }
                // Same rule vertically: Top is applied only if it is not negative and Top plus
                // Height stays under the virtual screen height.
                if (Default.ユーザー管理_WindowTop >= 0.0 && Default.ユーザー管理_WindowTop + Default.ユーザー管理_WindowHeight < System.Windows.SystemParameters.VirtualScreenHeight)
                {
                    this.Top = Default.ユーザー管理_WindowTop;
                }
                // Width and height are checked against the primary work area, not the virtual
                // screen. A stored size larger than that area, or a -1 sentinel, is ignored.
                if (Default.ユーザー管理_WindowWidth > 0.0 && Default.ユーザー管理_WindowWidth <= System.Windows.SystemParameters.WorkArea.Width)
                {
                    this.Width = Default.ユーザー管理_WindowWidth;
                }
                if (Default.ユーザー管理_WindowHeight > 0.0 && Default.ユーザー管理_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
                {
                    this.Height = Default.ユーザー管理_WindowHeight;
                }
                // Maximizing comes last, after the bounds above are set.
                if (Default.ユーザー管理_WindowMaximized)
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
