/*
 * A WPF window that lists incoming-call records in the dg_ichiran grid, lets the user edit
 * subject, content and status, and sends the edited rows to the SCS service. The grid's
 * DataContext is a 着信記録一覧 that holds the displayed rows (d_着信記録) and an edit list (d_着信記録_更新済み).
 * Row-edit endings and drawer selections append to that edit list, and registration serialises it
 * as JSON. A 60-second DispatcherTimer and the display-update button replace the DataContext with
 * a new instance, so editing or opening a drawer stops the timer, and only the display-update
 * button restarts it. Cell buttons open phone search sites or matching address-book cards, and the
 * window's bounds are restored at construction and saved on close.
 */
using log4net;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace WpfSmartConnect
{
    /// <summary>
    /// 着信記録
    /// </summary>
    public partial class Frm_着信記録 : MetroWindow
    {
        /// <summary>
        /// 画面更新用タイマー
        /// </summary>
        DispatcherTimer _timer;

        /// <summary>
        /// リストボックスデータソース用
        /// </summary>
        ObservableCollection<string> _status { get; set; }

        /// <summary>
        /// CTI-SCS通信用サービス
        /// </summary>
        ServiceReference2.SCS_ServiceClient _client = null;

        /// <summary>
        /// ロガー
        /// </summary>
        private ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 挿入用テキスト
        /// </summary>
        private string Txt_InsertText = "";

        /// <summary>
        /// 着信記録
        /// </summary>
        public Frm_着信記録()
        {
            try
            {
                // Must run first, because the named controls such as dg_ichiran and ChkListBox are
                // null until the XAML is loaded.
                InitializeComponent();

                // Bounds are applied before the window is shown, so it opens at the saved place
                // and size.
                RecoverWindowBounds();

                WpfSmartConnect.Properties.Settings s = WpfSmartConnect.Properties.Settings.Default;
                // The first load passes the configured maximum row count to 着信記録一覧.
                dg_ichiran.DataContext = new 着信記録一覧(s.着信記録_最大表示件数);

                _timer = new DispatcherTimer();
                // 60000 ms is one minute between automatic reloads.
                _timer.Interval = TimeSpan.FromMilliseconds(60000);
                // The handler reads the setting through s on every tick, so a changed maximum
                // count takes effect from the next reload.
                _timer.Tick += (sender, e) =>
                {
                    try
                    {
                        // Assigning a new 着信記録一覧 removes the previous one from the grid's
                        // DataContext, together with any rows gathered in its d_着信記録_更新済み. This is
                        // why the editing paths stop the timer.
                        dg_ichiran.DataContext = new 着信記録一覧(s.着信記録_最大表示件数);
                    }
                    catch (Exception ex)
                    {
                        // An error is reported but the timer keeps running, so a failing load
                        // shows its message again each minute.
                        Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                };
                _timer.Start();
            }
            catch (Exception ex)
            {
                // A failure here is only reported, and the window is still created, possibly
                // without data or a running timer.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #region 画面操作

        /// <summary>
        /// キャンセルボタンのクリックイベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing goes through OnClosing, which stops the timer and saves the window bounds.
            this.Close();
        }

        /// <summary>
        /// 表示更新ボタンのクリックイベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void Btn_DispUpdate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WpfSmartConnect.Properties.Settings s = WpfSmartConnect.Properties.Settings.Default;
                // Reloading also replaces the edit list held by the DataContext, so edits made
                // before this click are no longer sent by registration.
                dg_ichiran.DataContext = new 着信記録一覧(s.着信記録_最大表示件数);
                // This is the only place that restarts a timer stopped by editing or by opening a
                // drawer.
                if (_timer.IsEnabled == false) _timer.Start();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// データグリッドの列追加前イベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void Dg_ichiran_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            try
            {
                switch (e.PropertyName)
                {
                    case "ID":
                        // Cancelling keeps the DataGrid from generating a column for ID, while all
                        // other properties still get automatic columns.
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
        /// フォームクローズイベント時
        /// </summary>
        /// <param name="e">その他イベント引数データ</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                // ログ出力
                logger.Debug("フォームクローズ時");

                // タイマー停止
                if (_timer.IsEnabled)
                {
                    // The timer is cleared only when it was running, so a timer already stopped by
                    // an edit or a drawer keeps its reference.
                    _timer.Stop();
                    _timer = null;

                    // ログ出力
                    logger.Debug("_timer.Stop() 完了");
                }

                // ウィンドウの位置サイズ保存
                SaveWindowBounds();

                // base.OnClosing runs after the bounds are saved, inside the same try.
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウの位置の保存用処理
        /// </summary>
        private void SaveWindowBounds()
        {
            try
            {
                WpfSmartConnect.Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                // The maximized flag is stored separately so RecoverWindowBounds can maximize
                // after it applies the stored size.
                settings.着信記録_WindowMaximized = WindowState == System.Windows.WindowState.Maximized;
                settings.着信記録_WindowLeft = this.Left;
                settings.着信記録_WindowTop = this.Top;
                settings.着信記録_WindowWidth = Width;
                settings.着信記録_WindowHeight = Height;
                // Save persists the values to the user settings, so the next window opened reads
                // them.
                settings.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウサイズの復元用処理
        /// </summary>
        private void RecoverWindowBounds()
        {
            try
            {
                WpfSmartConnect.Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                // All four values at -1 with no maximize mark the bounds as never saved. The
                // window then centres on screen, and the checks below apply none of the -1 values.
                if (settings.着信記録_WindowMaximized == false &&
                    settings.着信記録_WindowLeft == -1 &&
                    settings.着信記録_WindowTop == -1 &&
                    settings.着信記録_WindowWidth == -1 &&
                    settings.着信記録_WindowHeight == -1)
                {
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // Left is applied only if the saved window, with its saved width, ends inside the
                // virtual screen width. Example: Left 100 and Width 800 on a 1920-wide virtual
                // screen give 900 < 1920, so Left becomes 100. Left 1500 gives 2300, which fails,
                // and the default position stays.
                if (settings.着信記録_WindowLeft >= 0 && settings.着信記録_WindowLeft + settings.着信記録_WindowWidth < SystemParameters.VirtualScreenWidth)
                    this.Left = settings.着信記録_WindowLeft;
                // Top follows the same rule, checked against the virtual screen height with the
                // saved height.
                if (settings.着信記録_WindowTop >= 0 && settings.着信記録_WindowTop + settings.着信記録_WindowHeight < SystemParameters.VirtualScreenHeight)
                    this.Top = settings.着信記録_WindowTop;

                // Width must be positive and no wider than the work area, so a stored -1 or an
                // oversized value leaves the current width.
                if (settings.着信記録_WindowWidth > 0 && settings.着信記録_WindowWidth <= SystemParameters.WorkArea.Width)
                    this.Width = settings.着信記録_WindowWidth;
                if (settings.着信記録_WindowHeight > 0 && settings.着信記録_WindowHeight <= SystemParameters.WorkArea.Height)
                    this.Height = settings.着信記録_WindowHeight;

                // Maximizing after the size and position are set keeps those values as the size
                // the window returns to when restored.
                if (settings.着信記録_WindowMaximized)
                    this.WindowState = WindowState.Maximized;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region データグリッド操作

        /// <summary>
        /// 着信記録データグリッドの相手TELボタンのクリックイベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void DgvBtn_相手TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string _get_Data = "";
                try
                {
                    // A click on the cell button may reach this handler before the row is
                    // selected, or with no row selected at all (-1); then no site is opened.
                    int _sel = ((着信記録一覧)dg_ichiran.DataContext).d_着信記録.IndexOf(this.dg_ichiran.SelectedItem as 着信記録);
                    // A null 相手TEL becomes an empty string, so the Replace calls below have a
                    // string to work on.
                    _get_Data = ((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_sel].相手TEL ?? "";
                }
                catch
                {
                    return;
                }
                // A new 電話番号検索サイト一覧 is created on each click, and every site in it is checked.
                電話番号検索サイト一覧 dt = new 電話番号検索サイト一覧();
                foreach (電話番号検索サイト col in dt.d_電話番号検索サイト)
                {
                    // 有効 is a string compared with true.ToString(), which is "True". Only sites
                    // whose flag is exactly that text are opened, and each such site opens.
                    if (col.有効 == true.ToString())
                    {
                        // Hyphens and spaces are removed, so "012-345 6789" becomes "0123456789".
                        // Repeating this for each site changes nothing after the first pass.
                        _get_Data = _get_Data.Replace("-", "").Replace(" ", "").Trim();
                        // Every {{相手TEL}} in the site's URL template is replaced with the cleaned
                        // number.
                        string _url = col.URL.Replace("{{相手TEL}}", _get_Data);
                        // Process.Start hands the URL to the shell, which opens it with its
                        // default handler.
                        Process.Start(_url);
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// 着信記録データグリッドの顧客名ボタンのクリックイベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private async void DgvBtn_顧客名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                long _id = 0;
                string _from = "";
                try
                {
                    // If no row is selected, the indexer throws and is swallowed, leaving _id as 0
                    // and _from as empty; an empty _from matches no phone field below.
                    int _sel = ((着信記録一覧)dg_ichiran.DataContext).d_着信記録.IndexOf(this.dg_ichiran.SelectedItem as 着信記録);
                    // 顧客ID and the cleaned 相手TEL both come from the same selected record.
                    _id = ((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_sel].顧客ID;
                    _from = (((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_sel].相手TEL ?? "").Replace("-", "").Replace(" ", "").Trim();
                }
                catch
                {
                }

                bool _msg = false;
                int _idx = 0;
                顧客アドレス帳一覧 dt = new 顧客アドレス帳一覧();
                foreach (顧客アドレス帳 tbl in dt.d_顧客アドレス帳)
                {
                    // An entry matches by customer ID or by any of six phone fields, both sides
                    // with hyphens and spaces removed; an empty number matches no phone field.
                    if ((tbl.顧客ID == _id) || (_from != "" && (
                      ((tbl.電話1 ?? "").Replace("-", "").Replace(" ", "").Trim() == _from) ||
                      ((tbl.電話2 ?? "").Replace("-", "").Replace(" ", "").Trim() == _from) ||
                      ((tbl.電話3 ?? "").Replace("-", "").Replace(" ", "").Trim() == _from) ||
                      ((tbl.FAX ?? "").Replace("-", "").Replace(" ", "").Trim() == _from) ||
                      ((tbl.IP電話 ?? "").Replace("-", "").Replace(" ", "").Trim() == _from) ||
                      ((tbl.携帯電話 ?? "").Replace("-", "").Replace(" ", "").Trim() == _from))))
                    {
                        // _msg records that at least one entry matched, which suppresses the
                        // not-registered message.
                        _msg = true;
                        // The form receives the whole address book and the matching entry's index.
                        // _idx counts every entry, matched or not, so it stays equal to tbl's
                        // position in dt.d_顧客アドレス帳.
                        Frm_顧客カード編集 FormEdit = new Frm_顧客カード編集(dt, _idx);
                        // The form's end button is relabelled 閉じる before the form is shown.
                        FormEdit.Btn_EditEnd.Content = "閉じる";
                        // ShowDialog blocks until the card is closed, so several matches open one
                        // after another rather than together.
                        FormEdit.ShowDialog();
                    }
                    _idx += 1;
                }
                if (_msg == false)
                {
                    // Shown only when no entry matched. With no row selected, _from is empty and
                    // the message shows empty parentheses.
                    await this.ShowMessageAsync(this.Title, "この電話番号（" + _from + "）は、顧客アドレス帳に登録がありません。");
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 着信記録データグリッドの件名ボタンのクリックイベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void DgvBtn_件名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The drawer title decides which field Btn_ドロワー閉じる_Click writes, so it must match
                // one of the case labels there.
                Tb_drower_title.Text = "件名";

                // 画面更新自動再生を停止する。
                if (_timer.IsEnabled == true) _timer.Stop();

                WpfSmartConnect.Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                // _status is rebuilt on each click, so the list holds only the values of the field
                // chosen last.
                _status = new ObservableCollection<string>();
                // Values come from a new 着信記録一覧 instance rather than the grid's DataContext, so
                // unsaved grid edits are not among them. Grouping yields each distinct 件名 once, in
                // order of first appearance.
                var _list = from x in new 着信記録一覧(settings.着信記録_最大表示件数).d_着信記録
                            group x by x.件名 into x
                            select x;
                if (_list != null)
                {
                    foreach (var _data in _list.ToList())
                    {
                        // Null or empty subjects are left out of the choices.
                        if (string.IsNullOrEmpty(_data.Key)) { continue; }
                        _status.Add(_data.Key);
                    }
                }
                // Pointing the list at the new collection replaces the earlier choices.
                ChkListBox.ItemsSource = _status;

                // Any cell edit in progress on the grid is cancelled, and its uncommitted value is
                // discarded.
                dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 着信記録データグリッドの内容ボタンのクリックイベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void DgvBtn_内容_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The three drawer handlers differ only in the title text and the field they group
                // by; this one uses 内容.
                Tb_drower_title.Text = "内容";

                // 画面更新自動再生を停止する。
                if (_timer.IsEnabled == true) _timer.Stop();

                WpfSmartConnect.Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                _status = new ObservableCollection<string>();
                var _list = from x in new 着信記録一覧(settings.着信記録_最大表示件数).d_着信記録
                            group x by x.内容 into x
                            select x;
                if (_list != null)
                {
                    foreach (var _data in _list.ToList())
                    {
                        if (string.IsNullOrEmpty(_data.Key)) { continue; }
                        _status.Add(_data.Key);
                    }
                }
                ChkListBox.ItemsSource = _status;

                dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 着信記録データグリッドのステータスボタンのクリックイベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void DgvBtn_ステータス_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps as the other two drawers, with ステータス as both the title and the
                // grouping key.
                Tb_drower_title.Text = "ステータス";

                // 画面更新自動再生を停止する。
                if (_timer.IsEnabled == true) _timer.Stop();

                WpfSmartConnect.Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                _status = new ObservableCollection<string>();
                var _list = from x in new 着信記録一覧(settings.着信記録_最大表示件数).d_着信記録
                            group x by x.ステータス into x
                            select x;
                if (_list != null)
                {
                    foreach (var _data in _list.ToList())
                    {
                        if (string.IsNullOrEmpty(_data.Key)) { continue; }
                        _status.Add(_data.Key);
                    }
                }
                ChkListBox.ItemsSource = _status;

                dg_ichiran.CancelEdit();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウのサイズ変更イベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void MetroWindow_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            try
            {
                // The list height follows the window: NewSize.Height - 450 + 272, which is the
                // height minus 178. A window 600 high gives 422.
                double _size = e.NewSize.Height - 450 + 272;
                // When the window is maximized, 16 more is taken off, so a height of 600 gives
                // 406.
                if (this.WindowState == WindowState.Maximized) _size -= 16;
                // A window shorter than 178 would give a negative value, and WPF does not accept a
                // negative Height, so it is clamped to 0.
                if (_size < 0) _size = 0;
                this.ChkListBox.Height = _size;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 内容・ステータス引き込みイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void Btn_ドロワー閉じる_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Requires an item selected in ChkListBox. With none, SelectedItem is null and the
                // catch reports the error.
                Txt_InsertText = ChkListBox.SelectedItem.ToString();
                int _row = ((着信記録一覧)dg_ichiran.DataContext).d_着信記録.IndexOf(dg_ichiran.SelectedItem as 着信記録);

                // The index is -1 when no grid row is selected, and in that case nothing is
                // written.
                if (_row >= 0)
                {
                    // The title set by the drawer-opening handler picks the field, and any other
                    // title writes nothing.
                    switch (Tb_drower_title.Text)
                    {
                        // The value is written with trailing whitespace removed, and the record is
                        // appended to the edit list. There is no duplicate check, so one row can
                        // appear in the list more than once.
                        case "件名":
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_row].件名 = Txt_InsertText.TrimEnd();
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み.Add(((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_row]);
                            break;

                        case "内容":
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_row].内容 = Txt_InsertText.TrimEnd();
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み.Add(((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_row]);
                            break;

                        case "ステータス":
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_row].ステータス = Txt_InsertText.TrimEnd();
                            ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み.Add(((着信記録一覧)dg_ichiran.DataContext).d_着信記録[_row]);
                            break;
                    }
                }
                // Refresh redraws the rows so the written value shows in the grid.
                dg_ichiran.Items.Refresh();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 登録ボタンのクリックイベント時
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is sent unless the user confirms; a negative answer leaves the window
                // and its edits as they are.
                MessageDialogResult result = await this.ShowMessageAsync(this.Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    // The wait cursor stays until the reply arrives or an exception is handled,
                    // and each catch resets it.
                    this.Cursor = Cursors.Wait;

                    WpfSmartConnect.Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                    _client = new ServiceReference2.SCS_ServiceClient();
                    // The service address is built from the SvrAddr setting on port 55963, and a
                    // new client is created for each registration.
                    _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");  // サーバーアドレスを宛先にする！
                    // Only the rows collected in the edit list are sent, not the whole grid.
                    ObservableCollection<着信記録> _upd = ((着信記録一覧)dg_ichiran.DataContext).d_着信記録_更新済み;
                    // The edit list is serialised to JSON with Json.NET and passed as the last
                    // argument. An empty returned string means success.
                    string ret = _client.着信記録(0, true, 0, null, JsonConvert.SerializeObject(_upd));
                    if (string.IsNullOrEmpty(ret) == true)
                    {
                        // 正常
                        this.Close();
                    }
                    else
                    {
                        // A non-empty return is shown as the error text, and the window stays open
                        // so the user can try again.
                        await this.ShowMessageAsync(this.Title, ret);
                    }

                    // After a successful Close these lines still run, restoring the cursor and
                    // closing the client.
                    this.Cursor = Cursors.Arrow;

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
                // above the CommunicationException one; the compiler rejects the reverse order.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    // Abort tears down the channel before Close, and clearing the field makes the
                    // next registration build a new client.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.TimeoutException)
            {
                // TimeoutException is not a CommunicationException, so it needs its own catch with
                // the same cleanup.
                this.Cursor = Cursors.Arrow;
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
                // Other communication failures, such as a server that cannot be reached, arrive
                // here with a fixed message.
                this.Cursor = Cursors.Arrow;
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
                // Any other exception shows its own message and gets the same client cleanup.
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
        /// データグリッドの行編集終了時に発生する
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void Dg_ichiran_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                // Every selected item is added to the edit list, not only the row whose edit is
                // ending. Each ending row edit adds them again, so the list can hold the same
                // record several times.
                var dataGrid = (DataGrid)sender;
                if (dataGrid != null)
                {
                    if (dataGrid.SelectedItems.Count > 0)
                    {
                        foreach (var item in dataGrid.SelectedItems)
                        {
                            // An item is kept only if its ToString text contains 着信記録. For a type
                            // without its own ToString, that text is its full type name.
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
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// データグリッドセル編集開始時に発生する
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">その他イベント引数データ</param>
        private void Dg_ichiran_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Stopping the timer at the first edit keeps a reload from replacing the DataContext
            // and its edit list while the user is typing. It stays stopped until the
            // display-update button is pressed.
            try
            {
                // 画面更新自動再生を停止する。
                if (_timer.IsEnabled == true) _timer.Stop();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
