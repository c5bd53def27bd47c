/*
 * Edits a grid of 電話番号検索サイト rows, each holding a URL, and sends both the edited rows and the
 * deleted rows to the service. The grid is bound to a 電話番号検索サイト一覧 created in the constructor,
 * which holds the live collection d_電話番号検索サイト and the companion collection d_電話番号検索サイト_削除済み that
 * the Delete key handler fills. A side drawer edits a row's URL: the URL button loads the selected
 * row's text into Txt_InsertText and titles the drawer "URL", and the drawer's close button writes
 * that text back to the selected row or appends a new row. Registration serializes both
 * collections to JSON and passes them to the service client in one call, closing the window only
 * when the reply is empty. Window position and size are restored from application settings on
 * construction and saved on closing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using forms = System.Windows.Forms;

namespace WpfSmartConnect
{
    public partial class Frm_電話番号検索サイト
        : MetroWindow
    {
        /// <summary>
        /// Service client created fresh for each registration and set back to null after it is
        /// closed or aborted, so it is only non-null during or just after a call.
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Frm_電話番号検索サイト()
        {
            try
            {
                InitializeComponent();
                // Runs after InitializeComponent so the saved bounds are applied on top of the
                // values set by the markup.
                RecoverWindowBounds();

                Properties.Settings mySetting = Properties.Settings.Default;
                // The register button is disabled when IndexOf finds 詳細設定 in the 登録NG setting, and
                // enabled otherwise.
                if (mySetting.登録NG.IndexOf("詳細設定") >= 0 == true)
                {
                    this.Btn_Regist.IsEnabled = false;
                }
                else
                {
                    this.Btn_Regist.IsEnabled = true;
                }

                // Every later handler casts the grid's DataContext back to this list type, so
                // assigning a different type here would make those casts throw.
                this.dg_ichiran.DataContext = new 電話番号検索サイト一覧();
            }
            catch (Exception ex)
            {
                // A failure during construction is only reported; the window still opens with
                // whatever state was reached.
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 「キャンセル」ボタンをクリックしたときの動作です。
        /// </summary>
        /// <param name="sender">イベントの発生元です。</param>
        /// <param name="e">イベントの発生状況です。</param>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 「登録」ボタンをクリックしたときの動作です。
        /// </summary>
        /// <param name="sender">イベントの発生元です。</param>
        /// <param name="e">イベントの発生状況です。</param>
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is sent unless the user confirms; a negative answer leaves the window
                // and the data untouched.
                MessageDialogResult result = await DialogManager.ShowMessageAsync(this, Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, null);

                if (result == MessageDialogResult.Affirmative)
                {
                    this.Cursor = Cursors.Wait;

                    // サービスをオープン
                    Properties.Settings mySetting = Properties.Settings.Default;
                    // The client's endpoint is replaced with one built from the server address in
                    // settings.
                    _client = new ServiceReference2.SCS_ServiceClient();
                    _client.Endpoint.Address = new System.ServiceModel.EndpointAddress(@"http://" + mySetting.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");
                    // Both collections are read at send time, so all grid and drawer edits made so
                    // far are included.
                    ObservableCollection<電話番号検索サイト> tbl = ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト;
                    ObservableCollection<電話番号検索サイト> del = ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト_削除済み;
                    // Both lists go as compact JSON in a single call; the returned string is
                    // treated as a message, with null or empty meaning success.
                    string ret = _client.電話番号検索サイト(JsonConvert.SerializeObject(tbl, Formatting.None), JsonConvert.SerializeObject(del, Formatting.None));
                    // On success the window closes, which runs OnClosing and saves the window
                    // bounds.
                    if (String.IsNullOrEmpty(ret) == true)
                    {
                        this.Close();
                    }
                    else
                    {
                        // A non-empty reply is shown and the window stays open so the rows can be
                        // corrected and sent again.
                        await DialogManager.ShowMessageAsync(this, Title, ret, MessageDialogStyle.Affirmative, null);
                    }
                    this.Cursor = Cursors.Arrow;

                    // Closing and clearing the client here means the next registration builds a
                    // new one.
                    if (_client != null)
                    {
                        _client.Close();
                        _client = null;
                    }
                }
            }
            catch (System.ServiceModel.FaultException)
            {
                // FaultException derives from CommunicationException, so this handler has to stay
                // ahead of the CommunicationException handler to be reached.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
                if (_client != null)
                {
                    // Each failure path aborts the client and clears the field so a later attempt
                    // starts with a fresh client.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                // A timeout is reported with a checklist asking the user to verify the server
                // address and the service installation.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Other communication failures get the same checklist under a different message.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset first in every handler because the wait cursor set before
                // the call would otherwise remain.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }
        
        /// <summary>
        /// データグリッド「電話番号検索サイト一覧」の列を自動生成した際に発生するイベント。
        /// </summary>
        /// <param name="sender">イベントの発生元です。</param>
        /// <param name="e">イベントの発生状況です。</param>
        private void Dg_ichiran_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            try
            {
                // The ID property's column is cancelled so it never appears; every other property
                // keeps its automatically generated column.
                switch (e.PropertyName)
                {
                    case "ID":
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// データグリッド「URL一覧」のキーが押された際に発生するイベントです。
        /// </summary>
        /// <param name="sender">イベントの発生元です。</param>
        /// <param name="e">イベントの発生状況です。</param>
        private void Dg_ichiran_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Handled in the preview phase, before the grid's own delete runs, so the selected
                // rows can still be read and recorded; nothing is recorded when the grid's delete
                // command cannot execute.
                if (e.Key == Key.Delete && DataGrid.DeleteCommand.CanExecute(null, (IInputElement)sender))
                {
                    var dg = (System.Windows.Controls.DataGrid)sender;
                    if (dg != null)
                    {
                        if (dg.SelectedItems.Count > 0)
                        {
                            foreach (var dr in dg.SelectedItems)
                            {
                                // Only items whose ToString text contains 電話番号検索サイト are cast and
                                // recorded; any other selected item is skipped, and recorded rows
                                // are sent as the deleted list at registration.
                                if (!dr.ToString().IndexOf("電話番号検索サイト").Equals(-1))
                                {
                                    ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト_削除済み.Add((電話番号検索サイト)dr);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        //-----------------------------------------
        // ここから、ドロワー操作ボタンのイベント
        //-----------------------------------------
        /// <summary>
        /// 「相手TEL」ボタンをクリックしたときの動作です。
        /// </summary>
        /// <param name="sender">イベントの発生元です。</param>
        /// <param name="e">イベントの発生状況です。</param>
        private void Btn_相手TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Inserts the placeholder {{相手TEL}} at the caret; with text "abc" and the caret at
                // 1, the result is "a{{相手TEL}}bc".
                this.Txt_InsertText.Text = this.Txt_InsertText.Text.Insert(this.Txt_InsertText.SelectionStart, "{{相手TEL}}");
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 「URL」ボタンをクリックしたときの動作です。
        /// </summary>
        /// <param name="sender">イベントの発生元です。</param>
        /// <param name="e">イベントの発生状況です。</param>
        private void DgvBtn_URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The drawer title also serves as the mode that Btn_ドロワー閉じる_Click switches on, so
                // it must stay exactly "URL" for the text to be written back.
                this.Tb_drower_title.Text = "URL";
                try
                {
                    // With no selection, or a selection not in the list, IndexOf gives -1 and the
                    // indexer throws; the inner catch turns that into an empty text box so the
                    // drawer starts blank for a new row.
                    int i = ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト.IndexOf(this.dg_ichiran.SelectedItem as 電話番号検索サイト);
                    this.Txt_InsertText.Text = ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト[i].URL;
                }
                catch
                {
                    this.Txt_InsertText.Text = "";
                }
                // Cancels any edit in progress in the grid before the drawer takes over.
                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 「閉じる」ボタンをクリックしたときの動作です。
        /// </summary>
        /// <param name="sender">イベントの発生元です。</param>
        /// <param name="e">イベントの発生状況です。</param>
        private void Btn_ドロワー閉じる_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This lookup decides the outcome: a valid index overwrites that row's URL, while
                // -1, from no selection or a selection that is not a 電話番号検索サイト, appends a new row
                // holding the drawer text.
                int i = ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト.IndexOf(this.dg_ichiran.SelectedItem as 電話番号検索サイト);
                if (i >= 0 && i < ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト.Count)
                {
                    switch (this.Tb_drower_title.Text)
                    {
                        case "URL":
                            ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト[i].URL = this.Txt_InsertText.Text;
                            break;
                    }
                }
                else
                {
                    switch (this.Tb_drower_title.Text)
                    {
                        case "URL":
                            ((電話番号検索サイト一覧)this.dg_ichiran.DataContext).d_電話番号検索サイト.Add(new 電話番号検索サイト() { URL = this.Txt_InsertText.Text });
                            break;
                    }
                }
                // Regenerates the grid's rows so the changed or added URL is displayed.
                this.dg_ichiran.Items.Refresh();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 「クリア」ボタンをクリックしたときの動作です。
        /// </summary>
        /// <param name="sender">イベントの発生元です。</param>
        /// <param name="e">イベントの発生状況です。</param>
        private void Btn_クリア_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the drawer text is cleared; the row itself is unchanged until the drawer's
                // close button is clicked.
                this.Txt_InsertText.Text = "";
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウを閉じる前に発生するイベントです。
        /// </summary>
        /// <param name="e">イベントの発生状況です。</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                // Bounds are saved before base.OnClosing raises the Closing event, so they are
                // stored even if a handler then cancels the close.
                SaveWindowBounds();
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウの大きさと位置を保存します。
        /// </summary>
        void SaveWindowBounds()
        {
            try
            {
                // The maximized flag and the four bounds are written to settings and persisted
                // together by Save.
                var my設定 = Properties.Settings.Default;

                my設定.電話番号検索サイト_WindowMaximized = WindowState == WindowState.Maximized;
                my設定.電話番号検索サイト_WindowLeft = Left;
                my設定.電話番号検索サイト_WindowTop = Top;
                my設定.電話番号検索サイト_WindowWidth = Width;
                my設定.電話番号検索サイト_WindowHeight = Height;

                my設定.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 保存しているウィンドウの大きさと位置を割り当てます。
        /// </summary>
        void RecoverWindowBounds()
        {
            try
            {
                var my設定 = Properties.Settings.Default;

                // Only when all four values are -1 and the window is not maximized does it start
                // centered on screen.
                if (!my設定.電話番号検索サイト_WindowMaximized && my設定.電話番号検索サイト_WindowLeft == -1 && my設定.電話番号検索サイト_WindowTop == -1 &&
                    my設定.電話番号検索サイト_WindowWidth == -1 && my設定.電話番号検索サイト_WindowHeight == -1)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // Each saved value is applied only if it fits; for example, Left 1500 with Width
                // 600 on a 1920-wide virtual screen sums to 2100, so Left is skipped and the
                // markup value stays.
                if (my設定.電話番号検索サイト_WindowLeft >= 0 && my設定.電話番号検索サイト_WindowLeft + my設定.電話番号検索サイト_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    Left = my設定.電話番号検索サイト_WindowLeft;
                }

                if (my設定.電話番号検索サイト_WindowTop >= 0 && my設定.電話番号検索サイト_WindowTop + my設定.電話番号検索サイト_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    Top = my設定.電話番号検索サイト_WindowTop;
                }

                // Width and height are checked against the work area of the primary monitor rather
                // than the virtual screen, so a size larger than that area is ignored.
                if (my設定.電話番号検索サイト_WindowWidth > 0 && my設定.電話番号検索サイト_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    Width = my設定.電話番号検索サイト_WindowWidth;
                }

                if (my設定.電話番号検索サイト_WindowHeight > 0 && my設定.電話番号検索サイト_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    Height = my設定.電話番号検索サイト_WindowHeight;
                }

                // Maximizing comes last, after the normal bounds have been set.
                if (my設定.電話番号検索サイト_WindowMaximized)
                {
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", forms::MessageBoxButtons.OK, forms::MessageBoxIcon.Error);
            }
        }
    }
}
