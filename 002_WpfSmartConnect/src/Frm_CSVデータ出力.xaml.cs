/*
 * Shows a window that exports program settings and records as one CSV file per ticked category.
 * The constructor restores the saved window bounds, then pulls six JSON data sets from the remote
 * SCS service once and keeps them in get-only collections. One of these sets the check-all toggle;
 * the other five feed the single-row categories. Btn_Output_Click first sends the toggle state
 * back to the service. Only when that call returns an empty reply does it ask for a folder and
 * call Output_Data, which builds a ReoGrid sheet per ticked checkbox and writes each as CSV.
 * Window bounds are saved to user settings on closing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Reflection;
using unvell.ReoGrid;
using unvell.ReoGrid.DataFormat;
using log4net;
using Cursors = System.Windows.Input.Cursors;

namespace WpfSmartConnect
{
    /// <summary>
    /// Frm_CSVデータ出力.xaml の相互作用ロジック
    /// </summary>
    public partial class Frm_CSVデータ出力 : MetroWindow
    {
        private log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Service proxy shared by the constructor and Btn_Output_Click. Each creates a fresh
        /// instance, points it at the configured server and releases it before returning: Close on
        /// the normal path, Abort in the catch blocks. The field is then set back to null.
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client;
        /// <summary>
        /// Rows for this window's own setting, filled once in the constructor; only element 0's
        /// check-all flag is read. The property is get-only, so it can be assigned only in the
        /// constructor. A value stored by Btn_Output_Click is therefore seen only when the window
        /// is opened again.
        /// </summary>
        private ObservableCollection<CSVデータ出力> d_CSVデータ出力 { get; }
        /// <summary>
        /// This and the next four snapshots are also filled once in the constructor. Output_Data
        /// writes only element 0 of each to a single-row sheet and tests them with ?.Count. A null
        /// collection, from a failed construction or a JSON null reply, therefore yields a
        /// header-only file rather than an exception.
        /// </summary>
        private ObservableCollection<メールアカウント> d_メールアカウント { get; }
        private ObservableCollection<メッセージ定義_メール用> d_メッセージ定義_メール用 { get; }
        private ObservableCollection<メッセージ定義_LINE用> d_メッセージ定義_LINE用 { get; }
        private ObservableCollection<メッセージ定義_トースト用> d_メッセージ定義_トースト用 { get; }
        private ObservableCollection<データバックアップ> d_データバックアップ { get; }

        /// <summary>
        /// Everything after InitializeComponent runs inside one try. If any service call or
        /// deserialization throws, the remaining collections stay null and the window still opens
        /// after the error box. Each catch only reports the error and releases the client; none of
        /// them rethrows.
        /// </summary>
        public Frm_CSVデータ出力()
        {
            try
            {
                // Must come first: the named controls used below, such as the check-all toggle,
                // exist only after this call.
                InitializeComponent();

                Properties.Settings set = Properties.Settings.Default;

                // 前回保存時のウィンドウサイズに戻す
                RecoverWindowBounds();

                _client = new ServiceReference2.SCS_ServiceClient();
                // The host part comes from the SvrAddr setting; the port and the service path are
                // fixed literals. Btn_Output_Click builds the identical string, so a change to the
                // endpoint format has to be made in both places.
                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + set.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // CSVデータ出力
                string _CSVデータ出力 = _client.CSVデータ出力(null);
                // Called with null, the service's reply is treated as a JSON array of rows and
                // deserialized straight into the collection. The same method is called with a
                // serialized row in Btn_Output_Click, and there its reply is read as a status
                // string instead.
                d_CSVデータ出力 = JsonConvert.DeserializeObject<ObservableCollection<CSVデータ出力>>(_CSVデータ出力);

                // メールアカウント
                string _メールアカウント = _client.メールアカウント(null);
                // Same null-argument read pattern for each remaining data set. None of these four
                // collections is used in the constructor itself; only Output_Data reads them
                // later.
                d_メールアカウント = JsonConvert.DeserializeObject<ObservableCollection<メールアカウント>>(_メールアカウント);

                // メッセージ定義_メール用
                string _メッセージ定義_メール用 = _client.メッセージ定義_メール用(null);
                d_メッセージ定義_メール用 = JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_メール用>>(_メッセージ定義_メール用);

                // メッセージ定義_LINE用
                string _メッセージ定義_LINE用 = _client.メッセージ定義_LINE用(null);
                d_メッセージ定義_LINE用 = JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_LINE用>>(_メッセージ定義_LINE用);

                // メッセージ定義_トースト用
                string _メッセージ定義_トースト用 = _client.メッセージ定義_トースト用(null);
                d_メッセージ定義_トースト用 = JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_トースト用>>(_メッセージ定義_トースト用);

                // データバックアップ
                string _データバックアップ = _client.データバックアップ(null);
                // Last read of the sequence. If any earlier call throws, this and every later
                // collection remain null, which Output_Data tolerates through its ?.Count checks.
                d_データバックアップ = JsonConvert.DeserializeObject<ObservableCollection<データバックアップ>>(_データバックアップ);

                // An empty array leaves the toggle untouched. If the reply was JSON null, the
                // collection itself is null and this Count access throws, which lands in the
                // generic Exception catch below.
                if (d_CSVデータ出力.Count > 0)
                {
                    // Exact, case-sensitive match: only the string "ON" turns the toggle on.
                    // "OFF", "on", null or any other value turns it off. "ON" and "OFF" are the
                    // values Btn_Output_Click sends to the service.
                    if (d_CSVデータ出力[0].すべてにチェックを付ける == "ON")
                    {
                        // If this changes the toggle's state, its Checked event fires.
                        // Tgl_すべてにチェックを付ける_Checked is written to answer that event by ticking all
                        // sixteen export checkboxes, so the saved preference restores the whole
                        // selection at once.
                        Tgl_すべてにチェックを付ける.IsChecked = true;
                    }
                    else
                    {
                        Tgl_すべてにチェックを付ける.IsChecked = false;
                    }
                }

                // Reached only when every read succeeded, so the client can be closed normally.
                // Clearing the field keeps later code from touching a closed proxy.
                if (_client != null)
                {
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.FaultException)
            {
                // A fault reply means the service was reached but reported an error.
                // FaultException derives from CommunicationException, so this catch must stay
                // above that one; the compiler rejects a base-class catch placed before a derived
                // one.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // FaultExceptionはClose()するとExceptionが発生するのでAbort()を呼び出す
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                // A timeout is reported with a checklist of causes: the server address and whether
                // the service is installed. TimeoutException is not a CommunicationException, but
                // like the others it must stay above the final Exception catch.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。" + System.Environment.NewLine + System.Environment.NewLine +
                    "以下の確認をしてください。" + System.Environment.NewLine +
                    " 1. サーバーアドレスが間違っていないか？" + System.Environment.NewLine +
                    " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Any other communication failure, such as no endpoint listening at the address,
                // gets the same checklist as the timeout.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。" + System.Environment.NewLine + System.Environment.NewLine +
                    "以下の確認をしてください。" + System.Environment.NewLine +
                    " 1. サーバーアドレスが間違っていないか？" + System.Environment.NewLine +
                    " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                // Anything else lands here and is shown with its raw message, for example a JSON
                // parse error or the null-collection case above. The window is still created.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        /// <summary>
        /// Closing goes through OnClosing, so the window bounds are saved on cancel as well.
        /// </summary>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// This handler is async void because it is a WPF event handler, so nothing awaits it and
        /// every exception has to be caught inside. The steps run in a fixed order: confirmation,
        /// state upload, folder choice, export. A failure before the export leaves no CSV files
        /// written.
        /// </summary>
        private async void Btn_Output_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // MahApps dialog shown over this window. Any result other than Affirmative skips
                // everything, and in that case no service client is created.
                var result = await this.ShowMessageAsync(this.Title, "選択したデータをCSV形式で出力します。よろしいですか？", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    // A wait cursor is shown during the service call. It is set back to Arrow
                    // after the normal branch and at the start of each catch.
                    this.Cursor = Cursors.Wait;

                    Properties.Settings set = Properties.Settings.Default;

                    _client = new ServiceReference2.SCS_ServiceClient();
                    // Same endpoint construction as in the constructor. A fresh client is needed
                    // because the constructor already closed and cleared its own.
                    _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + set.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    #region CTI
                    // CTI
                    long _id = 1;
                    string _all = "";
                    // IsChecked is a nullable bool, so only true maps to "ON"; false and an
                    // indeterminate null both store "OFF". These are the strings the constructor
                    // compares against when the window is next opened.
                    if (Tgl_すべてにチェックを付ける.IsChecked == true)
                    {
                        _all = "ON";
                    }
                    else
                    {
                        _all = "OFF";
                    }
                    // A one-element collection with the fixed ID 1 is sent. It matches the single
                    // row the constructor reads back as element 0, so the service acts as the
                    // store for the check-all preference.
                    var tbl = new ObservableCollection<CSVデータ出力>
                    {
                        new CSVデータ出力
                        {
                            ID = _id,
                            すべてにチェックを付ける = _all
                        }
                    };
                    // Serialized without indentation. Unlike the constructor's null argument, this
                    // call passes data, and its return value is read as a status message rather
                    // than as JSON.
                    string ret = _client.CSVデータ出力(JsonConvert.SerializeObject(tbl, Newtonsoft.Json.Formatting.None));
                    #endregion
                    // A null or empty reply counts as acceptance, and only then does the export
                    // proceed. A non-empty reply is shown to the user as-is and nothing is
                    // exported.
                    if (string.IsNullOrEmpty(ret))
                    {
                        #region SaveDialog
                        // A WinForms folder picker is used from this WPF window. ShowDialog blocks
                        // until the user decides, and a cancel skips the export without any
                        // message.
                        var folder = new System.Windows.Forms.FolderBrowserDialog();

                        // フォルダを選択するダイアログのタイトルを指定します。
                        folder.Description = "保存先フォルダーを選択してください。";
                        if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            this.Cursor = Cursors.Wait;
                            // A backslash is appended so Output_Data can add the sheet name
                            // directly. For example, choosing C:\Out gives files such as
                            // C:\Out\着信記録.csv.
                            if (Output_Data(folder.SelectedPath + @"\") == true)
                            {
                                // True means at least one sheet was created. The window then
                                // closes, which also saves its bounds through OnClosing.
                                this.Close();
                            }
                            else
                            {
                                // False covers two cases: nothing was ticked, or Output_Data
                                // caught an exception. In the second case Output_Data has already
                                // shown its own error box before this message appears.
                                await this.ShowMessageAsync(this.Title, "出力できるデータがありませんでした。", MessageDialogStyle.Affirmative);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // The service's non-empty reply is displayed verbatim and the export is
                        // not attempted.
                        await this.ShowMessageAsync(this.Title, ret, MessageDialogStyle.Affirmative);
                    }
                    // Reached after either branch, including after this.Close() above, so the
                    // cursor is restored and the client closed in every non-exception case.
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
                // Each catch restores the cursor before showing its error box, then aborts and
                // clears the client the same way the constructor's catches do.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // FaultExceptionはClose()するとExceptionが発生するのでAbort()を呼び出す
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
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。" + System.Environment.NewLine + System.Environment.NewLine +
                    "以下の確認をしてください。" + System.Environment.NewLine +
                    " 1. サーバーアドレスが間違っていないか？" + System.Environment.NewLine +
                    " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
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
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。" + System.Environment.NewLine + System.Environment.NewLine +
                    "以下の確認をしてください。" + System.Environment.NewLine +
                    " 1. サーバーアドレスが間違っていないか？" + System.Environment.NewLine +
                    " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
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
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        /// <summary>
        /// Builds one in-memory ReoGrid worksheet per ticked checkbox and exports each as
        /// &lt;_path&gt;&lt;sheet name&gt;.csv right after filling it. _path must already end with
        /// a separator. Returns true when any sheet was added. An exception is shown and leaves the
        /// result false, but files exported by earlier sections stay on disk.
        /// </summary>
        private bool Output_Data(string _path)
        {
            bool result = false;

            try
            {
                // The workbook only holds the sheets created by name; it is not saved as a whole.
                // Its sheet count is the success test at the end.
                var _book = ReoGridControl.CreateMemoryWorkbook();
                // Index 0 is removed before any section runs, so the final Worksheets.Count counts
                // only the sheets added below.
                _book.RemoveWorksheet(0);

                #region 着信記録
                // The sections run in a fixed order, each guarded only by its own checkbox, so any
                // combination of the sixteen categories can be exported in one pass.
                if (Chk_着信記録.IsChecked == true)
                {
                    // CreateWorksheet only builds the sheet; AddWorksheet joins it to the workbook
                    // after it is filled. The name given here is also the CSV file name.
                    var sheet着信記録 = _book.CreateWorksheet("着信記録");

                    // Data rows start at index 1 because row 0 holds the header.
                    int r着信記録 = 1;

                    // The list class is constructed with the arguments (0, 0L, null), and its
                    // d_着信記録 collection supplies the rows. The data for this sheet comes from that
                    // object, not from the snapshots loaded in this window's constructor.
                    var 着信記録 = new 着信記録一覧(0, 0L, null);
                    // Select(x => x) is an identity projection, so the loop visits the
                    // collection's elements in their existing order.
                    var 着信記録select = 着信記録.d_着信記録.Select(x => x);

                    // Reserves rows for the header and every record, plus ten spare. For example,
                    // 5 records give 15 rows, of which indices 0 to 5 are used.
                    sheet着信記録.SetRows(着信記録.d_着信記録.Count + 10);
                    // Columns A to K here match indexer columns 0 to 10 used for the eleven header
                    // titles below.
                    sheet着信記録.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("F1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("G1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("H1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("I1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("J1", CellDataFormatFlag.Text);
                    sheet着信記録.SetRangeDataFormat("K1", CellDataFormatFlag.Text);
                    // Header texts are written by 0-based (row, column) index, while the format
                    // calls use A1-style addresses; cell A1 is [0, 0].
                    sheet着信記録[0, 0] = "着信日時";
                    sheet着信記録[0, 1] = "着信TEL";
                    sheet着信記録[0, 2] = "相手TEL";
                    sheet着信記録[0, 3] = "種別";
                    sheet着信記録[0, 4] = "顧客ID";
                    sheet着信記録[0, 5] = "顧客名";
                    sheet着信記録[0, 6] = "担当者名";
                    sheet着信記録[0, 7] = "件名";
                    sheet着信記録[0, 8] = "内容";
                    sheet着信記録[0, 9] = "ステータス";
                    sheet着信記録[0, 10] = "通知アクション";

                    // Each record becomes one row. For the first record r着信記録 is 1, so the format
                    // addresses are A2 to K2 and the values go to [1, 0] to [1, 10], which are the
                    // same cells.
                    foreach (var ret in 着信記録select)
                    {
                        // Text format is set on each cell before its value is written, so the
                        // value is kept as the string given rather than being interpreted as a
                        // number or date by the grid.
                        sheet着信記録.SetRangeDataFormat(string.Format("A{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("B{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("C{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("D{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("E{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("F{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("G{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("H{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("I{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("J{0}", r着信記録 + 1), CellDataFormatFlag.Text);
                        sheet着信記録.SetRangeDataFormat(string.Format("K{0}", r着信記録 + 1), CellDataFormatFlag.Text);

                        // Null properties are written as empty strings, so a missing value exports
                        // as an empty field in that column.
                        sheet着信記録[r着信記録, 0] = ret.着信日時 == null ? "" : ret.着信日時;
                        sheet着信記録[r着信記録, 1] = ret.着信TEL == null ? "" : ret.着信TEL;
                        sheet着信記録[r着信記録, 2] = ret.相手TEL == null ? "" : ret.相手TEL;
                        sheet着信記録[r着信記録, 3] = ret.種別 == null ? "" : ret.種別;
                        // A 顧客ID of 0 is written as an empty cell; any other value is written as
                        // its ToString() text. For example, 0 gives "" and 1234 gives "1234".
                        sheet着信記録[r着信記録, 4] = ret.顧客ID.ToString() == "0" ? "" : ret.顧客ID.ToString();
                        sheet着信記録[r着信記録, 5] = ret.顧客名 == null ? "" : ret.顧客名;
                        sheet着信記録[r着信記録, 6] = ret.担当者名 == null ? "" : ret.担当者名;
                        sheet着信記録[r着信記録, 7] = ret.件名 == null ? "" : ret.件名;
                        sheet着信記録[r着信記録, 8] = ret.内容 == null ? "" : ret.内容;
                        sheet着信記録[r着信記録, 9] = ret.ステータス == null ? "" : ret.ステータス;
                        sheet着信記録[r着信記録, 10] = ret.通知アクション == null ? "" : ret.通知アクション;

                        // Advancing after the writes keeps the 0-based row index and the 1-based
                        // address in step for the next record.
                        r着信記録++;
                    }
                    // The sheet is added only after it is filled; the CSV export that follows
                    // reads from it.
                    _book.AddWorksheet(sheet着信記録);
                    // The file is written immediately, so it remains even if a later section
                    // throws.
                    sheet着信記録.ExportAsCSV(_path + sheet着信記録.Name + ".csv", 0);
                }
                #endregion

                #region 顧客アドレス帳
                if (Chk_顧客アドレス帳.IsChecked == true)
                {
                    // Same layout as the 着信記録 section, with 24 columns: letters A to X map to
                    // indices 0 to 23.
                    var sheet顧客アドレス帳 = _book.CreateWorksheet("顧客アドレス帳");

                    int r顧客アドレス帳 = 1;

                    // This list class is constructed without arguments, and its d_顧客アドレス帳
                    // collection is the row source.
                    var 顧客アドレス帳 = new 顧客アドレス帳一覧();
                    var 顧客アドレス帳select = 顧客アドレス帳.d_顧客アドレス帳.Select(x => x);

                    // For example, 100 entries reserve 110 rows.
                    sheet顧客アドレス帳.SetRows(顧客アドレス帳.d_顧客アドレス帳.Count + 10);
                    sheet顧客アドレス帳.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("F1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("G1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("H1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("I1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("J1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("K1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("L1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("M1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("N1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("O1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("P1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("Q1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("R1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("S1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("T1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("U1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("V1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("W1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳.SetRangeDataFormat("X1", CellDataFormatFlag.Text);
                    sheet顧客アドレス帳[0, 0] = "顧客ID";
                    sheet顧客アドレス帳[0, 1] = "会社名";
                    sheet顧客アドレス帳[0, 2] = "会社名ふりがな";
                    sheet顧客アドレス帳[0, 3] = "電話1";
                    sheet顧客アドレス帳[0, 4] = "電話2";
                    sheet顧客アドレス帳[0, 5] = "電話3";
                    sheet顧客アドレス帳[0, 6] = "FAX";
                    sheet顧客アドレス帳[0, 7] = "携帯電話";
                    sheet顧客アドレス帳[0, 8] = "IP電話";
                    sheet顧客アドレス帳[0, 9] = "担当者名";
                    sheet顧客アドレス帳[0, 10] = "担当者名ふりがな";
                    sheet顧客アドレス帳[0, 11] = "生年月日";
                    sheet顧客アドレス帳[0, 12] = "性別";
                    sheet顧客アドレス帳[0, 13] = "部署";
                    sheet顧客アドレス帳[0, 14] = "役職";
                    sheet顧客アドレス帳[0, 15] = "電子メール1";
                    sheet顧客アドレス帳[0, 16] = "電子メール2";
                    sheet顧客アドレス帳[0, 17] = "URL";
                    sheet顧客アドレス帳[0, 18] = "郵便番号";
                    sheet顧客アドレス帳[0, 19] = "住所1";
                    sheet顧客アドレス帳[0, 20] = "住所2";
                    sheet顧客アドレス帳[0, 21] = "連絡先";
                    sheet顧客アドレス帳[0, 22] = "連絡方法";
                    sheet顧客アドレス帳[0, 23] = "メモ";

                    foreach (var ret in 顧客アドレス帳select)
                    {
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("A{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("B{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("C{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("D{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("E{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("F{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("G{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("H{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("I{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("J{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("K{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("L{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("M{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("N{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("O{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("P{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("Q{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("R{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("S{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("T{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("U{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("V{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("W{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);
                        sheet顧客アドレス帳.SetRangeDataFormat(string.Format("X{0}", r顧客アドレス帳 + 1), CellDataFormatFlag.Text);

                        // Here 顧客ID is written through ToString() with no zero test, so unlike the
                        // 着信記録 sheet a value of 0 appears as "0".
                        sheet顧客アドレス帳[r顧客アドレス帳, 0] = ret.顧客ID.ToString() == null ? "" : ret.顧客ID.ToString();
                        sheet顧客アドレス帳[r顧客アドレス帳, 1] = ret.会社名 == null ? "" : ret.会社名;
                        sheet顧客アドレス帳[r顧客アドレス帳, 2] = ret.会社名ふりがな == null ? "" : ret.会社名ふりがな;
                        sheet顧客アドレス帳[r顧客アドレス帳, 3] = ret.電話1 == null ? "" : ret.電話1;
                        sheet顧客アドレス帳[r顧客アドレス帳, 4] = ret.電話2 == null ? "" : ret.電話2;
                        sheet顧客アドレス帳[r顧客アドレス帳, 5] = ret.電話3 == null ? "" : ret.電話3;
                        sheet顧客アドレス帳[r顧客アドレス帳, 6] = ret.FAX == null ? "" : ret.FAX;
                        sheet顧客アドレス帳[r顧客アドレス帳, 7] = ret.携帯電話 == null ? "" : ret.携帯電話;
                        sheet顧客アドレス帳[r顧客アドレス帳, 8] = ret.IP電話 == null ? "" : ret.IP電話;
                        sheet顧客アドレス帳[r顧客アドレス帳, 9] = ret.担当者名 == null ? "" : ret.担当者名;
                        sheet顧客アドレス帳[r顧客アドレス帳, 10] = ret.担当者名ふりがな == null ? "" : ret.担当者名ふりがな;
                        sheet顧客アドレス帳[r顧客アドレス帳, 11] = ret.生年月日 == null ? "" : ret.生年月日;
                        sheet顧客アドレス帳[r顧客アドレス帳, 12] = ret.性別 == null ? "" : ret.性別;
                        sheet顧客アドレス帳[r顧客アドレス帳, 13] = ret.部署 == null ? "" : ret.部署;
                        sheet顧客アドレス帳[r顧客アドレス帳, 14] = ret.役職 == null ? "" : ret.役職;
                        sheet顧客アドレス帳[r顧客アドレス帳, 15] = ret.電子メール1 == null ? "" : ret.電子メール1;
                        sheet顧客アドレス帳[r顧客アドレス帳, 16] = ret.電子メール2 == null ? "" : ret.電子メール2;
                        sheet顧客アドレス帳[r顧客アドレス帳, 17] = ret.URL == null ? "" : ret.URL;
                        sheet顧客アドレス帳[r顧客アドレス帳, 18] = ret.郵便番号 == null ? "" : ret.郵便番号;
                        sheet顧客アドレス帳[r顧客アドレス帳, 19] = ret.住所1 == null ? "" : ret.住所1;
                        sheet顧客アドレス帳[r顧客アドレス帳, 20] = ret.住所2 == null ? "" : ret.住所2;
                        sheet顧客アドレス帳[r顧客アドレス帳, 21] = ret.連絡先 == null ? "" : ret.連絡先;
                        sheet顧客アドレス帳[r顧客アドレス帳, 22] = ret.連絡方法 == null ? "" : ret.連絡方法;
                        sheet顧客アドレス帳[r顧客アドレス帳, 23] = ret.メモ == null ? "" : ret.メモ;

                        r顧客アドレス帳++;
                    }
                    _book.AddWorksheet(sheet顧客アドレス帳);
                    // The result is 顧客アドレス帳.csv in the chosen folder.
                    sheet顧客アドレス帳.ExportAsCSV(_path + sheet顧客アドレス帳.Name + ".csv", 0);
                }
                #endregion

                #region SIPサーバー接続設定
                if (Chk_SIPサーバー接続設定.IsChecked == true)
                {
                    // Eleven columns, A to K. Each entry's values are copied unchanged apart from
                    // null becoming an empty string.
                    var sheetSIPサーバー接続設定 = _book.CreateWorksheet("SIPサーバー接続設定");

                    int rSIPサーバー接続設定 = 1;

                    // Row source for this sheet: the d_SIPサーバー接続設定 collection of a freshly
                    // constructed list object.
                    var SIPサーバー接続設定 = new SIPサーバー接続設定一覧();
                    var SIPサーバー接続設定select = SIPサーバー接続設定.d_SIPサーバー接続設定.Select(x => x);

                    // Same sizing rule as the other list sections: record count plus ten rows.
                    sheetSIPサーバー接続設定.SetRows(SIPサーバー接続設定.d_SIPサーバー接続設定.Count + 10);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("F1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("G1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("H1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("I1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("J1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定.SetRangeDataFormat("K1", CellDataFormatFlag.Text);
                    sheetSIPサーバー接続設定[0, 0] = "レジスト";
                    sheetSIPサーバー接続設定[0, 1] = "状態";
                    sheetSIPサーバー接続設定[0, 2] = "接続先名";
                    sheetSIPサーバー接続設定[0, 3] = "アドレスまたはドメイン";
                    sheetSIPサーバー接続設定[0, 4] = "ダイジェスト認証";
                    sheetSIPサーバー接続設定[0, 5] = "ユーザーID";
                    sheetSIPサーバー接続設定[0, 6] = "パスワード";
                    sheetSIPサーバー接続設定[0, 7] = "内線番号";
                    sheetSIPサーバー接続設定[0, 8] = "ポート番号";
                    sheetSIPサーバー接続設定[0, 9] = "最終マイグレーション日時";
                    sheetSIPサーバー接続設定[0, 10] = "データ更新日時";

                    // One row per connection entry, starting at row index 1 under the header.
                    foreach (var ret in SIPサーバー接続設定select)
                    {
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("A{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("B{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("C{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("D{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("E{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("F{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("G{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("H{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("I{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("J{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);
                        sheetSIPサーバー接続設定.SetRangeDataFormat(string.Format("K{0}", rSIPサーバー接続設定 + 1), CellDataFormatFlag.Text);

                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 0] = ret.レジスト == null ? "" : ret.レジスト;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 1] = ret.状態 == null ? "" : ret.状態;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 2] = ret.接続先名 == null ? "" : ret.接続先名;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 3] = ret.アドレスまたはドメイン == null ? "" : ret.アドレスまたはドメイン;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 4] = ret.ダイジェスト認証 == null ? "" : ret.ダイジェスト認証;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 5] = ret.ユーザーID == null ? "" : ret.ユーザーID;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 6] = ret.パスワード == null ? "" : ret.パスワード;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 7] = ret.内線番号 == null ? "" : ret.内線番号;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 8] = ret.ポート番号 == null ? "" : ret.ポート番号;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 9] = ret.最終マイグレーション日時 == null ? "" : ret.最終マイグレーション日時;
                        sheetSIPサーバー接続設定[rSIPサーバー接続設定, 10] = ret.データ更新日時 == null ? "" : ret.データ更新日時;

                        rSIPサーバー接続設定++;
                    }

                    _book.AddWorksheet(sheetSIPサーバー接続設定);
                    // Exported as SIPサーバー接続設定.csv.
                    sheetSIPサーバー接続設定.ExportAsCSV(_path + sheetSIPサーバー接続設定.Name + ".csv", 0);
                }
                #endregion

                #region 収容回線
                if (Chk_収容回線.IsChecked == true)
                {
                    // Five columns, A to E.
                    var sheet収容回線 = _book.CreateWorksheet("収容回線");

                    int r収容回線 = 1;

                    // Row source: the d_収容回線 collection of a new 収容回線一覧.
                    var 収容回線 = new 収容回線一覧();
                    var 収容回線select = 収容回線.d_収容回線.Select(x => x);

                    sheet収容回線.SetRows(収容回線.d_収容回線.Count + 10);
                    sheet収容回線.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheet収容回線.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheet収容回線.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheet収容回線.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheet収容回線.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheet収容回線[0, 0] = "回線No";
                    sheet収容回線[0, 1] = "着信TEL";
                    sheet収容回線[0, 2] = "代表TEL";
                    sheet収容回線[0, 3] = "種別";
                    sheet収容回線[0, 4] = "代理内線番号";

                    foreach (var ret in 収容回線select)
                    {
                        sheet収容回線.SetRangeDataFormat(string.Format("A{0}", r収容回線 + 1), CellDataFormatFlag.Text);
                        sheet収容回線.SetRangeDataFormat(string.Format("B{0}", r収容回線 + 1), CellDataFormatFlag.Text);
                        sheet収容回線.SetRangeDataFormat(string.Format("C{0}", r収容回線 + 1), CellDataFormatFlag.Text);
                        sheet収容回線.SetRangeDataFormat(string.Format("D{0}", r収容回線 + 1), CellDataFormatFlag.Text);
                        sheet収容回線.SetRangeDataFormat(string.Format("E{0}", r収容回線 + 1), CellDataFormatFlag.Text);

                        // 回線No is converted with ToString() without a zero test, so 0 appears as
                        // "0".
                        sheet収容回線[r収容回線, 0] = ret.回線No.ToString() == null ? "" : ret.回線No.ToString();
                        sheet収容回線[r収容回線, 1] = ret.着信TEL == null ? "" : ret.着信TEL;
                        sheet収容回線[r収容回線, 2] = ret.代表TEL == null ? "" : ret.代表TEL;
                        sheet収容回線[r収容回線, 3] = ret.種別 == null ? "" : ret.種別;
                        sheet収容回線[r収容回線, 4] = ret.代理内線番号 == null ? "" : ret.代理内線番号;

                        r収容回線++;
                    }

                    _book.AddWorksheet(sheet収容回線);
                    // Exported as 収容回線.csv.
                    sheet収容回線.ExportAsCSV(_path + sheet収容回線.Name + ".csv", 0);
                }
                #endregion

                #region メールアカウント
                // 1件固定。
                if (Chk_メールアカウント.IsChecked == true)
                {
                    // Unlike the list sections, this section and the other single-row ones read
                    // the snapshot loaded by this window's constructor instead of constructing a
                    // list object. They also make no SetRows call.
                    var sheetメールアカウント = _book.CreateWorksheet("メールアカウント");

                    // Fixed at 1 because at most one data row is written under the header.
                    int rメールアカウント = 1;

                    // Excel出力
                    sheetメールアカウント.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    // Seventeen header columns, A to Q. The header row is written even when no
                    // account data exists.
                    sheetメールアカウント.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("F1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("G1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("H1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("I1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("J1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("K1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("L1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("M1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("N1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("O1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("P1", CellDataFormatFlag.Text);
                    sheetメールアカウント.SetRangeDataFormat("Q1", CellDataFormatFlag.Text);
                    sheetメールアカウント[0, 0] = "アカウント名";
                    sheetメールアカウント[0, 1] = "パスワード";
                    sheetメールアカウント[0, 2] = "送信者名";
                    sheetメールアカウント[0, 3] = "受信方式";
                    sheetメールアカウント[0, 4] = "受信メールサーバーアドレス";
                    sheetメールアカウント[0, 5] = "送信メールサーバーアドレス";
                    sheetメールアカウント[0, 6] = "受信メールサーバーポート番号";
                    sheetメールアカウント[0, 7] = "送信メールサーバーポート番号";
                    sheetメールアカウント[0, 8] = "受信メールにSSLを使う";
                    sheetメールアカウント[0, 9] = "送信メールにSSLを使う";
                    sheetメールアカウント[0, 10] = "送信サーバーは認証が必要";
                    sheetメールアカウント[0, 11] = "受信時と同じ認証を使う";
                    sheetメールアカウント[0, 12] = "SMTP認証_送信ユーザー名";
                    sheetメールアカウント[0, 13] = "SMTP認証_送信パスワード";
                    sheetメールアカウント[0, 14] = "IMAP用別アカウント名";
                    sheetメールアカウント[0, 15] = "同期オプション";
                    sheetメールアカウント[0, 16] = "同期間隔";
                    // ?.Count > 0 is false both for a null and for an empty collection. In either
                    // case the file holds only the header line.
                    if (d_メールアカウント?.Count > 0)
                    {
                        sheetメールアカウント.SetRangeDataFormat(string.Format("A{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("B{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("C{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("D{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("E{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("F{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("G{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("H{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("I{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("J{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("K{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("L{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("M{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("N{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("O{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("P{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        sheetメールアカウント.SetRangeDataFormat(string.Format("Q{0}", rメールアカウント + 1), CellDataFormatFlag.Text);
                        // Only element 0 is exported; any further elements in the collection are
                        // ignored.
                        sheetメールアカウント[rメールアカウント, 0] = d_メールアカウント[0].アカウント名 == null ? "" : d_メールアカウント[0].アカウント名;
                        sheetメールアカウント[rメールアカウント, 1] = d_メールアカウント[0].パスワード == null ? "" : d_メールアカウント[0].パスワード;
                        sheetメールアカウント[rメールアカウント, 2] = d_メールアカウント[0].送信者名 == null ? "" : d_メールアカウント[0].送信者名;
                        sheetメールアカウント[rメールアカウント, 3] = d_メールアカウント[0].受信方式 == null ? "" : d_メールアカウント[0].受信方式;
                        sheetメールアカウント[rメールアカウント, 4] = d_メールアカウント[0].受信メールサーバーアドレス == null ? "" : d_メールアカウント[0].受信メールサーバーアドレス;
                        sheetメールアカウント[rメールアカウント, 5] = d_メールアカウント[0].送信メールサーバーアドレス == null ? "" : d_メールアカウント[0].送信メールサーバーアドレス;
                        sheetメールアカウント[rメールアカウント, 6] = d_メールアカウント[0].受信メールサーバーポート番号 == null ? "" : d_メールアカウント[0].受信メールサーバーポート番号;
                        sheetメールアカウント[rメールアカウント, 7] = d_メールアカウント[0].送信メールサーバーポート番号 == null ? "" : d_メールアカウント[0].送信メールサーバーポート番号;
                        sheetメールアカウント[rメールアカウント, 8] = d_メールアカウント[0].受信メールにSSLを使う == null ? "" : d_メールアカウント[0].受信メールにSSLを使う;
                        sheetメールアカウント[rメールアカウント, 9] = d_メールアカウント[0].送信メールにSSLを使う == null ? "" : d_メールアカウント[0].送信メールにSSLを使う;
                        sheetメールアカウント[rメールアカウント, 10] = d_メールアカウント[0].送信サーバーは認証が必要 == null ? "" : d_メールアカウント[0].送信サーバーは認証が必要;
                        sheetメールアカウント[rメールアカウント, 11] = d_メールアカウント[0].受信時と同じ認証を使う == null ? "" : d_メールアカウント[0].受信時と同じ認証を使う;
                        sheetメールアカウント[rメールアカウント, 12] = d_メールアカウント[0].SMTP認証_送信ユーザー名 == null ? "" : d_メールアカウント[0].SMTP認証_送信ユーザー名;
                        sheetメールアカウント[rメールアカウント, 13] = d_メールアカウント[0].SMTP認証_送信パスワード == null ? "" : d_メールアカウント[0].SMTP認証_送信パスワード;
                        sheetメールアカウント[rメールアカウント, 14] = d_メールアカウント[0].IMAP用別アカウント名 == null ? "" : d_メールアカウント[0].IMAP用別アカウント名;
                        sheetメールアカウント[rメールアカウント, 15] = d_メールアカウント[0].同期オプション == null ? "" : d_メールアカウント[0].同期オプション;
                        sheetメールアカウント[rメールアカウント, 16] = d_メールアカウント[0].同期間隔 == null ? "" : d_メールアカウント[0].同期間隔;
                    }
                    _book.AddWorksheet(sheetメールアカウント);
                    // Exported as メールアカウント.csv.
                    sheetメールアカウント.ExportAsCSV(_path + sheetメールアカウント.Name + ".csv", 0);
                }
                #endregion

                #region 通知先メールアドレス
                if (Chk_通知先メールアドレス.IsChecked == true)
                {
                    // Five columns, A to E, with one row per notification address.
                    var sheet通知先メールアドレス = _book.CreateWorksheet("通知先メールアドレス");

                    int r通知先メールアドレス = 1;

                    // Row source: the d_通知先メールアドレス collection of a new list object.
                    var 通知先メールアドレス = new 通知先メールアドレス一覧();
                    var 通知先メールアドレスselect = 通知先メールアドレス.d_通知先メールアドレス.Select(x => x);

                    // Record count plus ten rows, as in the other list sections.
                    sheet通知先メールアドレス.SetRows(通知先メールアドレス.d_通知先メールアドレス.Count + 10);
                    sheet通知先メールアドレス.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheet通知先メールアドレス.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheet通知先メールアドレス.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheet通知先メールアドレス.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheet通知先メールアドレス.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheet通知先メールアドレス[0, 0] = "有効";
                    sheet通知先メールアドレス[0, 1] = "メールアドレス";
                    sheet通知先メールアドレス[0, 2] = "文字コード";
                    sheet通知先メールアドレス[0, 3] = "対象回線No";
                    sheet通知先メールアドレス[0, 4] = "対象顧客ID";

                    // Every entry is exported, whatever the value of its 有効 column.
                    foreach (var ret in 通知先メールアドレスselect)
                    {
                        sheet通知先メールアドレス.SetRangeDataFormat(string.Format("A{0}", r通知先メールアドレス + 1), CellDataFormatFlag.Text);
                        sheet通知先メールアドレス.SetRangeDataFormat(string.Format("B{0}", r通知先メールアドレス + 1), CellDataFormatFlag.Text);
                        sheet通知先メールアドレス.SetRangeDataFormat(string.Format("C{0}", r通知先メールアドレス + 1), CellDataFormatFlag.Text);
                        sheet通知先メールアドレス.SetRangeDataFormat(string.Format("D{0}", r通知先メールアドレス + 1), CellDataFormatFlag.Text);
                        sheet通知先メールアドレス.SetRangeDataFormat(string.Format("E{0}", r通知先メールアドレス + 1), CellDataFormatFlag.Text);

                        sheet通知先メールアドレス[r通知先メールアドレス, 0] = ret.有効 == null ? "" : ret.有効;
                        sheet通知先メールアドレス[r通知先メールアドレス, 1] = ret.メールアドレス == null ? "" : ret.メールアドレス;
                        sheet通知先メールアドレス[r通知先メールアドレス, 2] = ret.文字コード == null ? "" : ret.文字コード;
                        sheet通知先メールアドレス[r通知先メールアドレス, 3] = ret.対象回線No == null ? "" : ret.対象回線No;
                        sheet通知先メールアドレス[r通知先メールアドレス, 4] = ret.対象顧客ID == null ? "" : ret.対象顧客ID;

                        r通知先メールアドレス++;
                    }

                    _book.AddWorksheet(sheet通知先メールアドレス);
                    // Exported as 通知先メールアドレス.csv.
                    sheet通知先メールアドレス.ExportAsCSV(_path + sheet通知先メールアドレス.Name + ".csv", 0);
                }
                #endregion

                #region 通知先LINEアクセストークン
                if (Chk_通知先LINEアクセストークン.IsChecked == true)
                {
                    // Four columns, A to D, with one row per token entry.
                    var sheet通知先LINEアクセストークン = _book.CreateWorksheet("通知先LINEアクセストークン");

                    int r通知先LINEアクセストークン = 1;

                    // Row source: the d_通知先LINEアクセストークン collection of a new list object.
                    var 通知先LINEアクセストークン = new 通知先LINEアクセストークン一覧();
                    var 通知先LINEアクセストークンselect = 通知先LINEアクセストークン.d_通知先LINEアクセストークン.Select(x => x);

                    sheet通知先LINEアクセストークン.SetRows(通知先LINEアクセストークン.d_通知先LINEアクセストークン.Count + 10);
                    sheet通知先LINEアクセストークン.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheet通知先LINEアクセストークン.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheet通知先LINEアクセストークン.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheet通知先LINEアクセストークン.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheet通知先LINEアクセストークン[0, 0] = "有効";
                    sheet通知先LINEアクセストークン[0, 1] = "アクセストークン";
                    sheet通知先LINEアクセストークン[0, 2] = "対象回線No";
                    sheet通知先LINEアクセストークン[0, 3] = "対象顧客ID";

                    // Every entry is exported, whatever the value of its 有効 column; null values
                    // become empty strings.
                    foreach (var ret in 通知先LINEアクセストークンselect)
                    {
                        sheet通知先LINEアクセストークン.SetRangeDataFormat(string.Format("A{0}", r通知先LINEアクセストークン + 1), CellDataFormatFlag.Text);
                        sheet通知先LINEアクセストークン.SetRangeDataFormat(string.Format("B{0}", r通知先LINEアクセストークン + 1), CellDataFormatFlag.Text);
                        sheet通知先LINEアクセストークン.SetRangeDataFormat(string.Format("C{0}", r通知先LINEアクセストークン + 1), CellDataFormatFlag.Text);
                        sheet通知先LINEアクセストークン.SetRangeDataFormat(string.Format("D{0}", r通知先LINEアクセストークン + 1), CellDataFormatFlag.Text);

                        sheet通知先LINEアクセストークン[r通知先LINEアクセストークン, 0] = ret.有効 == null ? "" : ret.有効;
                        sheet通知先LINEアクセストークン[r通知先LINEアクセストークン, 1] = ret.アクセストークン == null ? "" : ret.アクセストークン;
                        sheet通知先LINEアクセストークン[r通知先LINEアクセストークン, 2] = ret.対象回線No == null ? "" : ret.対象回線No;
                        sheet通知先LINEアクセストークン[r通知先LINEアクセストークン, 3] = ret.対象顧客ID == null ? "" : ret.対象顧客ID;

                        r通知先LINEアクセストークン++;
                    }

                    _book.AddWorksheet(sheet通知先LINEアクセストークン);
                    // Exported as 通知先LINEアクセストークン.csv.
                    sheet通知先LINEアクセストークン.ExportAsCSV(_path + sheet通知先LINEアクセストークン.Name + ".csv", 0);
                }
                #endregion

                #region 電話番号検索サイト
                if (Chk_電話番号検索サイト.IsChecked == true)
                {
                    // Three columns, A to C.
                    var sheet電話番号検索サイト = _book.CreateWorksheet("電話番号検索サイト");

                    int r電話番号検索サイト = 1;

                    // Row source: the d_電話番号検索サイト collection of a new list object.
                    var 電話番号検索サイト = new 電話番号検索サイト一覧();
                    var 電話番号検索サイトselect = 電話番号検索サイト.d_電話番号検索サイト.Select(x => x);

                    sheet電話番号検索サイト.SetRows(電話番号検索サイト.d_電話番号検索サイト.Count + 10);
                    sheet電話番号検索サイト.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheet電話番号検索サイト.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheet電話番号検索サイト.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheet電話番号検索サイト[0, 0] = "有効";
                    sheet電話番号検索サイト[0, 1] = "サイト名";
                    sheet電話番号検索サイト[0, 2] = "URL";

                    // One row per site entry, starting at row index 1.
                    foreach (var ret in 電話番号検索サイトselect)
                    {
                        sheet電話番号検索サイト.SetRangeDataFormat(string.Format("A{0}", r電話番号検索サイト + 1), CellDataFormatFlag.Text);
                        sheet電話番号検索サイト.SetRangeDataFormat(string.Format("B{0}", r電話番号検索サイト + 1), CellDataFormatFlag.Text);
                        sheet電話番号検索サイト.SetRangeDataFormat(string.Format("C{0}", r電話番号検索サイト + 1), CellDataFormatFlag.Text);

                        sheet電話番号検索サイト[r電話番号検索サイト, 0] = ret.有効 == null ? "" : ret.有効;
                        sheet電話番号検索サイト[r電話番号検索サイト, 1] = ret.サイト名 == null ? "" : ret.サイト名;
                        sheet電話番号検索サイト[r電話番号検索サイト, 2] = ret.URL == null ? "" : ret.URL;

                        r電話番号検索サイト++;
                    }

                    _book.AddWorksheet(sheet電話番号検索サイト);
                    // Exported as 電話番号検索サイト.csv.
                    sheet電話番号検索サイト.ExportAsCSV(_path + sheet電話番号検索サイト.Name + ".csv", 0);
                }
                #endregion

                #region メッセージ定義_メール用
                // 1件固定。
                if (Chk_メッセージ定義_メール用.IsChecked == true)
                {
                    // The sheet name uses full-width parentheses, so the file is
                    // メッセージ定義（メール用）.csv, not the underscore form used in the checkbox and field
                    // names.
                    var sheetメッセージ定義_メール用 = _book.CreateWorksheet("メッセージ定義（メール用）");

                    int rメッセージ定義_メール用 = 1;

                    // Excel出力
                    sheetメッセージ定義_メール用.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheetメッセージ定義_メール用.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheetメッセージ定義_メール用.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheetメッセージ定義_メール用[0, 0] = "件名";
                    sheetメッセージ定義_メール用[0, 1] = "メッセージ";
                    sheetメッセージ定義_メール用[0, 2] = "本文テキストフォーマット";
                    // Single-row rule: with a null or empty snapshot only the three header titles
                    // are exported.
                    if (d_メッセージ定義_メール用?.Count > 0)
                    {
                        sheetメッセージ定義_メール用.SetRangeDataFormat(string.Format("A{0}", rメッセージ定義_メール用 + 1), CellDataFormatFlag.Text);
                        sheetメッセージ定義_メール用.SetRangeDataFormat(string.Format("B{0}", rメッセージ定義_メール用 + 1), CellDataFormatFlag.Text);
                        sheetメッセージ定義_メール用.SetRangeDataFormat(string.Format("C{0}", rメッセージ定義_メール用 + 1), CellDataFormatFlag.Text);
                        sheetメッセージ定義_メール用[rメッセージ定義_メール用, 0] = d_メッセージ定義_メール用[0].件名 == null ? "" : d_メッセージ定義_メール用[0].件名;
                        sheetメッセージ定義_メール用[rメッセージ定義_メール用, 1] = d_メッセージ定義_メール用[0].メッセージ == null ? "" : d_メッセージ定義_メール用[0].メッセージ;
                        sheetメッセージ定義_メール用[rメッセージ定義_メール用, 2] = d_メッセージ定義_メール用[0].本文テキストフォーマット == null ? "" : d_メッセージ定義_メール用[0].本文テキストフォーマット;
                    }
                    _book.AddWorksheet(sheetメッセージ定義_メール用);
                    // The file name comes from the sheet name above, full-width parentheses
                    // included.
                    sheetメッセージ定義_メール用.ExportAsCSV(_path + sheetメッセージ定義_メール用.Name + ".csv", 0);
                }
                #endregion

                #region メッセージ定義_LINE用
                // 1件固定。
                if (Chk_メッセージ定義_LINE用.IsChecked == true)
                {
                    // One column only. The file is named メッセージ定義（LINE用）.csv after this sheet name.
                    var sheetメッセージ定義_LINE用 = _book.CreateWorksheet("メッセージ定義（LINE用）");

                    int rメッセージ定義_LINE用 = 1;

                    // Excel出力
                    sheetメッセージ定義_LINE用.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheetメッセージ定義_LINE用[0, 0] = "メッセージ";
                    // Only element 0's メッセージ is written; a null or empty snapshot gives a
                    // header-only file.
                    if (d_メッセージ定義_LINE用?.Count > 0)
                    {
                        sheetメッセージ定義_LINE用.SetRangeDataFormat(string.Format("A{0}", rメッセージ定義_LINE用 + 1), CellDataFormatFlag.Text);
                        sheetメッセージ定義_LINE用[rメッセージ定義_LINE用, 0] = d_メッセージ定義_LINE用[0].メッセージ == null ? "" : d_メッセージ定義_LINE用[0].メッセージ;
                    }
                    _book.AddWorksheet(sheetメッセージ定義_LINE用);
                    sheetメッセージ定義_LINE用.ExportAsCSV(_path + sheetメッセージ定義_LINE用.Name + ".csv", 0);
                }
                #endregion

                #region メッセージ定義_トースト用
                // 1件固定。
                if (Chk_メッセージ定義_トースト用.IsChecked == true)
                {
                    // Two columns, A and B. The file is named メッセージ定義（トースト用）.csv after this sheet
                    // name.
                    var sheetメッセージ定義_トースト用 = _book.CreateWorksheet("メッセージ定義（トースト用）");

                    int rメッセージ定義_トースト用 = 1;

                    // Excel出力
                    sheetメッセージ定義_トースト用.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheetメッセージ定義_トースト用.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheetメッセージ定義_トースト用[0, 0] = "タイトル";
                    sheetメッセージ定義_トースト用[0, 1] = "メッセージ";
                    // Only element 0 is used; a null or empty snapshot gives a header-only file.
                    if (d_メッセージ定義_トースト用?.Count > 0)
                    {
                        sheetメッセージ定義_トースト用.SetRangeDataFormat(string.Format("A{0}", rメッセージ定義_トースト用 + 1), CellDataFormatFlag.Text);
                        sheetメッセージ定義_トースト用.SetRangeDataFormat(string.Format("B{0}", rメッセージ定義_トースト用 + 1), CellDataFormatFlag.Text);
                        sheetメッセージ定義_トースト用[rメッセージ定義_トースト用, 0] = d_メッセージ定義_トースト用[0].タイトル == null ? "" : d_メッセージ定義_トースト用[0].タイトル;
                        sheetメッセージ定義_トースト用[rメッセージ定義_トースト用, 1] = d_メッセージ定義_トースト用[0].メッセージ == null ? "" : d_メッセージ定義_トースト用[0].メッセージ;
                    }
                    _book.AddWorksheet(sheetメッセージ定義_トースト用);
                    sheetメッセージ定義_トースト用.ExportAsCSV(_path + sheetメッセージ定義_トースト用.Name + ".csv", 0);
                }
                #endregion

                #region 着信時URL呼出
                if (Chk_着信時URL呼出.IsChecked == true)
                {
                    // Four columns, A to D.
                    var sheet着信時URL呼出 = _book.CreateWorksheet("着信時URL呼出");

                    int r着信時URL呼出 = 1;

                    // Row source: the d_着信時URL呼出 collection of a new list object.
                    var 着信時URL呼出 = new 着信時URL呼出一覧();
                    var 着信時URL呼出select = 着信時URL呼出.d_着信時URL呼出.Select(x => x);

                    sheet着信時URL呼出.SetRows(着信時URL呼出.d_着信時URL呼出.Count + 10);
                    sheet着信時URL呼出.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheet着信時URL呼出.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheet着信時URL呼出.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheet着信時URL呼出.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheet着信時URL呼出[0, 0] = "有効";
                    sheet着信時URL呼出[0, 1] = "着信TEL";
                    sheet着信時URL呼出[0, 2] = "相手TEL";
                    sheet着信時URL呼出[0, 3] = "呼出URL";

                    // One row per entry, copied unchanged apart from null becoming an empty
                    // string.
                    foreach (var ret in 着信時URL呼出select)
                    {
                        sheet着信時URL呼出.SetRangeDataFormat(string.Format("A{0}", r着信時URL呼出 + 1), CellDataFormatFlag.Text);
                        sheet着信時URL呼出.SetRangeDataFormat(string.Format("B{0}", r着信時URL呼出 + 1), CellDataFormatFlag.Text);
                        sheet着信時URL呼出.SetRangeDataFormat(string.Format("C{0}", r着信時URL呼出 + 1), CellDataFormatFlag.Text);
                        sheet着信時URL呼出.SetRangeDataFormat(string.Format("D{0}", r着信時URL呼出 + 1), CellDataFormatFlag.Text);

                        sheet着信時URL呼出[r着信時URL呼出, 0] = ret.有効 == null ? "" : ret.有効;
                        sheet着信時URL呼出[r着信時URL呼出, 1] = ret.着信TEL == null ? "" : ret.着信TEL;
                        sheet着信時URL呼出[r着信時URL呼出, 2] = ret.相手TEL == null ? "" : ret.相手TEL;
                        sheet着信時URL呼出[r着信時URL呼出, 3] = ret.呼出URL == null ? "" : ret.呼出URL;

                        r着信時URL呼出++;
                    }

                    _book.AddWorksheet(sheet着信時URL呼出);
                    // Exported as 着信時URL呼出.csv.
                    sheet着信時URL呼出.ExportAsCSV(_path + sheet着信時URL呼出.Name + ".csv", 0);
                }
                #endregion

                #region 着信時コマンド呼出
                if (Chk_着信時コマンド呼出.IsChecked == true)
                {
                    // Same four-column layout as the URL section, with 呼出コマンド in column D.
                    var sheet着信時コマンド呼出 = _book.CreateWorksheet("着信時コマンド呼出");

                    int r着信時コマンド呼出 = 1;

                    // Row source: the d_着信時コマンド呼出 collection of a new list object.
                    var 着信時コマンド呼出 = new 着信時コマンド呼出一覧();
                    var 着信時コマンド呼出select = 着信時コマンド呼出.d_着信時コマンド呼出.Select(x => x);

                    sheet着信時コマンド呼出.SetRows(着信時コマンド呼出.d_着信時コマンド呼出.Count + 10);
                    sheet着信時コマンド呼出.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheet着信時コマンド呼出.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheet着信時コマンド呼出.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheet着信時コマンド呼出.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheet着信時コマンド呼出[0, 0] = "有効";
                    sheet着信時コマンド呼出[0, 1] = "着信TEL";
                    sheet着信時コマンド呼出[0, 2] = "相手TEL";
                    sheet着信時コマンド呼出[0, 3] = "呼出コマンド";

                    foreach (var ret in 着信時コマンド呼出select)
                    {
                        sheet着信時コマンド呼出.SetRangeDataFormat(string.Format("A{0}", r着信時コマンド呼出 + 1), CellDataFormatFlag.Text);
                        sheet着信時コマンド呼出.SetRangeDataFormat(string.Format("B{0}", r着信時コマンド呼出 + 1), CellDataFormatFlag.Text);
                        sheet着信時コマンド呼出.SetRangeDataFormat(string.Format("C{0}", r着信時コマンド呼出 + 1), CellDataFormatFlag.Text);
                        sheet着信時コマンド呼出.SetRangeDataFormat(string.Format("D{0}", r着信時コマンド呼出 + 1), CellDataFormatFlag.Text);

                        sheet着信時コマンド呼出[r着信時コマンド呼出, 0] = ret.有効 == null ? "" : ret.有効;
                        sheet着信時コマンド呼出[r着信時コマンド呼出, 1] = ret.着信TEL == null ? "" : ret.着信TEL;
                        sheet着信時コマンド呼出[r着信時コマンド呼出, 2] = ret.相手TEL == null ? "" : ret.相手TEL;
                        sheet着信時コマンド呼出[r着信時コマンド呼出, 3] = ret.呼出コマンド == null ? "" : ret.呼出コマンド;

                        r着信時コマンド呼出++;
                    }

                    _book.AddWorksheet(sheet着信時コマンド呼出);
                    // Exported as 着信時コマンド呼出.csv.
                    sheet着信時コマンド呼出.ExportAsCSV(_path + sheet着信時コマンド呼出.Name + ".csv", 0);
                }
                #endregion

                #region ユーザー管理
                if (Chk_ユーザー管理.IsChecked == true)
                {
                    // Five columns, A to E.
                    var sheetユーザー管理 = _book.CreateWorksheet("ユーザー管理");

                    int rユーザー管理 = 1;

                    // Row source: the d_ユーザー管理 collection of a new list object.
                    var ユーザー管理 = new ユーザー管理一覧();
                    var ユーザー管理select = ユーザー管理.d_ユーザー管理.Select(x => x);

                    sheetユーザー管理.SetRows(ユーザー管理.d_ユーザー管理.Count + 10);
                    sheetユーザー管理.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheetユーザー管理.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheetユーザー管理.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheetユーザー管理.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheetユーザー管理.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheetユーザー管理[0, 0] = "ユーザー名";
                    sheetユーザー管理[0, 1] = "パスワード";
                    sheetユーザー管理[0, 2] = "属性";
                    sheetユーザー管理[0, 3] = "画面表示NG";
                    sheetユーザー管理[0, 4] = "登録NG";

                    // One row per user entry; each value is written as held by the entry, or as an
                    // empty string when null.
                    foreach (var ret in ユーザー管理select)
                    {
                        sheetユーザー管理.SetRangeDataFormat(string.Format("A{0}", rユーザー管理 + 1), CellDataFormatFlag.Text);
                        sheetユーザー管理.SetRangeDataFormat(string.Format("B{0}", rユーザー管理 + 1), CellDataFormatFlag.Text);
                        sheetユーザー管理.SetRangeDataFormat(string.Format("C{0}", rユーザー管理 + 1), CellDataFormatFlag.Text);
                        sheetユーザー管理.SetRangeDataFormat(string.Format("D{0}", rユーザー管理 + 1), CellDataFormatFlag.Text);
                        sheetユーザー管理.SetRangeDataFormat(string.Format("E{0}", rユーザー管理 + 1), CellDataFormatFlag.Text);

                        sheetユーザー管理[rユーザー管理, 0] = ret.ユーザー名 == null ? "" : ret.ユーザー名;
                        sheetユーザー管理[rユーザー管理, 1] = ret.パスワード == null ? "" : ret.パスワード;
                        sheetユーザー管理[rユーザー管理, 2] = ret.属性 == null ? "" : ret.属性;
                        sheetユーザー管理[rユーザー管理, 3] = ret.画面表示NG == null ? "" : ret.画面表示NG;
                        sheetユーザー管理[rユーザー管理, 4] = ret.登録NG == null ? "" : ret.登録NG;

                        rユーザー管理++;
                    }

                    _book.AddWorksheet(sheetユーザー管理);
                    // Exported as ユーザー管理.csv.
                    sheetユーザー管理.ExportAsCSV(_path + sheetユーザー管理.Name + ".csv", 0);
                }
                #endregion

                #region データバックアップ
                if (Chk_データバックアップ.IsChecked == true)
                {
                    // Single-row section built from the constructor's d_データバックアップ snapshot, with
                    // five columns A to E.
                    var sheetデータバックアップ = _book.CreateWorksheet("データバックアップ");

                    int rデータバックアップ = 1;

                    // Excel出力
                    sheetデータバックアップ.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheetデータバックアップ.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheetデータバックアップ.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheetデータバックアップ.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheetデータバックアップ.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheetデータバックアップ[0, 0] = "バックアップモード";
                    sheetデータバックアップ[0, 1] = "手動バックアップ先パス";
                    sheetデータバックアップ[0, 2] = "自動バックアップ先フォルダパス";
                    sheetデータバックアップ[0, 3] = "バックアップ曜日";
                    sheetデータバックアップ[0, 4] = "バックアップ開始時刻";
                    // A null or empty snapshot leaves only the header row in データバックアップ.csv.
                    if (d_データバックアップ?.Count > 0)
                    {
                        sheetデータバックアップ.SetRangeDataFormat(string.Format("A{0}", rデータバックアップ + 1), CellDataFormatFlag.Text);
                        sheetデータバックアップ.SetRangeDataFormat(string.Format("B{0}", rデータバックアップ + 1), CellDataFormatFlag.Text);
                        sheetデータバックアップ.SetRangeDataFormat(string.Format("C{0}", rデータバックアップ + 1), CellDataFormatFlag.Text);
                        sheetデータバックアップ.SetRangeDataFormat(string.Format("D{0}", rデータバックアップ + 1), CellDataFormatFlag.Text);
                        sheetデータバックアップ.SetRangeDataFormat(string.Format("E{0}", rデータバックアップ + 1), CellDataFormatFlag.Text);
                        sheetデータバックアップ[rデータバックアップ, 0] = d_データバックアップ[0].バックアップモード == null ? "" : d_データバックアップ[0].バックアップモード;
                        sheetデータバックアップ[rデータバックアップ, 1] = d_データバックアップ[0].手動バックアップ先パス == null ? "" : d_データバックアップ[0].手動バックアップ先パス;
                        sheetデータバックアップ[rデータバックアップ, 2] = d_データバックアップ[0].自動バックアップ先フォルダパス == null ? "" : d_データバックアップ[0].自動バックアップ先フォルダパス;
                        sheetデータバックアップ[rデータバックアップ, 3] = d_データバックアップ[0].バックアップ曜日 == null ? "" : d_データバックアップ[0].バックアップ曜日;
                        sheetデータバックアップ[rデータバックアップ, 4] = d_データバックアップ[0].バックアップ開始時刻 == null ? "" : d_データバックアップ[0].バックアップ開始時刻;
                    }
                    _book.AddWorksheet(sheetデータバックアップ);
                    sheetデータバックアップ.ExportAsCSV(_path + sheetデータバックアップ.Name + ".csv", 0);
                }
                #endregion

                #region オンラインアクティベーション
                if (Chk_オンラインアクティベーション.IsChecked == true)
                {
                    // Twelve columns, A to L.
                    var sheetオンラインアクティベーション = _book.CreateWorksheet("オンラインアクティベーション");

                    int rオンラインアクティベーション = 1;

                    // Row source: the d_オンラインアクティベーション collection of a new list object.
                    var オンラインアクティベーション = new オンラインアクティベーション一覧();
                    var オンラインアクティベーションselect = オンラインアクティベーション.d_オンラインアクティベーション.Select(x => x);

                    // Record count plus ten rows, as in the other list sections.
                    sheetオンラインアクティベーション.SetRows(オンラインアクティベーション.d_オンラインアクティベーション.Count + 10);
                    sheetオンラインアクティベーション.SetRangeDataFormat("A1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("B1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("C1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("D1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("E1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("F1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("G1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("H1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("I1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("J1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("K1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション.SetRangeDataFormat("L1", CellDataFormatFlag.Text);
                    sheetオンラインアクティベーション[0, 0] = "クライアント名";
                    sheetオンラインアクティベーション[0, 1] = "ライセンスコード";
                    sheetオンラインアクティベーション[0, 2] = "状態";
                    sheetオンラインアクティベーション[0, 3] = "詳細";
                    sheetオンラインアクティベーション[0, 4] = "オプション1";
                    sheetオンラインアクティベーション[0, 5] = "オプション2";
                    sheetオンラインアクティベーション[0, 6] = "オプション3";
                    sheetオンラインアクティベーション[0, 7] = "オプション4";
                    sheetオンラインアクティベーション[0, 8] = "オプション5";
                    sheetオンラインアクティベーション[0, 9] = "ハッシュ値";
                    sheetオンラインアクティベーション[0, 10] = "最終マイグレーション日時";
                    sheetオンラインアクティベーション[0, 11] = "データ更新日時";

                    // One row per activation entry, starting at row index 1.
                    foreach (var ret in オンラインアクティベーションselect)
                    {
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("A{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("B{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("C{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("D{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("E{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("F{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("G{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("H{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("I{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("J{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("K{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);
                        sheetオンラインアクティベーション.SetRangeDataFormat(string.Format("L{0}", rオンラインアクティベーション + 1), CellDataFormatFlag.Text);

                        sheetオンラインアクティベーション[rオンラインアクティベーション, 0] = ret.クライアント名 == null ? "" : ret.クライアント名;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 1] = ret.ライセンスコード == null ? "" : ret.ライセンスコード;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 2] = ret.状態 == null ? "" : ret.状態;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 3] = ret.詳細 == null ? "" : ret.詳細;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 4] = ret.オプション1 == null ? "" : ret.オプション1;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 5] = ret.オプション2 == null ? "" : ret.オプション2;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 6] = ret.オプション3 == null ? "" : ret.オプション3;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 7] = ret.オプション4 == null ? "" : ret.オプション4;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 8] = ret.オプション5 == null ? "" : ret.オプション5;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 9] = ret.ハッシュ値 == null ? "" : ret.ハッシュ値;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 10] = ret.最終マイグレーション日時 == null ? "" : ret.最終マイグレーション日時;
                        sheetオンラインアクティベーション[rオンラインアクティベーション, 11] = ret.データ更新日時 == null ? "" : ret.データ更新日時;

                        rオンラインアクティベーション++;
                    }

                    _book.AddWorksheet(sheetオンラインアクティベーション);
                    // Exported as オンラインアクティベーション.csv. This is the last of the sixteen sections.
                    sheetオンラインアクティベーション.ExportAsCSV(_path + sheetオンラインアクティベーション.Name + ".csv", 0);
                }
                #endregion
                // Each ticked section adds exactly one sheet, so this is true whenever at least
                // one checkbox is ticked and nothing threw, even if every file has only a header
                // row. For example, ticking only データバックアップ with no backup data still returns true.
                if (_book.Worksheets.Count > 0)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // The message is shown and result stays false. Files written by sections before
                // the failure are kept, and the remaining sections are not written.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// Ticks all sixteen export checkboxes, one for each section of Output_Data. A new section
        /// there needs a line here and in the Unchecked handler.
        /// </summary>
        private void Tgl_すべてにチェックを付ける_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                Chk_着信記録.IsChecked = true;
                Chk_顧客アドレス帳.IsChecked = true;
                Chk_SIPサーバー接続設定.IsChecked = true;
                Chk_収容回線.IsChecked = true;
                Chk_メールアカウント.IsChecked = true;
                Chk_通知先メールアドレス.IsChecked = true;
                Chk_通知先LINEアクセストークン.IsChecked = true;
                Chk_電話番号検索サイト.IsChecked = true;
                Chk_メッセージ定義_メール用.IsChecked = true;
                Chk_メッセージ定義_LINE用.IsChecked = true;
                Chk_メッセージ定義_トースト用.IsChecked = true;
                Chk_着信時URL呼出.IsChecked = true;
                Chk_着信時コマンド呼出.IsChecked = true;
                Chk_ユーザー管理.IsChecked = true;
                Chk_データバックアップ.IsChecked = true;
                Chk_オンラインアクティベーション.IsChecked = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears all sixteen checkboxes. Turning the toggle off therefore also discards any
        /// individual selection made while it was on.
        /// </summary>
        private void Tgl_すべてにチェックを付ける_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                Chk_着信記録.IsChecked = false;
                Chk_顧客アドレス帳.IsChecked = false;
                Chk_SIPサーバー接続設定.IsChecked = false;
                Chk_収容回線.IsChecked = false;
                Chk_メールアカウント.IsChecked = false;
                Chk_通知先メールアドレス.IsChecked = false;
                Chk_通知先LINEアクセストークン.IsChecked = false;
                Chk_電話番号検索サイト.IsChecked = false;
                Chk_メッセージ定義_メール用.IsChecked = false;
                Chk_メッセージ定義_LINE用.IsChecked = false;
                Chk_メッセージ定義_トースト用.IsChecked = false;
                Chk_着信時URL呼出.IsChecked = false;
                Chk_着信時コマンド呼出.IsChecked = false;
                Chk_ユーザー管理.IsChecked = false;
                Chk_データバックアップ.IsChecked = false;
                Chk_オンラインアクティベーション.IsChecked = false;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //ウィンドウを閉じる時に位置とサイズを保存する
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                // SaveWindowBounds catches its own exceptions, so base.OnClosing still runs after
                // a failed save.
                SaveWindowBounds();
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        //ウィンドウの位置とサイズを保存する
        private void SaveWindowBounds()
        {
            try
            {
                Properties.Settings set = Properties.Settings.Default;

                // The maximized flag is stored separately from the four numbers so
                // RecoverWindowBounds can apply the size and position first and maximize
                // afterwards.
                set.CSVデータ出力_WindowMaximized = this.WindowState == WindowState.Maximized;
                set.CSVデータ出力_WindowLeft = this.Left;
                set.CSVデータ出力_WindowTop = this.Top;
                set.CSVデータ出力_WindowWidth = this.Width;
                set.CSVデータ出力_WindowHeight = this.Height;

                // Save persists the user settings; without it the values would last only for this
                // process.
                set.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Restores the bounds saved by SaveWindowBounds. Each of the four numbers is applied only
        /// if it passes its own range check. A value that fails leaves that property as it was.
        /// </summary>
        private void RecoverWindowBounds()
        {
            try
            {
                Properties.Settings set = Properties.Settings.Default;

                //ウィンドウの位置とサイズを、前回終了時のものに復帰する
                if (!set.CSVデータ出力_WindowMaximized &&
                    set.CSVデータ出力_WindowLeft == -1 && set.CSVデータ出力_WindowTop == -1 &&
                    set.CSVデータ出力_WindowWidth == -1 && set.CSVデータ出力_WindowHeight == -1)
                {
                    // Only the exact combination of not maximized with all four values at -1
                    // centers the window. A partly valid set falls through to the checks below
                    // instead.
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                if (set.CSVデータ出力_WindowLeft >= 0 &&
                    set.CSVデータ出力_WindowLeft + set.CSVデータ出力_WindowWidth < System.Windows.SystemParameters.VirtualScreenWidth)
                {
                    // Left is applied only if the saved width still fits on the virtual screen.
                    // For example, Left 1800 with Width 300 on a 1920-wide virtual screen gives
                    // 2100, which is not below 1920, so Left is skipped.
                    this.Left = set.CSVデータ出力_WindowLeft;
                }
                if (set.CSVデータ出力_WindowTop >= 0 &&
                    set.CSVデータ出力_WindowTop + set.CSVデータ出力_WindowHeight < System.Windows.SystemParameters.VirtualScreenHeight)
                {
                    // Same rule vertically. A negative Top, such as -1, is never applied.
                    this.Top = set.CSVデータ出力_WindowTop;
                }
                if (set.CSVデータ出力_WindowWidth > 0 &&
                    set.CSVデータ出力_WindowWidth <= System.Windows.SystemParameters.WorkArea.Width)
                {
                    // Width must be positive and no larger than the primary work area. A -1, or a
                    // width saved on a wider screen, is ignored.
                    this.Width = set.CSVデータ出力_WindowWidth;
                }
                if (set.CSVデータ出力_WindowHeight > 0 &&
                    set.CSVデータ出力_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
                {
                    // Same rule for Height against the work area height.
                    this.Height = set.CSVデータ出力_WindowHeight;
                }
                if (set.CSVデータ出力_WindowMaximized)
                {
                    // Maximize is applied after the four bounds, so they are already set when the
                    // window changes state.
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                // A failure here only shows the message; the constructor continues with whatever
                // bounds were already set.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

    }
}
