/*
 * Lets the user edit a list of 着信時URL呼出 rows, each with 着信TEL, 相手TEL and 呼出URL text, and send the
 * list to the SCS service. The grid is bound to a 着信時URL呼出一覧 that holds two lists: d_着信時URL呼出 for
 * the live rows and d_着信時URL呼出_削除済み for rows removed with the Delete key. Each field's grid button
 * loads that field of the selected row into Txt_InsertText. The tag buttons insert {{…}}
 * placeholders at the caret, and the close button writes the text back to the row or adds a new
 * one. Registering serializes both lists to JSON, calls the service, and closes the window when
 * the reply is empty. The constructor restores the window's position and size from settings, and
 * closing saves them again.
 */
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfSmartConnect
{
    public partial class Frm_着信時URL呼出 : MahApps.Metro.Controls.MetroWindow
    {
        #region ■属性 Property

        /// <summary>
        /// Service client for a single registration: Btn_Regist_Click creates it, and whichever
        /// path that method ends on (success, service error text or an exception) closes or aborts
        /// it and sets it back to null.
        /// </summary>
        ServiceReference2.SCS_ServiceClient _client = null;

        #endregion

        #region □Frm_着信時URL呼出 Constructor

        /// <summary>
        /// Builds the window, restores its saved bounds and applies the 登録NG setting. It binds a
        /// fresh, empty 着信時URL呼出一覧 to the grid, so every other handler can cast
        /// dg_ichiran.DataContext to that type. Any failure here is shown in a message box rather
        /// than rethrown, so the window can still open only partly set up.
        /// </summary>
        public Frm_着信時URL呼出()
        {
            //--------------------------------------------------
            // 初期化処理
            //--------------------------------------------------
            try
            {
                InitializeComponent();

                // Must run after InitializeComponent so the window exists, and before the window
                // is shown so WindowStartupLocation and the bounds take effect.
                RecoverWindowBounds();

                //設定取得
                var ss = Properties.Settings.Default;

                // 登録NG is searched as plain text, so the register button is disabled whenever
                // "詳細設定" appears anywhere in it, e.g. as one entry of a longer list.
                if (ss.登録NG.IndexOf("詳細設定") >= 0)
                {
                    this.Btn_Regist.IsEnabled = false;
                }
                else
                {
                    this.Btn_Regist.IsEnabled = true;
                }

                //DataGridへBindingするテーブルレコードを作成
                dg_ichiran.DataContext = new 着信時URL呼出一覧();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion

        #region □Btn_Cancel_Click Method

        /// <summary>
        /// Closes without sending anything; edits and Delete-key removals made in the grid are
        /// dropped, but OnClosing still saves the window bounds.
        /// </summary>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            //--------------------------------------------------
            // 画面を閉じる
            //--------------------------------------------------
            this.Close();
        }

        #endregion

        #region □Btn_Regist_Click Method
        /// <summary>
        /// Asks for confirmation, then sends the whole current list and the deleted-row list to the
        /// service in one call. A null or empty string back means success and closes the window.
        /// Any other string is shown to the user and the window stays open, so the lists can be
        /// changed and sent again.
        /// </summary>
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            //--------------------------------------------------
            // 保存して閉じる
            //--------------------------------------------------

            try
            {
                //確認と登録ボタンを表示
                MahApps.Metro.Controls.Dialogs.MetroDialogSettings settings = null;
                MessageDialogResult result;
                // Passing null settings makes MahApps use its default dialog settings; the await
                // keeps the UI responsive while the dialog is open.
                result = await this.ShowMessageAsync(this.Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, settings);

                // A negative answer leaves everything untouched, with no client created and the
                // cursor unchanged.
                if (result == MessageDialogResult.Affirmative)
                {
                    // The wait cursor stays set until a success, error or exception path below
                    // puts it back to the arrow.
                    this.Cursor = Cursors.Wait;

                    //設定を取得
                    var ss = Properties.Settings.Default;

                    //クライアント生成
                    _client = new ServiceReference2.SCS_ServiceClient();

                    _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + ss.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    // Both lists are read straight from the grid's bound object, so they include
                    // edits made in cells and in the editor panel, and every row removed with the
                    // Delete key since the window opened.
                    var tbl = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出;
                    var del = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出_削除済み;

                    //サーバーへ一覧と削除済みレコードを送信する
                    string ret = _client.着信時URL呼出(JsonConvert.SerializeObject(tbl), JsonConvert.SerializeObject(del));

                    //エラーが無ければ
                    if (string.IsNullOrEmpty(ret))
                    {
                        //このフォームを閉じる
                        this.Close();
                    }
                    else
                    {
                        // A non-empty reply is treated as an error message from the service and
                        // shown as is; the window stays open.
                        await this.ShowMessageAsync(this.Title, ret);
                    }

                    // This runs on both the success and the reply-text paths; after this.Close()
                    // the window is already closing, and it then closes the client normally.
                    this.Cursor = Cursors.Arrow;

                    //クライアント切断
                    if (_client != null)
                    {
                        // Close is used here because the call finished without an exception; the
                        // catch blocks below abort the client first instead.
                        _client.Close();
                        _client = null;
                    }
                }
            }
            catch (System.ServiceModel.FaultException)
            {
                this.Cursor = Cursors.Arrow;

                // FaultException is caught before CommunicationException because it derives from
                // it; putting the broader catch first would hide this message.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                //クライアント切断
                if (_client != null)
                {
                    // After a failed call the channel may be faulted, so the client is aborted and
                    // then closed, and the field is cleared so the next registration creates a new
                    // client.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.TimeoutException)
            {
                this.Cursor = Cursors.Arrow;

                // Timeouts get their own message that lists the server address and service
                // installation as things to check.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                //クライアント切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.Cursor = Cursors.Arrow;

                // Any other WCF communication failure, such as the server being unreachable, ends
                // up here with the same checklist.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                //クライアント切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                // Catches everything else, including a failed cast of the DataContext or a JSON
                // serialization error, and shows the exception message.
                this.Cursor = Cursors.Arrow;

                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                //クライアント切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }
        #endregion

        #region □Dg_ichiran_AutoGeneratingColumn
        /// <summary>
        /// Runs once for each property as the grid builds its columns automatically; setting Cancel
        /// on "ID" keeps that property in the row objects and in the JSON sent to the service, but
        /// shows no column for it.
        /// </summary>
        private void Dg_ichiran_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            //-------------------------------------------------------------------------------
            // カラム自動生成時にIDカラムを除外する
            //-------------------------------------------------------------------------------

            try
            {
                switch (e.PropertyName)
                {
                    // Only the exact property name "ID" is hidden; every other property becomes a
                    // visible column.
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
        #endregion

        #region □Dg_ichiran_PreviewKeyDown
        /// <summary>
        /// Copies rows that the Delete key is about to remove into d_着信時URL呼出_削除済み. Because this is
        /// a Preview handler it runs before the grid's own delete, while the rows are still
        /// selected. The grid's delete then removes them from d_着信時URL呼出, which is why this code
        /// leaves the main list alone.
        /// </summary>
        private void Dg_ichiran_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            //-------------------------------------------------------------------------------
            // キープレス
            //-------------------------------------------------------------------------------

            try
            {
                // The DeleteCommand check makes sure rows are only recorded when the grid will
                // really delete them. If it cannot, for example because row deletion is off or a
                // cell is being edited, nothing is added.
                if (e.Key == System.Windows.Input.Key.Delete && DataGrid.DeleteCommand.CanExecute(null, (IInputElement)sender))
                {
                    //リストのレコードは削除しない
                    //"_削除済み"テーブルにレコードを追加する

                    //選択中のレコード、カラム
                    var dg = (DataGrid)sender;

                    // The cast to DataGrid above throws rather than returning null, so this check
                    // only guards against a null sender.
                    if (dg != null)
                    {
                        // With nothing selected nothing is recorded, and the grid's delete has
                        // nothing to remove either.
                        if (dg.SelectedItems.Count > 0)
                        {
                            //選択中のレコードを一件ずつ取得
                            foreach (var item in dg.SelectedItems)
                            {
                                //新規入力行はスキップ
                                if (item.ToString().IndexOf("着信時URL呼出") >= 0)
                                {
                                    //取得したレコードを削除テーブルへ追加
                                    ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出_削除済み.Add((着信時URL呼出)item);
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
        #endregion

        #region ■Btn_着信日時_Click
        /// <summary>
        /// Inserts the {{着信日時}} tag at the caret in Txt_InsertText. All seven tag buttons use the
        /// same three steps and differ only in the tag text.
        /// </summary>
        private void Btn_着信日時_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //挿入タグをここでこしらえる
                string ins = "{{着信日時}}";
                // Shrinks any selection to an empty one at its start, so the tag goes in before
                // the selected text instead of replacing it.
                Txt_InsertText.Select(Txt_InsertText.SelectionStart, 0);
                // Replacing the empty selection inserts the tag, and the selection then covers the
                // inserted tag.
                Txt_InsertText.SelectedText = ins;
                // Moves the caret to just after the tag. For example, with the caret at 5,
                // "{{着信日時}}" is 8 characters, so the caret ends at 13 and the next tag is inserted
                // after this one.
                Txt_InsertText.Select(Txt_InsertText.SelectionStart + Txt_InsertText.SelectedText.Length, 0);
                // Gives focus back to the text box, since clicking the button took it away.
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■Btn_相手TEL_Click
        /// <summary>
        /// Inserts {{相手TEL}} at the caret, with the caret left after the tag.
        /// </summary>
        private void Btn_相手TEL_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                //挿入タグをここでこしらえる
                string ins = "{{相手TEL}}";
                Txt_InsertText.Select(Txt_InsertText.SelectionStart, 0);
                Txt_InsertText.SelectedText = ins;
                Txt_InsertText.Select(Txt_InsertText.SelectionStart + Txt_InsertText.SelectedText.Length, 0);
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■Btn_着信TEL_Click
        /// <summary>
        /// Inserts {{着信TEL}} at the caret, with the caret left after the tag.
        /// </summary>
        private void Btn_着信TEL_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                //挿入タグをここでこしらえる
                string ins = "{{着信TEL}}";
                Txt_InsertText.Select(Txt_InsertText.SelectionStart, 0);
                Txt_InsertText.SelectedText = ins;
                Txt_InsertText.Select(Txt_InsertText.SelectionStart + Txt_InsertText.SelectedText.Length, 0);
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■Btn_種別_Click
        /// <summary>
        /// Inserts {{種別}} at the caret. For example, the caret moves from 5 to 11 because the tag
        /// is 6 characters long.
        /// </summary>
        private void Btn_種別_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //挿入タグをここでこしらえる
                string ins = "{{種別}}";
                Txt_InsertText.Select(Txt_InsertText.SelectionStart, 0);
                Txt_InsertText.SelectedText = ins;
                Txt_InsertText.Select(Txt_InsertText.SelectionStart + Txt_InsertText.SelectedText.Length, 0);
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■Btn_顧客ID_Click
        /// <summary>
        /// Inserts {{顧客ID}} at the caret, with the caret left after the tag.
        /// </summary>
        private void Btn_顧客ID_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //挿入タグをここでこしらえる
                string ins = "{{顧客ID}}";
                Txt_InsertText.Select(Txt_InsertText.SelectionStart, 0);
                Txt_InsertText.SelectedText = ins;
                Txt_InsertText.Select(Txt_InsertText.SelectionStart + Txt_InsertText.SelectedText.Length, 0);
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■Btn_会社名_Click
        /// <summary>
        /// Inserts {{会社名}} at the caret, with the caret left after the tag.
        /// </summary>
        private void Btn_会社名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //挿入タグをここでこしらえる
                string ins = "{{会社名}}";
                Txt_InsertText.Select(Txt_InsertText.SelectionStart, 0);
                Txt_InsertText.SelectedText = ins;
                Txt_InsertText.Select(Txt_InsertText.SelectionStart + Txt_InsertText.SelectedText.Length, 0);
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■Btn_担当者名_Click
        /// <summary>
        /// Inserts {{担当者名}} at the caret, with the caret left after the tag.
        /// </summary>
        private void Btn_担当者名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //挿入タグをここでこしらえる
                string ins = "{{担当者名}}";
                Txt_InsertText.Select(Txt_InsertText.SelectionStart, 0);
                Txt_InsertText.SelectedText = ins;
                Txt_InsertText.Select(Txt_InsertText.SelectionStart + Txt_InsertText.SelectedText.Length, 0);
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■Btn_全て_Click
        /// <summary>
        /// Inserts {{全て}} at the caret. This is the only tag button the TEL editors show.
        /// </summary>
        private void Btn_全て_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //挿入タグをここでこしらえる
                string ins = "{{全て}}";
                Txt_InsertText.Select(Txt_InsertText.SelectionStart, 0);
                Txt_InsertText.SelectedText = ins;
                Txt_InsertText.Select(Txt_InsertText.SelectionStart + Txt_InsertText.SelectedText.Length, 0);
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■DgvBtn_着信TEL_Click
        /// <summary>
        /// Opens the editor panel on the selected row's 着信TEL value. The title text set here is
        /// what Btn_ドロワー閉じる_Click later uses to choose which field to write back.
        /// </summary>
        private void DgvBtn_着信TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    // The title must match the "着信TEL" case in Btn_ドロワー閉じる_Click exactly, or the
                    // edited text is never saved.
                    Tb_drower_title.Text = "着信TEL";
                    // When the placeholder row or no row is selected, the index in the list is -1;
                    // the inner catch turns that into an empty editor, so the drawer opens
                    // for a new row instead of showing an error.
                    var id = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出.IndexOf(this.dg_ichiran.SelectedItem as 着信時URL呼出);
                    this.Txt_InsertText.Text = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出[id].着信TEL;
                }
                catch
                {
                    this.Txt_InsertText.Text = "";
                }
                // TEL fields offer only the {{全て}} tag; the seven field-specific tags are hidden
                // and are shown only for 呼出URL.
                this.btn_全て.Visibility = Visibility.Visible;
                this.btn_着信日時.Visibility = Visibility.Collapsed;
                this.btn_相手TEL.Visibility = Visibility.Collapsed;
                this.btn_着信TEL.Visibility = Visibility.Collapsed;
                this.btn_顧客ID.Visibility = Visibility.Collapsed;
                this.btn_会社名.Visibility = Visibility.Collapsed;
                this.btn_担当者名.Visibility = Visibility.Collapsed;
                this.btn_種別.Visibility = Visibility.Collapsed;

                // Cancels any cell edit in progress so it does not conflict with the value loaded
                // into the editor panel.
                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■DgvBtn_相手TEL_Click
        /// <summary>
        /// Same as the 着信TEL handler but for 相手TEL, with the same empty-editor fallback when no
        /// real row is selected.
        /// </summary>
        private void DgvBtn_相手TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    Tb_drower_title.Text = "相手TEL";
                    // Any exception from the lookup below, including the index of -1 for no row,
                    // is caught by the inner catch and leaves the editor empty.
                    var id = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出.IndexOf(this.dg_ichiran.SelectedItem as 着信時URL呼出);
                    this.Txt_InsertText.Text = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出[id].相手TEL;
                }
                catch
                {
                    this.Txt_InsertText.Text = "";
                }
                this.btn_全て.Visibility = Visibility.Visible;
                this.btn_着信日時.Visibility = Visibility.Collapsed;
                this.btn_相手TEL.Visibility = Visibility.Collapsed;
                this.btn_着信TEL.Visibility = Visibility.Collapsed;
                this.btn_顧客ID.Visibility = Visibility.Collapsed;
                this.btn_会社名.Visibility = Visibility.Collapsed;
                this.btn_担当者名.Visibility = Visibility.Collapsed;
                this.btn_種別.Visibility = Visibility.Collapsed;

                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■DgvBtn_呼出URL_Click
        /// <summary>
        /// Opens the editor panel on the selected row's 呼出URL. Unlike the TEL fields, the URL can
        /// include the seven field tags, so their buttons are shown and {{全て}} is hidden.
        /// </summary>
        private void DgvBtn_呼出URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    Tb_drower_title.Text = "呼出URL";
                    var id = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出.IndexOf(this.dg_ichiran.SelectedItem as 着信時URL呼出);
                    this.Txt_InsertText.Text = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出[id].呼出URL;
                }
                catch
                {
                    this.Txt_InsertText.Text = "";
                }
                // This visibility set is the reverse of the one in the two TEL handlers.
                this.btn_全て.Visibility = Visibility.Collapsed;
                this.btn_着信日時.Visibility = Visibility.Visible;
                this.btn_相手TEL.Visibility = Visibility.Visible;
                this.btn_着信TEL.Visibility = Visibility.Visible;
                this.btn_顧客ID.Visibility = Visibility.Visible;
                this.btn_会社名.Visibility = Visibility.Visible;
                this.btn_担当者名.Visibility = Visibility.Visible;
                this.btn_種別.Visibility = Visibility.Visible;

                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■Btn_ドロワー閉じる_Click
        /// <summary>
        /// Writes Txt_InsertText back into the field named by the panel title. With a real row
        /// selected it updates that row. Otherwise it appends a new row with only that field set,
        /// leaving the other two fields at their defaults. A title that matches none of the three
        /// cases changes nothing.
        /// </summary>
        private void Btn_ドロワー閉じる_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selected row's place in the list (not in the sorted view) is -1 with no selection
                // and on the new-item placeholder row; both cases fall through to adding a new row instead
                // of indexing past the end.
                var id = ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出.IndexOf(this.dg_ichiran.SelectedItem as 着信時URL呼出);
                // The upper-bound check also covers the case where the list changed while the
                // panel was open, for example a row deleted with the Delete key.
                if (id >= 0 && id < ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出.Count)
                {
                    // The title set by the DgvBtn handler picks the field; the text box content is
                    // copied as is, including an empty string after the clear button.
                    switch (Tb_drower_title.Text)
                    {
                        case "着信TEL":
                            ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出[id].着信TEL = this.Txt_InsertText.Text;
                            break;
                        case "相手TEL":
                            ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出[id].相手TEL = this.Txt_InsertText.Text;
                            break;
                        case "呼出URL":
                            ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出[id].呼出URL = this.Txt_InsertText.Text;
                            break;
                    }
                }
                else
                {
                    // For example, with no row selected and title "相手TEL", a new row is appended
                    // whose 相手TEL is the typed text, and the grid's refresh below then shows it as
                    // a new row.
                    switch (Tb_drower_title.Text)
                    {
                        case "着信TEL":
                            ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出.Add(new 着信時URL呼出() { 着信TEL = this.Txt_InsertText.Text });
                            break;
                        case "相手TEL":
                            ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出.Add(new 着信時URL呼出() { 相手TEL = this.Txt_InsertText.Text });
                            break;
                        case "呼出URL":
                            ((着信時URL呼出一覧)dg_ichiran.DataContext).d_着信時URL呼出.Add(new 着信時URL呼出() { 呼出URL = this.Txt_InsertText.Text });
                            break;
                    }
                }

                //画面のDataGridを更新
                this.dg_ichiran.Items.Refresh();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

        }
        #endregion

        #region ■Btn_クリア_Click
        /// <summary>
        /// Empties the editor text only; the row keeps its value until the panel's close button
        /// writes the empty text back.
        /// </summary>
        private void Btn_クリア_Click(object sender, RoutedEventArgs e)
        {
            //--------------------------------------------------
            // テキストボックスを空にする
            //--------------------------------------------------
            try
            {
                Txt_InsertText.Text = "";
                Txt_InsertText.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ■axps
        
        /// <summary>
        /// Saves the bounds before base.OnClosing, so they are stored on every close path,
        /// including the one taken after a successful registration. An exception is shown rather
        /// than rethrown, so the window can still close.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Runs even if another Closing handler later cancels the close.
                SaveWindowBounds();
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores the maximized flag and Left, Top, Width and Height in user settings.
        /// RecoverWindowBounds reads these keys back on the next open.
        /// </summary>
        private void SaveWindowBounds()
        {
            try
            {
                //設定取得
                var ss = Properties.Settings.Default;

                //ウインドウの状態と座標
                ss.着信時URL呼出_WindowMaximized = this.WindowState == WindowState.Maximized;
                // Stored as is, so a window partly off screen is saved that way;
                // RecoverWindowBounds is where values are checked.
                ss.着信時URL呼出_WindowLeft = this.Left;
                ss.着信時URL呼出_WindowTop = this.Top;
                ss.着信時URL呼出_WindowWidth = this.Width;
                ss.着信時URL呼出_WindowHeight = this.Height;

                // Without Save the values would only last until the application exits.
                ss.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies saved bounds one value at a time and skips any value that fails its range check,
        /// so a bad value falls back to the XAML default instead of placing the window off screen.
        /// The maximized state is applied last, after the bounds.
        /// </summary>
        private void RecoverWindowBounds()
        {
            try
            {
                //設定取得
                var ss = Properties.Settings.Default;

                //初期位置か
                if (!ss.着信時URL呼出_WindowMaximized &&
                    ss.着信時URL呼出_WindowLeft == -1 &&
                    ss.着信時URL呼出_WindowTop == -1 &&
                    ss.着信時URL呼出_WindowWidth == -1 &&
                    ss.着信時URL呼出_WindowHeight == -1)
                {
                    // -1 in all four values together with no maximize marks bounds that were never
                    // saved, so the window opens centred instead.
                    WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // Left is used only if the window's right edge, computed with the saved width,
                // stays inside the virtual screen. For example, Left 1500 with Width 600 on a
                // 1920-wide virtual screen gives 2100, which fails the check, so Left is not
                // restored. A value of -1 also fails here.
                if (ss.着信時URL呼出_WindowLeft >= 0 &&
                    ss.着信時URL呼出_WindowLeft + ss.着信時URL呼出_WindowWidth < System.Windows.SystemParameters.VirtualScreenWidth)
                {
                    this.Left = ss.着信時URL呼出_WindowLeft;
                }

                if (ss.着信時URL呼出_WindowTop >= 0 &&
                    ss.着信時URL呼出_WindowTop + ss.着信時URL呼出_WindowHeight < System.Windows.SystemParameters.VirtualScreenHeight)
                {
                    this.Top = ss.着信時URL呼出_WindowTop;
                }

                // Width and height are limited to the primary work area rather than the virtual
                // screen, so a size saved on a larger monitor is dropped instead of shrunk.
                if (ss.着信時URL呼出_WindowWidth > 0 &&
                    ss.着信時URL呼出_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = ss.着信時URL呼出_WindowWidth;
                }

                if (ss.着信時URL呼出_WindowHeight > 0 &&
                    ss.着信時URL呼出_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
                {
                    this.Height = ss.着信時URL呼出_WindowHeight;
                }

                // Set after the bounds, so those bounds are where the window goes when it is
                // restored from maximized.
                if (ss.着信時URL呼出_WindowMaximized)
                {
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

    }
}
