/*
 * Shows 着信記録 rows in an editable grid, lets the user fill the 件名, 内容 or ステータス of the selected row
 * from a side drawer of existing values, and sends the changed rows to a WCF service. The grid's
 * DataContext, a 着信記録一覧, is the shared state: the drawer-apply handler and RowEditEnding both add
 * rows to its d_着信記録_更新済み collection, and the register button serializes that collection to JSON
 * and sends it. The drawer title text also acts as the mode that tells the apply handler which
 * field to write, so a drawer button has to run before the apply button. Window position and size
 * are restored from user settings in the constructor and saved back when the window closes.
 */
namespace WpfSmartConnect
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Newtonsoft.Json;
    using System.ServiceModel;
    using Cursors = System.Windows.Input.Cursors;
    using DataGrid = System.Windows.Controls.DataGrid;

    public partial class Frm_対応履歴 : MetroWindow
    {
        /// <summary>
        /// WCF サーバー
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client;

        /// <summary>
        /// Candidate list shown in ChkListBox; it is replaced with a new collection each time a
        /// drawer button is clicked, so it only ever holds the values for the field last chosen.
        /// </summary>
        private ObservableCollection<string> _status { get; set; }

        /// <summary>
        /// ドロワーから挿入するテキスト
        /// </summary>
        private string Txt_InsertText = "";

        /// <summary>
        /// Any k_id of zero or less is passed to 着信記録一覧 as -1, so 0 and -5 load the same way; from
        /// is passed through unchanged, including null.
        /// </summary>
        public Frm_対応履歴(long k_id, string[] from = null)
        {
            // If construction fails, the error is shown and the window still opens, possibly
            // without a DataContext on the grid.
            try
            {
                // InitializeComponent must run first, because RecoverWindowBounds and the
                // DataContext assignment use elements and properties it sets up.
                InitializeComponent();

                //■ウィンドウ再配置
                RecoverWindowBounds();

                //■ユーザー設定読み込み
                Properties.Settings settings = Properties.Settings.Default;

                //■データバインド設定
                if (k_id > 0)
                {
                    this.dg_ichiran.DataContext = new 着信記録一覧(settings.着信記録_最大表示件数, k_id, from);
                }
                else
                {
                    this.dg_ichiran.DataContext = new 着信記録一覧(settings.着信記録_最大表示件数, -1, from);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region "■■■ Event ■■■"

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stops the grid from generating a column for the ID property; every other property of the
        /// bound rows gets its default generated column.
        /// </summary>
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
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// SaveWindowBounds catches its own errors, so a failed settings save does not stop
        /// base.OnClosing from running.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                //■ウィンドウ再配置
                SaveWindowBounds();

                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the current state and bounds to user settings and persists them with Save;
        /// RecoverWindowBounds reads the same five values on the next open.
        /// </summary>
        private void SaveWindowBounds()
        {
            try
            {
                //■ユーザー設定読み込み
                Properties.Settings settings = Properties.Settings.Default;

                settings.対応履歴_WindowMaximized = this.WindowState == WindowState.Maximized;
                settings.対応履歴_WindowLeft = this.Left;
                settings.対応履歴_WindowTop = this.Top;
                settings.対応履歴_WindowWidth = this.Width;
                settings.対応履歴_WindowHeight = this.Height;

                settings.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A value of -1 in all four bound settings together with not-maximized is treated as the
        /// first launch and centres the window. Each saved value is then applied only if it fits on
        /// screen.
        /// </summary>
        private void RecoverWindowBounds()
        {
            try
            {
                //■ユーザー設定読み込み
                Properties.Settings settings = Properties.Settings.Default;

                //■起動位置の復元
                if (false == settings.対応履歴_WindowMaximized &&
                    settings.対応履歴_WindowLeft == -1 &&
                    settings.対応履歴_WindowTop == -1 &&
                    settings.対応履歴_WindowWidth == -1 &&
                    settings.対応履歴_WindowHeight == -1)
                {
                    //初回起動ならスクリーンの中央へ
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                // Left is restored only if the window would end inside the virtual screen: with
                // Left 1800, Width 300 and a virtual width of 1920, 2100 is not below 1920, so the
                // default Left is kept.
                if (settings.対応履歴_WindowLeft >= 0 &&
                    settings.対応履歴_WindowLeft + settings.対応履歴_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    this.Left = settings.対応履歴_WindowLeft;
                }
                if (settings.対応履歴_WindowTop >= 0 &&
                    settings.対応履歴_WindowTop + settings.対応履歴_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    this.Top = settings.対応履歴_WindowTop;
                }

                // Width and height are checked against the work area, not the virtual screen, and
                // a value of 0 or -1 leaves the XAML default size.
                if (settings.対応履歴_WindowWidth > 0 &&
                    settings.対応履歴_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = settings.対応履歴_WindowWidth;
                }
                if (settings.対応履歴_WindowHeight > 0 &&
                    settings.対応履歴_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    this.Height = settings.対応履歴_WindowHeight;
                }

                // 最大化状態を復元
                if (settings.対応履歴_WindowMaximized)
                {
                    // The maximized state is applied after the normal bounds, so the bounds
                    // restored above are set before the window maximizes.
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the drawer with the distinct non-empty 件名 values. For 件名 values "A", "B", "A" and
        /// "", the list becomes "A", "B", in order of first appearance.
        /// </summary>
        private void DgvBtn_件名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Tb_drower_title.Text = "件名";

                //■ユーザー設定読み込み
                Properties.Settings settings = Properties.Settings.Default;

                _status = new ObservableCollection<string>();

                // The values come from a separately constructed 着信記録一覧, not from the grid's
                // DataContext, so edits in the grid that have not been sent are not among the
                // candidates.
                var group件名 = from 着信記録 x in new 着信記録一覧(settings.着信記録_最大表示件数, 0).d_着信記録 group x by x.件名;
                if (group件名 != null)
                {
                    foreach (var group in group件名.ToList())
                    {
                        if (!string.IsNullOrEmpty(group.Key))
                        {
                            _status.Add(group.Key);
                        }
                    }
                }
                this.ChkListBox.ItemsSource = _status;

                // Cancels any cell edit that is in progress on the grid when the drawer is opened.
                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same steps as the 件名 handler, grouping by 内容 instead; the title text set here selects
        /// the 内容 branch in the apply handler.
        /// </summary>
        private void DgvBtn_内容_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Tb_drower_title.Text = "内容";

                //■ユーザー設定読み込み
                Properties.Settings settings = Properties.Settings.Default;

                _status = new ObservableCollection<string>();

                var group内容 = from 着信記録 x in new 着信記録一覧(settings.着信記録_最大表示件数, 0).d_着信記録 group x by x.内容;
                if (group内容 != null)
                {
                    foreach (var group in group内容.ToList())
                    {
                        if (!string.IsNullOrEmpty(group.Key))
                        {
                            _status.Add(group.Key);
                        }
                    }
                }
                this.ChkListBox.ItemsSource = _status;

                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same steps as the 件名 handler, grouping by ステータス; the title text set here selects the
        /// ステータス branch in the apply handler.
        /// </summary>
        private void DgvBtn_ステータス_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Tb_drower_title.Text = "ステータス";

                //■ユーザー設定読み込み
                Properties.Settings settings = Properties.Settings.Default;

                _status = new ObservableCollection<string>();

                var groupステータス = from 着信記録 x in new 着信記録一覧(settings.着信記録_最大表示件数, 0).d_着信記録 group x by x.ステータス;
                if (groupステータス != null)
                {
                    foreach (var group in groupステータス.ToList())
                    {
                        if (!string.IsNullOrEmpty(group.Key))
                        {
                            _status.Add(group.Key);
                        }
                    }
                }
                this.ChkListBox.ItemsSource = _status;

                this.dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// サイズ変更 ⇒ リスト再配置
        /// </summary>
        private void MetroWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Keeps the list 178 pixels shorter than the window: a 450-pixel window gives 272
                // and a 700-pixel window gives 522, and 16 more is taken off when maximized.
                double newHeight = e.NewSize.Height - 450 + 272;
                // ウィンドウが最大化されている場合の調整
                if (this.WindowState == WindowState.Maximized)
                {
                    newHeight = newHeight - 16;
                }
                // 計算上、高さが負にならないよう、0を最小値とする
                if (newHeight < 0) newHeight = 0;

                this.ChkListBox.Height = newHeight;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 抽出したものを、対応履歴へ反映させる
        /// </summary>
        private void Btn_ドロワー閉じる_Click(object sender, RoutedEventArgs e)
        {
            // The chosen candidate is written into the field named by the drawer title, on the row
            // selected in the grid, and that row is queued for sending.
            try
            {
                //■ドロワーからデータグリッドへ候補をはめ込む
                if (this.ChkListBox.SelectedItem == null)
                {
                    // With no candidate chosen it returns before the grid refresh, so nothing
                    // changes.
                    return;
                }
                // Kept in a field, so it still holds the last applied candidate after the handler
                // returns.
                Txt_InsertText = this.ChkListBox.SelectedItem.ToString();
                // The index is -1 when no row is selected. In that case no value is written,
                // but the grid is still refreshed.
                int index = ((着信記録一覧)dg_ichiran.DataContext).d_着信記録.IndexOf(dg_ichiran.SelectedItem as 着信記録);
                if (index >= 0)
                {
                    switch (this.Tb_drower_title.Text)
                    {
                        // Trailing whitespace is removed before writing. Each apply adds the row
                        // to the queue again, even if it is already there.
                        case "件名":
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録[index].件名 = Txt_InsertText.TrimEnd();
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み.Add(((着信記録一覧)dg_ichiran.DataContext).d_着信記録[index]);
                            break;
                        case "内容":
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録[index].内容 = Txt_InsertText.TrimEnd();
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み.Add(((着信記録一覧)dg_ichiran.DataContext).d_着信記録[index]);
                            break;
                        case "ステータス":
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録[index].ステータス = Txt_InsertText.TrimEnd();
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み.Add(((着信記録一覧)dg_ichiran.DataContext).d_着信記録[index]);
                            break;
                        // A title text that matches none of the three names writes nothing, but
                        // the grid is still refreshed.
                        default:
                            break;
                    }
                }
                //■データグリッドを更新する
                this.dg_ichiran.Items.Refresh();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks for confirmation, then sends the queued rows. A null or empty reply means success
        /// and closes the window; any other reply text is shown and the window stays open so the
        /// user can try again.
        /// </summary>
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageDialogResult result = await this.ShowMessageAsync(Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    this.Cursor = Cursors.Wait;

                    //■ユーザー設定読み込み
                    Properties.Settings settings = Properties.Settings.Default;

                    // A new client is created on every registration; the host comes from
                    // settings.SvrAddr, with a fixed port and path.
                    _client = new ServiceReference2.SCS_ServiceClient();
                    _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    ObservableCollection<着信記録> upd = ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み;
                    // Only d_着信記録_更新済み is sent, as JSON in the last argument, so rows edited in
                    // the grid without being queued are not sent.
                    string ret = _client.着信記録(0, true, 0, null, JsonConvert.SerializeObject(upd));
                    if (string.IsNullOrEmpty(ret))
                    {
                        this.Close();
                    }
                    else
                    {
                        await this.ShowMessageAsync(Title, ret);
                    }
                    // Still runs after a successful Close, because Close returns to this handler;
                    // the cursor is reset and the client is closed either way.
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
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。" + "\r\n" +
                    "\r\n" +
                    "以下の確認をしてください。" + "\r\n" +
                    " 1. サーバーアドレスが間違っていないか？" + "\r\n" +
                    " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。" + "\r\n" +
                    "\r\n" +
                    "以下の確認をしてください。" + "\r\n" +
                    " 1. サーバーアドレスが間違っていないか？" + "\r\n" +
                    " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        /// <summary>
        /// Queues every selected row when a row edit ends, not only the row that was edited.
        /// EditAction is not checked, so a cancelled edit also queues the selected rows, and a row
        /// edited twice is queued twice.
        /// </summary>
        private void Dg_ichiran_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                DataGrid dataGrid = (DataGrid)sender;
                if (dataGrid != null)
                {
                    if (dataGrid.SelectedItems.Count > 0)
                    {
                        //■更新対象を更新専用のITEMSへ移す
                        foreach (var item in dataGrid.SelectedItems)
                        {
                            // Only items whose ToString text contains 着信記録 are cast and queued;
                            // any other selected object is skipped, so the cast below does not
                            // fail on it.
                            if (item.ToString().IndexOf("着信記録") >= 0)
                            {
                                ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み.Add((着信記録)item);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
