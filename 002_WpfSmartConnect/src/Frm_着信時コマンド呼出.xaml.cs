/*
 * Lets the user edit a grid of rules, each holding 着信TEL, 相手TEL and 呼出コマンド text, and send the
 * whole set to a service. The constructor restores the window's saved bounds, turns off the
 * register button when the 登録NG setting mentions 詳細設定, and binds the grid to a new 着信時コマンド呼出一覧
 * whose two lists every other handler reads by casting the grid's DataContext. Rows removed with
 * the Delete key are copied into the 削除済み list first. Editing one field goes through a shared text
 * box: a grid button loads the selected row's value and shows the matching placeholder buttons,
 * and the close button writes the text back or appends a new row. Registering serializes both
 * lists to JSON for the service; closing the window saves its bounds to the user settings.
 */
#pragma warning disable CS1591

namespace WpfSmartConnect
{
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;
    using Newtonsoft.Json;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using WpfSmartConnect.ServiceReference2;
    using WpfSmartConnect.Properties;

    public partial class Frm_着信時コマンド呼出 : MetroWindow
    {
        /// <summary>
        /// Set only while a register call runs; every exit path of Btn_Regist_Click closes or
        /// aborts it and sets it back to null.
        /// </summary>
        private SCS_ServiceClient _client;

        public Frm_着信時コマンド呼出()
        {
            try
            {
                InitializeComponent();
                // Called inside the constructor so that WindowStartupLocation can still take
                // effect before the window is first shown.
                RecoverWindowBounds();
                // SCS機能禁止項目
                Settings settings = Settings.Default;
                // Plain substring test: the button is disabled if 詳細設定 appears anywhere in the
                // setting. Because this sits in the same try as the binding below, an exception
                // here also leaves the grid without its DataContext.
                if (settings.登録NG.IndexOf("詳細設定") >= 0)
                { this.Btn_Regist.IsEnabled = false; }
                else
                { this.Btn_Regist.IsEnabled = true; }
                
                // Every handler below casts dg_ichiran.DataContext to this type, so the grid must
                // be bound here before any of them runs.
                dg_ichiran.DataContext = new 着信時コマンド呼出一覧();
            }
            catch(Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Close runs OnClosing, so the window bounds are saved on cancel as well.
        /// </summary>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Asks for confirmation, then sends the current rows and the deleted rows in a single
        /// service call. The call itself is synchronous, so the UI thread waits under the wait
        /// cursor until the service answers or fails.
        /// </summary>
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A negative answer leaves the grid and the client untouched.
                MessageDialogResult result = await DialogManager.ShowMessageAsync(this, this.Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    this.Cursor = System.Windows.Input.Cursors.Wait;

                    Settings settings = Settings.Default;
                    _client = new SCS_ServiceClient();
                    // The configured server address fills only the host part; the scheme, port
                    // 55963 and service path stay fixed.
                    _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    // The first list holds the rows now in the grid, and the second the rows
                    // removed with the Delete key; both are sent as compact JSON with
                    // Formatting.None.
                    var tbl = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出;
                    var del = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出_削除済み;
                    string ret = _client.着信時コマンド呼出(JsonConvert.SerializeObject(tbl, Formatting.None), JsonConvert.SerializeObject(del, Formatting.None));
                    // An empty or null reply counts as success and closes the window. Any other
                    // text is shown to the user as the error, and the window stays open with its
                    // edits kept.
                    if (string.IsNullOrEmpty(ret))
                    { this.Close(); }
                    else
                    { await DialogManager.ShowMessageAsync(this, this.Title, ret); }

                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    // Reached on both the success and the message path, so the client is closed
                    // once the reply has been handled.
                    if (_client != null)
                    {
                        _client.Close();
                        _client = null;
                    }
                }
            }
            catch (System.ServiceModel.FaultException)
            {
                // FaultException derives from CommunicationException, so this catch must stay
                // ahead of the CommunicationException catch or it would never be reached.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
                                  "光CTI-SCS通信障害",
                                  System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                
                // Abort comes before Close because Close on a faulted WCF channel throws; the
                // field is then cleared for the next attempt.
                if (_client != null)
                { _client.Abort(); _client.Close(); _client = null;}
            }
            catch (System.TimeoutException)
            {
                // TimeoutException is not a CommunicationException and needs its own catch; the
                // message lists the address and the installed service as the things to check.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n" +
                                  "\r\n" +
                                  "以下の確認をしてください。\r\n" +
                                  " 1. サーバーアドレスが間違っていないか？\r\n" +
                                  " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                                  "光CTI-SCS通信障害",
                                  System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Catches every other WCF communication failure, such as an endpoint that cannot
                // be reached, and shows the same checklist as the timeout case.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n" +
                                  "\r\n" +
                                  "以下の確認をしてください。\r\n" +
                                  " 1. サーバーアドレスが間違っていないか？\r\n" +
                                  " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                                  "光CTI-SCS通信障害",
                                  System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (Exception ex)
            {
                // Catches anything else, for example a JSON serialization error or a failed cast
                // of the grid's DataContext, and shows the raw exception message.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                
                if (_client != null)
                { _client.Abort(); _client.Close(); _client = null; }
            }
        }

        #region "DataGrid"

        private void Dg_ichiran_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            try
            {
                switch (e.PropertyName)
                {
                    case "ID":
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// PreviewKeyDown runs before the grid handles Delete, so SelectedItems still holds the
        /// rows about to be removed. The CanExecute test limits the recording to cases where the
        /// grid's own delete command would run, so rows the grid keeps are never listed as deleted.
        /// </summary>
        private void Dg_ichiran_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete && DataGrid.DeleteCommand.CanExecute(null, (IInputElement)sender))
                {
                    DataGrid dg = (DataGrid)sender;
                    if(dg != null)
                    {
                        if(dg.SelectedItems.Count > 0)
                        {
                            foreach(var ritem in dg.SelectedItems)
                            {
                                // Items whose ToString text lacks the type name, such as the
                                // grid's new-item placeholder, are skipped so that the cast only
                                // sees rule rows. Each selected row is recorded, including rows
                                // added in this session and never sent.
                                if (ritem.ToString().IndexOf("着信時コマンド呼出") >= 0)
                                { ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出_削除済み.Add((着信時コマンド呼出)ritem); }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }
        #endregion

        #region "ドロワー系"

        #region "挿入パーツ系"

        /// <summary>
        /// Inserts a placeholder at the caret. The first Select collapses any selection to its
        /// start, so selected text is kept rather than replaced. For example, with text "ab" and
        /// the caret at 1, inserting the 8-character {{着信日時}} gives a{{着信日時}}b with the caret at 9.
        /// Focus takes keyboard focus back from the button.
        /// </summary>
        private void Btn_着信日時_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string txt = "{{着信日時}}";
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart, 0);
                this.Txt_InsertText.SelectedText = txt;
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart + this.Txt_InsertText.SelectedText.Length, 0);
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Same caret insertion with {{相手TEL}}; this button is shown only in the 呼出コマンド drawer.
        /// </summary>
        private void Btn_相手TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string txt = "{{相手TEL}}";
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart, 0);
                this.Txt_InsertText.SelectedText = txt;
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart + this.Txt_InsertText.SelectedText.Length, 0);
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Same caret insertion with {{着信TEL}}, also shown only while editing 呼出コマンド.
        /// </summary>
        private void Btn_着信TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string txt = "{{着信TEL}}";
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart, 0);
                this.Txt_InsertText.SelectedText = txt;
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart + this.Txt_InsertText.SelectedText.Length, 0);
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Inserts {{種別}} at the caret by the same three steps: collapse, insert, then move the
        /// caret past the inserted text.
        /// </summary>
        private void Btn_種別_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string txt = "{{種別}}";
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart, 0);
                this.Txt_InsertText.SelectedText = txt;
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart + this.Txt_InsertText.SelectedText.Length, 0);
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Inserts {{顧客ID}} at the caret; it is made visible only by DgvBtn_呼出コマンド_Click.
        /// </summary>
        private void Btn_顧客ID_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string txt = "{{顧客ID}}";
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart, 0);
                this.Txt_InsertText.SelectedText = txt;
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart + this.Txt_InsertText.SelectedText.Length, 0);
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Inserts {{会社名}} at the caret and then moves the caret past it.
        /// </summary>
        private void Btn_会社名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string txt = "{{会社名}}";
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart, 0);
                this.Txt_InsertText.SelectedText = txt;
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart + this.Txt_InsertText.SelectedText.Length, 0);
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Inserts {{担当者名}} at the caret and then moves the caret past it.
        /// </summary>
        private void Btn_担当者名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string txt = "{{担当者名}}";
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart, 0);
                this.Txt_InsertText.SelectedText = txt;
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart + this.Txt_InsertText.SelectedText.Length, 0);
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Inserts {{全て}} at the caret; unlike the other placeholders, it is offered only while
        /// editing the two TEL fields.
        /// </summary>
        private void Btn_全て_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string txt = "{{全て}}";
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart, 0);
                this.Txt_InsertText.SelectedText = txt;
                this.Txt_InsertText.Select(this.Txt_InsertText.SelectionStart + this.Txt_InsertText.SelectedText.Length, 0);
                this.Txt_InsertText.Focus();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        #endregion

        #region "ドロワー開閉"

        /// <summary>
        /// Loads the selected row's 着信TEL into the shared text box and offers only the {{全て}}
        /// button.
        /// </summary>
        private void DgvBtn_着信TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    // This title is also the key that Btn_ドロワー閉じる_Click switches on, so it must
                    // match that method's case labels exactly.
                    this.Tb_drower_title.Text = "着信TEL";
                    // The index is -1 when no row or the new-item row is selected; the indexer then
                    // throws and the inner catch starts the drawer empty.
                    int idx = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出.IndexOf(this.dg_ichiran.SelectedItem as 着信時コマンド呼出);
                    this.Txt_InsertText.Text = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出[idx].着信TEL;
                }
                catch
                { this.Txt_InsertText.Text = ""; }
                this.btn_全て.Visibility = System.Windows.Visibility.Visible;
                this.btn_着信日時.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_相手TEL.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_着信TEL.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_顧客ID.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_会社名.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_担当者名.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_種別.Visibility = System.Windows.Visibility.Collapsed;
                // Drops the grid's in-progress cell edit, so only the drawer text is written back
                // to the row.
                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Same as the 着信TEL drawer, but for the 相手TEL field; the title again selects the
        /// write-back case when the drawer closes.
        /// </summary>
        private void DgvBtn_相手TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    this.Tb_drower_title.Text = "相手TEL";
                    int idx = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出.IndexOf(this.dg_ichiran.SelectedItem as 着信時コマンド呼出);
                    this.Txt_InsertText.Text = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出[idx].相手TEL;
                }
                catch
                { this.Txt_InsertText.Text = ""; }
                this.btn_全て.Visibility = System.Windows.Visibility.Visible;
                this.btn_着信日時.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_相手TEL.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_着信TEL.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_顧客ID.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_会社名.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_担当者名.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_種別.Visibility = System.Windows.Visibility.Collapsed;
                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Loads 呼出コマンド and shows the reverse set of buttons: every field placeholder is visible
        /// and {{全て}} is hidden.
        /// </summary>
        private void DgvBtn_呼出コマンド_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    this.Tb_drower_title.Text = "呼出コマンド";
                    int idx = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出.IndexOf(this.dg_ichiran.SelectedItem as 着信時コマンド呼出);
                    this.Txt_InsertText.Text = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出[idx].呼出コマンド;
                }
                catch
                { this.Txt_InsertText.Text = ""; }
                this.btn_全て.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_着信日時.Visibility = System.Windows.Visibility.Visible;
                this.btn_相手TEL.Visibility = System.Windows.Visibility.Visible;
                this.btn_着信TEL.Visibility = System.Windows.Visibility.Visible;
                this.btn_顧客ID.Visibility = System.Windows.Visibility.Visible;
                this.btn_会社名.Visibility = System.Windows.Visibility.Visible;
                this.btn_担当者名.Visibility = System.Windows.Visibility.Visible;
                this.btn_種別.Visibility = System.Windows.Visibility.Visible;
                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Writes the shared text box into the field named by the drawer title. A title that
        /// matches no case writes nothing, but the grid is still refreshed.
        /// </summary>
        private void Btn_ドロワー閉じる_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // For example, with the third row selected the index is 2, and that row's field is
                // overwritten in place.
                int idx = ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出.IndexOf(this.dg_ichiran.SelectedItem as 着信時コマンド呼出);
                // With no row selected or the new-row line selected (index -1), a new
                // rule is appended holding only this field, with the others left at their defaults.
                if (idx >= 0 && idx < ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出.Count)
                {
                    switch (this.Tb_drower_title.Text)
                    {
                        case "着信TEL":
                            ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出[idx].着信TEL = this.Txt_InsertText.Text;
                            break;
                        case "相手TEL":
                            ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出[idx].相手TEL = this.Txt_InsertText.Text;
                            break;
                        case "呼出コマンド":
                            ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出[idx].呼出コマンド = this.Txt_InsertText.Text;
                            break;
                    }
                }
                else
                {
                    switch (this.Tb_drower_title.Text)
                    {
                        case "着信TEL":
                            ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出.Add(new 着信時コマンド呼出() { 着信TEL = this.Txt_InsertText.Text });
                            break;
                        case "相手TEL":
                            ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出.Add(new 着信時コマンド呼出() { 相手TEL = this.Txt_InsertText.Text });
                            break;
                        case "呼出コマンド":
                            ((着信時コマンド呼出一覧)this.dg_ichiran.DataContext).d_着信時コマンド呼出.Add(new 着信時コマンド呼出() { 呼出コマンド = this.Txt_InsertText.Text });
                            break;
                    }
                }
                // Re-reads every row, so the grid shows values set directly on the items,
                // including a newly appended row.
                this.dg_ichiran.Items.Refresh();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Empties the text box only; the row changes only when the drawer is closed.
        /// </summary>
        private void Btn_クリア_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Txt_InsertText.Text = "";
                this.Txt_InsertText.Focus();
            }
            catch(Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        #endregion

        #endregion

        #region "ウィンドウの位置とサイズの継承"

        /// <summary>
        /// Bounds are saved before base.OnClosing raises the Closing event. They are therefore
        /// stored even if a Closing handler later cancels the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                SaveWindowBounds();

                base.OnClosing(e);
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Stores the maximized flag and the four bounds in the user settings, and persists them at
        /// once with Save.
        /// </summary>
        private void SaveWindowBounds()
        {
            try
            {
                Settings settings = Settings.Default;
                settings.着信時コマンド呼出_WindowMaximized = (WindowState == WindowState.Maximized);
                settings.着信時コマンド呼出_WindowLeft = Left;
                settings.着信時コマンド呼出_WindowTop = Top;
                settings.着信時コマンド呼出_WindowWidth = Width;
                settings.着信時コマンド呼出_WindowHeight = Height;
                settings.Save();
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }

        /// <summary>
        /// A value of -1 in all four bounds, together with a false maximized flag, means nothing
        /// has been saved yet, so the window is centred on screen. Each saved bound is then applied
        /// only if it passes its own range check. A bound that fails keeps the window's default.
        /// </summary>
        private void RecoverWindowBounds()
        {
            try
            {
                Settings settings = Settings.Default;
                if (!settings.着信時コマンド呼出_WindowMaximized && settings.着信時コマンド呼出_WindowLeft == -1 && settings.着信時コマンド呼出_WindowTop == -1 && settings.着信時コマンド呼出_WindowWidth == -1 && settings.着信時コマンド呼出_WindowHeight == -1)
                { WindowStartupLocation = WindowStartupLocation.CenterScreen; }
                // Left is used only when it is non-negative and the saved right edge lies inside
                // the virtual screen. For example, Left 1500 with Width 600 on a virtual width of
                // 1920 gives 2100, so Left is not applied. The check uses the saved width even if
                // that width is rejected below.
                if(settings.着信時コマンド呼出_WindowLeft >= 0 && (settings.着信時コマンド呼出_WindowLeft + settings.着信時コマンド呼出_WindowWidth) < SystemParameters.VirtualScreenWidth)
                { Left = settings.着信時コマンド呼出_WindowLeft; }
                if(settings.着信時コマンド呼出_WindowTop >= 0 && (settings.着信時コマンド呼出_WindowTop + settings.着信時コマンド呼出_WindowHeight) < SystemParameters.VirtualScreenHeight)
                { Top = settings.着信時コマンド呼出_WindowTop; }
                // Width and Height are checked against the primary work area, so a size larger
                // than that area is ignored.
                if (settings.着信時コマンド呼出_WindowWidth > 0 && settings.着信時コマンド呼出_WindowWidth <= SystemParameters.WorkArea.Width)
                { Width = settings.着信時コマンド呼出_WindowWidth; }
                if (settings.着信時コマンド呼出_WindowHeight > 0 && settings.着信時コマンド呼出_WindowHeight <= SystemParameters.WorkArea.Height)
                { Height = settings.着信時コマンド呼出_WindowHeight; }
                // Applied last, so the window is maximized after its normal bounds have been set.
                if (settings.着信時コマンド呼出_WindowMaximized)
                { WindowState = WindowState.Maximized; }
            }
            catch (Exception ex)
            { Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
        }
        #endregion
    }

}
#pragma warning restore CS1591
