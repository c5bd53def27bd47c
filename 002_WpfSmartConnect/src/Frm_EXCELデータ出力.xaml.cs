/*
 * Lets the user tick which settings and records to export, then writes each ticked category as its
 * own worksheet in one .xlsx workbook. The constructor restores the saved window bounds and reads
 * several single-record settings from the remote WCF service as JSON. It also reads the saved
 * ON/OFF state of the all-check toggle, then closes that client. The output button confirms, sends
 * the toggle state back through the same service operation and, only on an empty reply, asks for a
 * file path and calls Output_Data. Output_Data builds sheets from list objects created on the spot
 * and from the collections loaded in the constructor. Closing the window saves its bounds to
 * settings.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Microsoft.Win32;
using Cursors = System.Windows.Input.Cursors;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;


namespace WpfSmartConnect
{
    public partial class Frm_EXCELデータ出力 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Service client shared by the constructor and the output button. Each of them creates a
        /// fresh instance, closes or aborts it when done and sets this field back to null, so it
        /// holds a live client only while a request is in progress.
        /// </summary>
        private ServiceReference2.SCS_ServiceClient _client;
        /// <summary>
        /// Get-only auto-property, so it can be assigned only in the constructor. It holds the
        /// export settings read from the service; only the first item's all-check flag is used, to
        /// set the toggle at start-up.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EXCELデータ出力> d_EXCELデータ出力
        {
            get;
        }

        /// <summary>
        /// Mail account records loaded at start-up. The mail account sheet writes only the first
        /// item, and a null or empty collection leaves that sheet with headers only.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<メールアカウント> d_メールアカウント
        {
            get;
        }

        /// <summary>
        /// Mail message definitions loaded at start-up and read again by Output_Data. As with the
        /// other single-record collections, only element 0 reaches the workbook.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<メッセージ定義_メール用> d_メッセージ定義_メール用
        {
            get;
        }

        /// <summary>
        /// LINE message definitions loaded at start-up; Output_Data writes the message of element 0
        /// into the one cell below the header.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<メッセージ定義_LINE用> d_メッセージ定義_LINE用
        {
            get;
        }

        /// <summary>
        /// Toast message definitions loaded at start-up; Output_Data writes the title and message
        /// of element 0 into a single row.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<メッセージ定義_トースト用> d_メッセージ定義_トースト用
        {
            get;
        }

        /// <summary>
        /// Backup settings loaded at start-up; Output_Data copies the five fields of element 0 into
        /// the backup sheet.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<データバックアップ> d_データバックアップ
        {
            get;
        }

        // コンストラクタ
        public Frm_EXCELデータ出力()
        {
            // One try block covers window setup and all six service reads. The first failure
            // therefore skips the remaining reads and leaves the later properties null.
            // Output_Data tolerates those null collections through its ?.Count checks.
            try
            {

                // InitializeComponent must run first so that the named controls, such as the
                // all-check toggle set below, exist before anything touches them.
                // RecoverWindowBounds then adjusts position and size before the window is shown.
                InitializeComponent();

                // 設定値をプロパティ変数から取得する。
                Properties.Settings settings = Properties.Settings.Default;

                // 起動時にウィンドウの位置とサイズを復元する
                RecoverWindowBounds();

                // 光コネクトサービスはHTTP通信を行う
                _client = new ServiceReference2.SCS_ServiceClient();
                // The endpoint is rebuilt from the saved server address each time the window is
                // created, so a changed SvrAddr setting takes effect the next time the window is
                // opened.
                _client.Endpoint.Address = new EndpointAddress($"http://{settings.SvrAddr}:55963/CTI_SmartConnectService/SCS_Service/");

                // Called with null here, and its JSON reply is deserialized as a list. The output
                // button calls this same operation with a serialized payload and treats its reply
                // as message text instead.
                string JSONData = _client.EXCELデータ出力(null);
                // Json.NET returns null for a JSON null reply. In that case the Count check below
                // throws NullReferenceException and control goes to the general catch.
                d_EXCELデータ出力 = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<EXCELデータ出力>>(JSONData);

                // The next four reads follow the same pattern, each filling a collection that
                // Output_Data later reads for a single-record sheet. An exception stops the
                // sequence at that point, leaving the rest unset.
                string JSONData2 = _client.メールアカウント(null);
                d_メールアカウント = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<メールアカウント>>(JSONData2);

                string JSONData3 = _client.メッセージ定義_メール用(null);
                d_メッセージ定義_メール用 = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<メッセージ定義_メール用>>(JSONData3);

                string JSONData4 = _client.メッセージ定義_LINE用(null);
                d_メッセージ定義_LINE用 = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<メッセージ定義_LINE用>>(JSONData4);

                string JSONData5 = _client.メッセージ定義_トースト用(null);
                d_メッセージ定義_トースト用 = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<メッセージ定義_トースト用>>(JSONData5);

                // The backup collection is the last read; after it come the toggle setup and the
                // client close, so a failure anywhere above also skips the toggle.
                string JSONData6 = _client.データバックアップ(null);
                d_データバックアップ = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<データバックアップ>>(JSONData6);

                // An empty list runs neither branch, so the toggle keeps its initial state from
                // the window definition.
                if (d_EXCELデータ出力.Count > 0)
                {
                    // The comparison is exact and case-sensitive: only the string "ON" checks the
                    // toggle. "on", null or any other value unchecks it, matching the ON/OFF
                    // strings the output button sends.
                    if (d_EXCELデータ出力[0].すべてにチェックを付ける == "ON")
                    {
                        // Setting IsChecked to a new value raises the toggle's Checked or
                        // Unchecked event. If the handlers below are attached, the sixteen
                        // category boxes then follow this saved state.
                        Tgl_すべてにチェックを付ける.IsChecked = true;
                    }
                    else
                    {
                        Tgl_すべてにチェックを付ける.IsChecked = false;
                    }
                }

                // クライアントのクローズ
                if (_client != null) { _client.Close(); _client = null; }

            }
            catch (FaultException)
            {
                // FaultException derives from CommunicationException, so this handler must come
                // before the CommunicationException one or C# rejects the order. It covers faults
                // returned by the service rather than transport failures.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Abort tears the channel down without the orderly shutdown that Close attempts,
                // which a faulted channel cannot complete. The field is cleared so nothing reuses
                // the client.
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (TimeoutException)
            {
                // TimeoutException is not a CommunicationException, so it needs its own handler.
                // The message asks the user to check the server address and whether the service is
                // installed.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (CommunicationException)
            {
                // Catches the remaining WCF communication failures, such as an unreachable
                // endpoint, that are neither service faults nor timeouts.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (Exception ex)
            {
                // Catches everything else, including JSON parse errors and a null deserialized
                // list. The window still opens, with whichever collections were loaded before the
                // failure.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }

        }

        // キャンセルボタン
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {

            // Close runs OnClosing, which stores the window bounds before the window goes away.
            this.Close();

        }

        // 出力ボタン
        private async void Btn_Output_Click(object sender, RoutedEventArgs e)
        {
            // The handler is async void, so nothing awaits it and every exception must be caught
            // here. Each catch resets the cursor, which the success path sets to Wait.
            try
            {

                // MahApps shows an in-window dialog, and the handler resumes on the UI thread
                // after it. Choosing the negative button skips everything, so no client is
                // created.
                if (await DialogManager.ShowMessageAsync(this, this.Title, "選択したデータをEXCELブック形式で出力します。よろしいですか？", MessageDialogStyle.AffirmativeAndNegative) == MessageDialogResult.Affirmative)
                {
                    // The wait cursor stays until one of the Arrow resets below; the message
                    // dialogs awaited in between are shown while it is set.
                    this.Cursor = Cursors.Wait;

                    // 設定値をプロパティ変数から取得する。
                    Properties.Settings settings1 = Properties.Settings.Default;

                    // 光コネクトサービスはHTTP通信を行う
                    _client = new ServiceReference2.SCS_ServiceClient();
                    // A new client is made for each click because the constructor closed and
                    // cleared its own.
                    _client.Endpoint.Address = new EndpointAddress($"http://{settings1.SvrAddr}:55963/CTI_SmartConnectService/SCS_Service/");

                    // 選択したデータ一覧
                    long _id = 1;
                    string _all = "";
                    // IsChecked is bool?, so the == true test maps both false and null
                    // (indeterminate) to "OFF".
                    if (Tgl_すべてにチェックを付ける.IsChecked == true) { _all = "ON"; } else { _all = "OFF"; }

                    // The service receives a one-item list with ID fixed at 1 and the ON/OFF flag.
                    // This is the same shape the constructor reads back, where only the first
                    // item's flag is used.
                    System.Collections.ObjectModel.ObservableCollection<EXCELデータ出力> tbl = new System.Collections.ObjectModel.ObservableCollection<EXCELデータ出力>
                    {
                        new EXCELデータ出力(){
                            ID = _id,
                            すべてにチェックを付ける = _all
                        }
                    };

                    // The reply is a string. This proxy call is synchronous on the UI thread, so
                    // the window does not respond until the service answers or the binding's
                    // timeout raises TimeoutException.
                    string ret = _client.EXCELデータ出力(Newtonsoft.Json.JsonConvert.SerializeObject(tbl));

                    // A null or empty reply means success and leads to the file dialog; any other
                    // text is treated as a message from the service and shown.
                    if (String.IsNullOrEmpty(ret))
                    {

                        // ファイルダイアログ
                        SaveFileDialog sfd = new SaveFileDialog();
                        // Two filter entries, with .xlsx first so it is the default. Choosing All
                        // files allows any name, but the file is still written in the Excel 2007
                        // format.
                        sfd.Filter = "Excel2007 files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
                        // With OverwritePrompt false, an existing file can be picked without a
                        // confirmation, and Output_Data then saves to that path.
                        sfd.OverwritePrompt = false;
                        // Only the default file name is preset; no initial folder is set here.
                        sfd.FileName = "光CTIスマートコネクトサービス.xlsx";

                        // ShowDialog returns bool?, and cancel or close gives false. That skips
                        // the export, leaves the window open and reaches the cursor reset and
                        // client close below.
                        if (sfd.ShowDialog() == true)
                        {
                            // Output_Data builds and saves the workbook synchronously on the UI
                            // thread, so the window stays busy under this cursor until the save
                            // finishes.
                            this.Cursor = Cursors.Wait;

                            // エクスポート
                            if (Output_Data(sfd.FileName))
                            {
                                // Success closes the window. Execution still continues after Close
                                // returns, so the cursor reset and client close below also run.
                                this.Close();
                            }
                            else
                            {
                                // Output_Data returns false when no sheet was added, which means
                                // no category box was ticked. It also returns false after showing
                                // its own error box for an exception, so the user then sees this
                                // message as well.
                                await DialogManager.ShowMessageAsync(this, this.Title, "出力できるデータがありませんでした。", MessageDialogStyle.Affirmative);
                            }
                        }

                    }
                    else
                    {
                        // The reply text is shown as is, no file dialog appears, and the window
                        // stays open so the user can try again.
                        await DialogManager.ShowMessageAsync(this, this.Title, ret, MessageDialogStyle.Affirmative);
                    }

                    // Reached on every path without an exception after the confirmation: success,
                    // a cancelled file dialog, no data, or a service message.
                    this.Cursor = Cursors.Arrow;

                    // クライアントのクローズ
                    if (_client != null) { _client.Close(); _client = null; }

                }

            }
            catch (FaultException)
            {
                // Each catch resets the cursor first, because the exception may have left it at
                // Wait. It then reports the error and discards the client the same way the
                // constructor does.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (TimeoutException)
            {
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (CommunicationException)
            {
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (Exception ex)
            {
                // Also catches failures from JsonConvert.SerializeObject and the file dialog.
                // Output_Data catches its own exceptions, so those do not reach here.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }

        }

        // EXCEL出力
        private bool Output_Data(string _path)
        {
            // Stays false unless the workbook is saved, which requires at least one worksheet. Any
            // exception below also leaves it false.
            bool ret = false;

            // The workbook exists only in memory until Save. The sheet at index 0 that the new
            // workbook holds is removed first, so Worksheets.Count later counts only the sheets
            // added for ticked categories.
            try
            {

                // 新規のEXCELブック
                unvell.ReoGrid.IWorkbook book = unvell.ReoGrid.ReoGridControl.CreateMemoryWorkbook();

                // シートを空（0）にしておく
                book.RemoveWorksheet(0);


                // ----- シート（着信記録） --------------------------------------------------------->>

                if (Chk_着信記録.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtA1 = book.CreateWorksheet("着信記録");

                    // データ行の開始位置
                    int rowA1 = 1;

                    // データソース
                    着信記録一覧 d = new 着信記録一覧(0, 0, null);
                    // The list object is created fresh on each export, and Select(x => x) yields
                    // the items unchanged in collection order. SetRows then sizes the sheet to the
                    // item count plus 10, which covers the header and all data rows. For 25
                    // records it makes 35 rows, of which indices 0 to 25 are used.
                    IEnumerable<着信記録> query1 = d.d_着信記録.Select(x => x);

                    // データ行数確保
                    shtA1.SetRows(d.d_着信記録.Count + 10);

                    // 列のデータ型を再指定
                    shtA1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Header cells get the Text format. Each data cell in the loop gets the same
                    // format, so a value is stored as the typed string rather than converted,
                    // which keeps a digit string with a leading zero intact.
                    shtA1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("F1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("G1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("H1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("I1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("J1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA1.SetRangeDataFormat("K1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtA1["A1"] = "着信日時";
                    // Headers go in row 1 in A1 notation; the eleven columns A to K line up with
                    // indexer columns 0 to 10 in the loop.
                    shtA1["B1"] = "着信TEL";
                    shtA1["C1"] = "相手TEL";
                    shtA1["D1"] = "種別";
                    shtA1["E1"] = "顧客ID";
                    shtA1["F1"] = "顧客名";
                    shtA1["G1"] = "担当者名";
                    shtA1["H1"] = "件名";
                    shtA1["I1"] = "内容";
                    shtA1["J1"] = "ステータス";
                    shtA1["K1"] = "通知アクション";

                    // リストアイテムを行ループ
                    foreach (着信記録 item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtA1.SetRangeDataFormat("A" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        // A1 notation is 1-based while the indexer below is 0-based, so rowA1 + 1
                        // names the same row. With rowA1 = 1 the range is "A2" and the indexer
                        // writes shtA1[1, 0].
                        shtA1.SetRangeDataFormat("B" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("C" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("D" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("E" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("F" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("G" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("H" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("I" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("J" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA1.SetRangeDataFormat("K" + (rowA1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtA1[rowA1, 0] = item1.着信日時 ?? "";
                        // Each string field falls back to an empty string when null, so every
                        // written cell holds a string.
                        shtA1[rowA1, 1] = item1.着信TEL ?? "";
                        shtA1[rowA1, 2] = item1.相手TEL ?? "";
                        shtA1[rowA1, 3] = item1.種別 ?? "";
                        // A customer ID of 0 is written as a blank cell; any other value, for
                        // example 1234, becomes "1234".
                        shtA1[rowA1, 4] = item1.顧客ID.ToString() == "0" ? "" : item1.顧客ID.ToString();
                        shtA1[rowA1, 5] = item1.顧客名 ?? "";
                        shtA1[rowA1, 6] = item1.担当者名 ?? "";
                        shtA1[rowA1, 7] = item1.件名 ?? "";
                        shtA1[rowA1, 8] = item1.内容 ?? "";
                        shtA1[rowA1, 9] = item1.ステータス ?? "";
                        shtA1[rowA1, 10] = item1.通知アクション ?? "";

                        // Advancing after each item keeps the data rows contiguous under the
                        // header. The sheet joins the book only through AddWorksheet after the
                        // loop; CreateWorksheet alone does not add it.
                        rowA1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtA1);
                }

                // <<----- シート（着信記録） ---------------------------------------------------------


                // ----- シート（顧客アドレス帳） --------------------------------------------------------->>

                if (Chk_顧客アドレス帳.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtA2 = book.CreateWorksheet("顧客アドレス帳");

                    // データ行の開始位置
                    int rowA2 = 1;

                    // データソース
                    顧客アドレス帳一覧 d = new 顧客アドレス帳一覧();
                    // Same pattern as the call-record sheet: a fresh list object, rows in
                    // collection order, and SetRows of the count plus 10.
                    IEnumerable<顧客アドレス帳> query1 = d.d_顧客アドレス帳.Select(x => x);

                    // データ行数確保
                    shtA2.SetRows(d.d_顧客アドレス帳.Count + 10);

                    // 列のデータ型を再指定
                    shtA2.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // This sheet has 24 columns, A to X, one for each header below and each
                    // indexer column 0 to 23.
                    shtA2.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("F1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("G1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("H1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("I1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("J1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("K1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("L1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("M1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("N1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("O1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("P1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("Q1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("R1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("S1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("T1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("U1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("V1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("W1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtA2.SetRangeDataFormat("X1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtA2["A1"] = "顧客ID";
                    shtA2["B1"] = "会社名";
                    shtA2["C1"] = "会社名ふりがな";
                    shtA2["D1"] = "電話1";
                    shtA2["E1"] = "電話2";
                    shtA2["F1"] = "電話3";
                    shtA2["G1"] = "FAX";
                    shtA2["H1"] = "携帯電話";
                    shtA2["I1"] = "IP電話";
                    shtA2["J1"] = "担当者名";
                    shtA2["K1"] = "担当者名ふりがな";
                    shtA2["L1"] = "生年月日";
                    shtA2["M1"] = "性別";
                    shtA2["N1"] = "部署";
                    shtA2["O1"] = "役職";
                    shtA2["P1"] = "電子メール1";
                    shtA2["Q1"] = "電子メール2";
                    shtA2["R1"] = "URL";
                    shtA2["S1"] = "郵便番号";
                    shtA2["T1"] = "住所1";
                    shtA2["U1"] = "住所2";
                    shtA2["V1"] = "連絡先";
                    shtA2["W1"] = "連絡方法";
                    shtA2["X1"] = "メモ";

                    // リストアイテムを行ループ
                    foreach (顧客アドレス帳 item1 in query1)
                    {
                        // 列のデータ型を再指定
                        shtA2.SetRangeDataFormat("A" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        // Per-row Text format for all 24 columns; rowA2 + 1 converts the 0-based
                        // row index into the 1-based A1 row number.
                        shtA2.SetRangeDataFormat("B" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("C" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("D" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("E" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("F" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("G" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("H" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("I" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("J" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("K" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("L" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("M" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("N" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("O" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("P" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("Q" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("R" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("S" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("T" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("U" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("V" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("W" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtA2.SetRangeDataFormat("X" + (rowA2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtA2[rowA2, 0] = item1.顧客ID.ToString() ?? "";
                        // The customer ID in the cell before this one goes through ToString, and
                        // unlike on the call-record sheet a 0 is written as "0". The remaining 23
                        // columns are string fields with null written as empty.
                        shtA2[rowA2, 1] = item1.会社名 ?? "";
                        shtA2[rowA2, 2] = item1.会社名ふりがな ?? "";
                        shtA2[rowA2, 3] = item1.電話1 ?? "";
                        shtA2[rowA2, 4] = item1.電話2 ?? "";
                        shtA2[rowA2, 5] = item1.電話3 ?? "";
                        shtA2[rowA2, 6] = item1.FAX ?? "";
                        shtA2[rowA2, 7] = item1.携帯電話 ?? "";
                        shtA2[rowA2, 8] = item1.IP電話 ?? "";
                        shtA2[rowA2, 9] = item1.担当者名 ?? "";
                        shtA2[rowA2, 10] = item1.担当者名ふりがな ?? "";
                        shtA2[rowA2, 11] = item1.生年月日 ?? "";
                        shtA2[rowA2, 12] = item1.性別 ?? "";
                        shtA2[rowA2, 13] = item1.部署 ?? "";
                        shtA2[rowA2, 14] = item1.役職 ?? "";
                        shtA2[rowA2, 15] = item1.電子メール1 ?? "";
                        shtA2[rowA2, 16] = item1.電子メール2 ?? "";
                        shtA2[rowA2, 17] = item1.URL ?? "";
                        shtA2[rowA2, 18] = item1.郵便番号 ?? "";
                        shtA2[rowA2, 19] = item1.住所1 ?? "";
                        shtA2[rowA2, 20] = item1.住所2 ?? "";
                        shtA2[rowA2, 21] = item1.連絡先 ?? "";
                        shtA2[rowA2, 22] = item1.連絡方法 ?? "";
                        shtA2[rowA2, 23] = item1.メモ ?? "";

                        // Next data row; even the last one fits within the count plus 10 rows set
                        // earlier.
                        rowA2 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtA2);
                }

                // <<----- シート（顧客アドレス帳） ---------------------------------------------------------


                // ----- シート（SIPサーバー情報） --------------------------------------------------------->>

                if (Chk_SIPサーバー接続設定.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtB1 = book.CreateWorksheet("SIPサーバー接続設定");

                    // データ行の開始位置
                    int rowB1 = 1;

                    // データソース
                    SIPサーバー接続設定一覧 d = new SIPサーバー接続設定一覧();
                    // SIP connection settings come from a freshly built list object and may hold
                    // several rows; the layout follows the eleven headers A to K.
                    IEnumerable<SIPサーバー接続設定> query1 = d.d_SIPサーバー接続設定.Select(x => x);

                    // データ行数確保
                    shtB1.SetRows(d.d_SIPサーバー接続設定.Count + 10);

                    // 列のデータ型を再指定
                    shtB1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Header formats cover exactly the eleven columns written; columns beyond K
                    // keep the sheet's default format.
                    shtB1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("F1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("G1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("H1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("I1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("J1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtB1.SetRangeDataFormat("K1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtB1["A1"] = "レジスト";
                    // Column order here must match the indexer columns in the loop: A is 0, B is
                    // 1, and so on up to K at 10.
                    shtB1["B1"] = "状態";
                    shtB1["C1"] = "接続先名";
                    shtB1["D1"] = "アドレスまたはドメイン";
                    shtB1["E1"] = "ダイジェスト認証";
                    shtB1["F1"] = "ユーザーID";
                    shtB1["G1"] = "パスワード";
                    shtB1["H1"] = "内線番号";
                    shtB1["I1"] = "ポート番号";
                    shtB1["J1"] = "最終マイグレーション日時";
                    shtB1["K1"] = "データ更新日時";

                    // リストアイテムを行ループ
                    foreach (SIPサーバー接続設定 item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtB1.SetRangeDataFormat("A" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        // Row formats use the 1-based row number. For example, rowB1 = 3 formats
                        // row 4, and the indexer writes shtB1[3, c].
                        shtB1.SetRangeDataFormat("B" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("C" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("D" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("E" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("F" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("G" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("H" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("I" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("J" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtB1.SetRangeDataFormat("K" + (rowB1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtB1[rowB1, 0] = item1.レジスト ?? "";
                        // Each field, including the date and port values, is written as the model
                        // holds it, with null turned into an empty cell.
                        shtB1[rowB1, 1] = item1.状態 ?? "";
                        shtB1[rowB1, 2] = item1.接続先名 ?? "";
                        shtB1[rowB1, 3] = item1.アドレスまたはドメイン ?? "";
                        shtB1[rowB1, 4] = item1.ダイジェスト認証 ?? "";
                        shtB1[rowB1, 5] = item1.ユーザーID ?? "";
                        shtB1[rowB1, 6] = item1.パスワード ?? "";
                        shtB1[rowB1, 7] = item1.内線番号 ?? "";
                        shtB1[rowB1, 8] = item1.ポート番号 ?? "";
                        shtB1[rowB1, 9] = item1.最終マイグレーション日時 ?? "";
                        shtB1[rowB1, 10] = item1.データ更新日時 ?? "";

                        rowB1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtB1);
                }

                // -<<---- シート（SIPサーバー情報） ---------------------------------------------------------


                // -----シート（収容回線） --------------------------------------------------------->>

                if (Chk_収容回線.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtC1 = book.CreateWorksheet("収容回線");

                    // データ行の開始位置
                    int rowC1 = 1;

                    // データソース
                    収容回線一覧 d = new 収容回線一覧();
                    // Inbound-line rows from a fresh list object: five columns, with the count
                    // plus 10 rows reserved.
                    IEnumerable<収容回線> query1 = d.d_収容回線.Select(x => x);

                    // データ行数確保
                    shtC1.SetRows(d.d_収容回線.Count + 10);

                    // 列のデータ型を再指定
                    shtC1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Five header cells, A1 to E1, matching the five values written for each line.
                    shtC1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtC1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtC1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtC1.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtC1["A1"] = "回線No";
                    shtC1["B1"] = "着信TEL";
                    shtC1["C1"] = "代表TEL";
                    shtC1["D1"] = "種別";
                    shtC1["E1"] = "代理内線番号";

                    // リストアイテムを行ループ
                    foreach (収容回線 item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtC1.SetRangeDataFormat("A" + (rowC1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtC1.SetRangeDataFormat("B" + (rowC1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtC1.SetRangeDataFormat("C" + (rowC1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtC1.SetRangeDataFormat("D" + (rowC1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtC1.SetRangeDataFormat("E" + (rowC1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtC1[rowC1, 0] = item1.回線No.ToString() ?? "";
                        // The line number in the cell before this one goes through ToString, and a
                        // 0 is not blanked, unlike the customer ID on the call-record sheet.
                        shtC1[rowC1, 1] = item1.着信TEL ?? "";
                        shtC1[rowC1, 2] = item1.代表TEL ?? "";
                        shtC1[rowC1, 3] = item1.種別 ?? "";
                        shtC1[rowC1, 4] = item1.代理内線番号 ?? "";

                        rowC1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtC1);
                }

                // <<----- シート（収容回線） ---------------------------------------------------------


                // ----- シート（メールアカウント） --------------------------------------------------------->>

                if (Chk_メールアカウント.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtD1 = book.CreateWorksheet("メールアカウント");

                    // データ行の開始位置
                    int rowD1 = 1;

                    // 列のデータ型を再指定
                    shtD1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // This sheet has no list object and no SetRows call. It reads the collection
                    // loaded in the constructor, so it shows what was fetched when the window
                    // opened, and writes at most one data row within the sheet's default row
                    // count.
                    shtD1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("F1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("G1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("H1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("I1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("J1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("K1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("L1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("M1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("N1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("O1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("P1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtD1.SetRangeDataFormat("Q1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtD1[0, 0] = "アカウント名";
                    // Headers are written through the 0-based indexer here, so [0, 0] is the same
                    // cell as "A1" on the other sheets.
                    shtD1[0, 1] = "パスワード";
                    shtD1[0, 2] = "送信者名";
                    shtD1[0, 3] = "受信方式";
                    shtD1[0, 4] = "受信メールサーバーアドレス";
                    shtD1[0, 5] = "送信メールサーバーアドレス";
                    shtD1[0, 6] = "受信メールサーバーポート番号";
                    shtD1[0, 7] = "送信メールサーバーポート番号";
                    shtD1[0, 8] = "受信メールにSSLを使う";
                    shtD1[0, 9] = "送信メールにSSLを使う";
                    shtD1[0, 10] = "送信サーバーは認証が必要";
                    shtD1[0, 11] = "受信時と同じ認証を使う";
                    shtD1[0, 12] = "SMTP認証_送信ユーザー名";
                    shtD1[0, 13] = "SMTP認証_送信パスワード";
                    shtD1[0, 14] = "IMAP用別アカウント名";
                    shtD1[0, 15] = "同期オプション";
                    shtD1[0, 16] = "同期間隔";

                    // リスト行数確認
                    if (d_メールアカウント?.Count > 0)
                    {
                        // 列のデータ型を再指定
                        shtD1.SetRangeDataFormat("A" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        // ?.Count yields null for a null collection, and null > 0 is false, so
                        // both a null and an empty collection skip these row-2 formats and values,
                        // leaving only headers.
                        shtD1.SetRangeDataFormat("B" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("C" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("D" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("E" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("F" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("G" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("H" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("I" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("J" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("K" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("L" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("M" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("N" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("O" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("P" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtD1.SetRangeDataFormat("Q" + (rowD1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtD1[rowD1, 0] = d_メールアカウント[0].アカウント名 ?? "";
                        // Only element 0 is exported; any further accounts in the collection are
                        // not written.
                        shtD1[rowD1, 1] = d_メールアカウント[0].パスワード ?? "";
                        shtD1[rowD1, 2] = d_メールアカウント[0].送信者名 ?? "";
                        shtD1[rowD1, 3] = d_メールアカウント[0].受信方式 ?? "";
                        shtD1[rowD1, 4] = d_メールアカウント[0].受信メールサーバーアドレス ?? "";
                        shtD1[rowD1, 5] = d_メールアカウント[0].送信メールサーバーアドレス ?? "";
                        shtD1[rowD1, 6] = d_メールアカウント[0].受信メールサーバーポート番号 ?? "";
                        shtD1[rowD1, 7] = d_メールアカウント[0].送信メールサーバーポート番号 ?? "";
                        shtD1[rowD1, 8] = d_メールアカウント[0].受信メールにSSLを使う ?? "";
                        shtD1[rowD1, 9] = d_メールアカウント[0].送信メールにSSLを使う ?? "";
                        shtD1[rowD1, 10] = d_メールアカウント[0].送信サーバーは認証が必要 ?? "";
                        shtD1[rowD1, 11] = d_メールアカウント[0].受信時と同じ認証を使う ?? "";
                        shtD1[rowD1, 12] = d_メールアカウント[0].SMTP認証_送信ユーザー名 ?? "";
                        shtD1[rowD1, 13] = d_メールアカウント[0].SMTP認証_送信パスワード ?? "";
                        shtD1[rowD1, 14] = d_メールアカウント[0].IMAP用別アカウント名 ?? "";
                        shtD1[rowD1, 15] = d_メールアカウント[0].同期オプション ?? "";
                        shtD1[rowD1, 16] = d_メールアカウント[0].同期間隔 ?? "";
                    }

                    // シートを追加
                    book.AddWorksheet(shtD1);
                }

                // <<----- シート（メールアカウント） ---------------------------------------------------------


                // ----- シート（通知先メールアドレス） --------------------------------------------------------->>

                if (Chk_通知先メールアドレス.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtE1 = book.CreateWorksheet("通知先メールアドレス");

                    // データ行の開始位置
                    int rowE1 = 1;

                    // データソース
                    通知先メールアドレス一覧 d = new 通知先メールアドレス一覧();
                    // Notification mail addresses from a fresh list object, one row per entry,
                    // with the usual count plus 10 rows.
                    IEnumerable<通知先メールアドレス> query1 = d.d_通知先メールアドレス.Select(x => x);

                    // データ行数確保
                    shtE1.SetRows(d.d_通知先メールアドレス.Count + 10);

                    // 列のデータ型を再指定
                    shtE1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Five text columns, A to E; the loop below formats the same five on each data
                    // row.
                    shtE1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtE1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtE1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtE1.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtE1["A1"] = "有効";
                    shtE1["B1"] = "メールアドレス";
                    shtE1["C1"] = "文字コード";
                    shtE1["D1"] = "対象回線No";
                    shtE1["E1"] = "対象顧客ID";

                    // リストアイテムを行ループ
                    foreach (通知先メールアドレス item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtE1.SetRangeDataFormat("A" + (rowE1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtE1.SetRangeDataFormat("B" + (rowE1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtE1.SetRangeDataFormat("C" + (rowE1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtE1.SetRangeDataFormat("D" + (rowE1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtE1.SetRangeDataFormat("E" + (rowE1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtE1[rowE1, 0] = item1.有効 ?? "";
                        // The target line and target customer fields are strings here, so they are
                        // written directly, with null as empty, rather than through ToString as on
                        // other sheets.
                        shtE1[rowE1, 1] = item1.メールアドレス ?? "";
                        shtE1[rowE1, 2] = item1.文字コード ?? "";
                        shtE1[rowE1, 3] = item1.対象回線No ?? "";
                        shtE1[rowE1, 4] = item1.対象顧客ID ?? "";

                        // One row per address; with no addresses the sheet keeps only its header
                        // row.
                        rowE1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtE1);
                }

                // <<----- シート（通知先メールアドレス） ---------------------------------------------------------


                // ----- シート（通知先LINEアクセストークン） --------------------------------------------------------->>

                if (Chk_通知先LINEアクセストークン.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtF1 = book.CreateWorksheet("通知先LINEアクセストークン");

                    // データ行の開始位置
                    int rowF1 = 1;

                    // データソース
                    通知先LINEアクセストークン一覧 d = new 通知先LINEアクセストークン一覧();
                    // LINE tokens from a fresh list object, in four columns A to D.
                    IEnumerable<通知先LINEアクセストークン> query1 = d.d_通知先LINEアクセストークン.Select(x => x);

                    // データ行数確保
                    shtF1.SetRows(d.d_通知先LINEアクセストークン.Count + 10);

                    // 列のデータ型を再指定
                    shtF1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Four header cells, A1 to D1, matching the loop's columns 0 to 3.
                    shtF1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtF1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtF1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtF1["A1"] = "有効";
                    shtF1["B1"] = "アクセストークン";
                    shtF1["C1"] = "対象回線No";
                    shtF1["D1"] = "対象顧客ID";

                    // リストアイテムを行ループ
                    foreach (通知先LINEアクセストークン item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtF1.SetRangeDataFormat("A" + (rowF1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtF1.SetRangeDataFormat("B" + (rowF1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtF1.SetRangeDataFormat("C" + (rowF1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtF1.SetRangeDataFormat("D" + (rowF1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtF1[rowF1, 0] = item1.有効 ?? "";
                        shtF1[rowF1, 1] = item1.アクセストークン ?? "";
                        shtF1[rowF1, 2] = item1.対象回線No ?? "";
                        shtF1[rowF1, 3] = item1.対象顧客ID ?? "";

                        // After the last token the counter equals the item count plus 1, which is
                        // within the count plus 10 rows set above.
                        rowF1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtF1);
                }

                // <<----- シート（通知先LINEアクセストークン） ---------------------------------------------------------


                // ----- シート（電話番号検索サイト） --------------------------------------------------------->>

                if (Chk_電話番号検索サイト.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtG1 = book.CreateWorksheet("電話番号検索サイト");

                    // データ行の開始位置
                    int rowG1 = 1;

                    // データソース
                    電話番号検索サイト一覧 d = new 電話番号検索サイト一覧();
                    // Phone lookup sites from a fresh list object, in three columns: enabled flag,
                    // site name and URL.
                    IEnumerable<電話番号検索サイト> query1 = d.d_電話番号検索サイト.Select(x => x);

                    // データ行数確保
                    shtG1.SetRows(d.d_電話番号検索サイト.Count + 10);

                    // 列のデータ型を再指定
                    shtG1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Three header cells, A1 to C1, for the three fields written per site.
                    shtG1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtG1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtG1["A1"] = "有効";
                    shtG1["B1"] = "サイト名";
                    shtG1["C1"] = "URL";

                    // リストアイテムを行ループ
                    foreach (電話番号検索サイト item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtG1.SetRangeDataFormat("A" + (rowG1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtG1.SetRangeDataFormat("B" + (rowG1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtG1.SetRangeDataFormat("C" + (rowG1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtG1[rowG1, 0] = item1.有効 ?? "";
                        shtG1[rowG1, 1] = item1.サイト名 ?? "";
                        shtG1[rowG1, 2] = item1.URL ?? "";

                        rowG1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtG1);
                }

                // <<----- シート（電話番号検索サイト） ---------------------------------------------------------


                // ----- シート（メッセージ定義（メール用）） --------------------------------------------------------->>

                if (Chk_メッセージ定義_メール用.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtH1 = book.CreateWorksheet("メッセージ定義（メール用）");

                    // データ行の開始位置
                    int rowH1 = 1;

                    // 列のデータ型を再指定
                    shtH1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Mail message definitions come from the constructor's collection rather than
                    // a list object, so the sheet reflects what was loaded when the window opened,
                    // not the state at export time.
                    shtH1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtH1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtH1["A1"] = "件名";
                    shtH1["B1"] = "メッセージ";
                    shtH1["C1"] = "本文テキストフォーマット";

                    // リスト行数確認
                    if (d_メッセージ定義_メール用?.Count > 0)
                    {
                        // 列のデータ型を再指定
                        shtH1.SetRangeDataFormat("A" + (rowH1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        // The test is false both for an empty list and for a null one, so a failed
                        // start-up read still produces this sheet, with headers only.
                        shtH1.SetRangeDataFormat("B" + (rowH1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtH1.SetRangeDataFormat("C" + (rowH1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtH1[rowH1, 0] = d_メッセージ定義_メール用[0].件名 ?? "";
                        // Subject, message and body format come from element 0 only; a multi-line
                        // message is still assigned to one cell.
                        shtH1[rowH1, 1] = d_メッセージ定義_メール用[0].メッセージ ?? "";
                        shtH1[rowH1, 2] = d_メッセージ定義_メール用[0].本文テキストフォーマット ?? "";
                    }

                    // シートを追加
                    book.AddWorksheet(shtH1);
                }

                // <<----- シート（メッセージ定義（メール用）） ---------------------------------------------------------


                // ----- シート（メッセージ定義（LINE用）） --------------------------------------------------------->>

                if (Chk_メッセージ定義_LINE用.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtI1 = book.CreateWorksheet("メッセージ定義（LINE用）");

                    // データ行の開始位置
                    int rowI1 = 1;

                    // 列のデータ型を再指定
                    shtI1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtI1["A1"] = "メッセージ";

                    // リスト行数確認
                    if (d_メッセージ定義_LINE用?.Count > 0)
                    {
                        // 列のデータ型を再指定
                        shtI1.SetRangeDataFormat("A" + (rowI1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtI1[rowI1, 0] = d_メッセージ定義_LINE用[0].メッセージ ?? "";
                    }

                    // シートを追加
                    book.AddWorksheet(shtI1);
                }

                // <<----- シート（メッセージ定義（LINE用）） ---------------------------------------------------------


                // ----- シート（メッセージ定義（トースト用）） --------------------------------------------------------->>

                if (Chk_メッセージ定義_トースト用.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtJ1 = book.CreateWorksheet("メッセージ定義（トースト用）");

                    // データ行の開始位置
                    int rowJ1 = 1;

                    // 列のデータ型を再指定
                    shtJ1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Toast sheet: two text columns, title and message, filled from element 0 of
                    // the constructor's collection.
                    shtJ1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtJ1["A1"] = "タイトル";
                    shtJ1["B1"] = "メッセージ";

                    // リスト行数確認
                    if (d_メッセージ定義_トースト用?.Count > 0)
                    {
                        // 列のデータ型を再指定
                        shtJ1.SetRangeDataFormat("A" + (rowJ1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtJ1.SetRangeDataFormat("B" + (rowJ1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtJ1[rowJ1, 0] = d_メッセージ定義_トースト用[0].タイトル ?? "";
                        // Writes one row only; a null title or message gives an empty cell.
                        shtJ1[rowJ1, 1] = d_メッセージ定義_トースト用[0].メッセージ ?? "";
                    }

                    // シートを追加
                    book.AddWorksheet(shtJ1);
                }

                // <<----- シート（メッセージ定義（トースト用）） ---------------------------------------------------------


                // ----- シート（着信時URL呼出） --------------------------------------------------------->>

                if (Chk_着信時URL呼出.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtL1 = book.CreateWorksheet("着信時URL呼出");

                    // データ行の開始位置
                    int rowL1 = 1;

                    // データソース
                    着信時URL呼出一覧 d = new 着信時URL呼出一覧();
                    // URL call rules from a fresh list object, in four columns, with the count
                    // plus 10 rows reserved.
                    IEnumerable<着信時URL呼出> query1 = d.d_着信時URL呼出.Select(x => x);

                    // データ行数確保
                    shtL1.SetRows(d.d_着信時URL呼出.Count + 10);

                    // 列のデータ型を再指定
                    shtL1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Header-row Text formats for A1 to D1, the same four columns the loop fills.
                    shtL1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtL1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtL1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtL1["A1"] = "有効";
                    shtL1["B1"] = "着信TEL";
                    shtL1["C1"] = "相手TEL";
                    shtL1["D1"] = "呼出URL";

                    // リストアイテムを行ループ
                    foreach (着信時URL呼出 item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtL1.SetRangeDataFormat("A" + (rowL1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtL1.SetRangeDataFormat("B" + (rowL1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtL1.SetRangeDataFormat("C" + (rowL1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtL1.SetRangeDataFormat("D" + (rowL1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtL1[rowL1, 0] = item1.有効 ?? "";
                        // Incoming and caller numbers are written as text so leading zeros
                        // survive, which is why their cells get the Text format first.
                        shtL1[rowL1, 1] = item1.着信TEL ?? "";
                        shtL1[rowL1, 2] = item1.相手TEL ?? "";
                        shtL1[rowL1, 3] = item1.呼出URL ?? "";

                        rowL1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtL1);
                }

                // <<----- シート（着信時URL呼出） ---------------------------------------------------------


                // ----- シート（着信時コマンド呼出） --------------------------------------------------------->>

                if (Chk_着信時コマンド呼出.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtM1 = book.CreateWorksheet("着信時コマンド呼出");

                    // データ行の開始位置
                    int rowM1 = 1;

                    // データソース
                    着信時コマンド呼出一覧 d = new 着信時コマンド呼出一覧();
                    // Command call rules use the same layout as the URL sheet, with the command
                    // string in column D.
                    IEnumerable<着信時コマンド呼出> query1 = d.d_着信時コマンド呼出.Select(x => x);

                    // データ行数確保
                    shtM1.SetRows(d.d_着信時コマンド呼出.Count + 10);

                    // 列のデータ型を再指定
                    shtM1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtM1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtM1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtM1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtM1["A1"] = "有効";
                    shtM1["B1"] = "着信TEL";
                    shtM1["C1"] = "相手TEL";
                    shtM1["D1"] = "呼出コマンド";

                    // リストアイテムを行ループ
                    foreach (着信時コマンド呼出 item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtM1.SetRangeDataFormat("A" + (rowM1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtM1.SetRangeDataFormat("B" + (rowM1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtM1.SetRangeDataFormat("C" + (rowM1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtM1.SetRangeDataFormat("D" + (rowM1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtM1[rowM1, 0] = item1.有効 ?? "";
                        shtM1[rowM1, 1] = item1.着信TEL ?? "";
                        shtM1[rowM1, 2] = item1.相手TEL ?? "";
                        shtM1[rowM1, 3] = item1.呼出コマンド ?? "";

                        // The counter starts at 1, so the first command lands on row 2 under the
                        // header.
                        rowM1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtM1);
                }

                // <<----- シート（着信時コマンド呼出） ---------------------------------------------------------


                // ----- シート（ユーザー管理） --------------------------------------------------------->>

                if (Chk_ユーザー管理.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtN1 = book.CreateWorksheet("ユーザー管理");

                    // データ行の開始位置
                    int rowN1 = 1;

                    // データソース
                    ユーザー管理一覧 d = new ユーザー管理一覧();
                    // User records from a fresh list object, in five columns; the last two are the
                    // display and registration flags as held.
                    IEnumerable<ユーザー管理> query1 = d.d_ユーザー管理.Select(x => x);

                    // データ行数確保
                    shtN1.SetRows(d.d_ユーザー管理.Count + 10);

                    // 列のデータ型を再指定
                    shtN1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtN1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtN1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtN1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtN1.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtN1["A1"] = "ユーザー名";
                    shtN1["B1"] = "パスワード";
                    shtN1["C1"] = "属性";
                    shtN1["D1"] = "画面表示NG";
                    shtN1["E1"] = "登録NG";

                    // リストアイテムを行ループ
                    foreach (ユーザー管理 item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtN1.SetRangeDataFormat("A" + (rowN1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtN1.SetRangeDataFormat("B" + (rowN1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtN1.SetRangeDataFormat("C" + (rowN1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtN1.SetRangeDataFormat("D" + (rowN1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtN1.SetRangeDataFormat("E" + (rowN1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtN1[rowN1, 0] = item1.ユーザー名 ?? "";
                        shtN1[rowN1, 1] = item1.パスワード ?? "";
                        shtN1[rowN1, 2] = item1.属性 ?? "";
                        shtN1[rowN1, 3] = item1.画面表示NG ?? "";
                        shtN1[rowN1, 4] = item1.登録NG ?? "";

                        rowN1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtN1);
                }

                // <<----- シート（ユーザー管理） ---------------------------------------------------------


                // ----- シート（データバックアップ） --------------------------------------------------------->>

                if (Chk_データバックアップ.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtN2 = book.CreateWorksheet("データバックアップ");

                    // データ行の開始位置
                    int rowN2 = 1;

                    // 列のデータ型を再指定
                    shtN2.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    // Backup settings use the constructor's collection, like the other
                    // single-record sheets, with five columns A to E.
                    shtN2.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtN2.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtN2.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtN2.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtN2[0, 0] = "バックアップモード";
                    // The indexer headers [0, c] correspond to A1 to E1.
                    shtN2[0, 1] = "手動バックアップ先パス";
                    shtN2[0, 2] = "自動バックアップ先フォルダパス";
                    shtN2[0, 3] = "バックアップ曜日";
                    shtN2[0, 4] = "バックアップ開始時刻";

                    // リスト行数確認
                    if (d_データバックアップ?.Count > 0)
                    {
                        // 列のデータ型を再指定
                        shtN2.SetRangeDataFormat("A" + (rowN2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        // Row-2 formats and values are written only when the collection has at
                        // least one element.
                        shtN2.SetRangeDataFormat("B" + (rowN2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtN2.SetRangeDataFormat("C" + (rowN2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtN2.SetRangeDataFormat("D" + (rowN2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtN2.SetRangeDataFormat("E" + (rowN2 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtN2[rowN2, 0] = d_データバックアップ[0].バックアップモード ?? "";
                        // Each of the five settings values goes to its own cell in row 2, with
                        // null written as empty.
                        shtN2[rowN2, 1] = d_データバックアップ[0].手動バックアップ先パス ?? "";
                        shtN2[rowN2, 2] = d_データバックアップ[0].自動バックアップ先フォルダパス ?? "";
                        shtN2[rowN2, 3] = d_データバックアップ[0].バックアップ曜日 ?? "";
                        shtN2[rowN2, 4] = d_データバックアップ[0].バックアップ開始時刻 ?? "";
                    }

                    // シートを追加
                    book.AddWorksheet(shtN2);
                }

                // <<----- シート（データバックアップ） ---------------------------------------------------------


                // ----- シート（オンラインアクティベーション） --------------------------------------------------------->>

                if (Chk_オンラインアクティベーション.IsChecked == true)
                {
                    // シートを作成
                    unvell.ReoGrid.Worksheet shtO1 = book.CreateWorksheet("オンラインアクティベーション");

                    // データ行の開始位置
                    int rowO1 = 1;

                    // データソース
                    オンラインアクティベーション一覧 d = new オンラインアクティベーション一覧();
                    // Activation records from a fresh list object; this is the widest of the
                    // smaller sheets, with twelve columns A to L.
                    IEnumerable<オンラインアクティベーション> query1 = d.d_オンラインアクティベーション.Select(x => x);

                    // データ行数確保
                    shtO1.SetRows(d.d_オンラインアクティベーション.Count + 10);

                    // 列のデータ型を再指定
                    shtO1.SetRangeDataFormat("A1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("B1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("C1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("D1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("E1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("F1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("G1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("H1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("I1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("J1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("K1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                    shtO1.SetRangeDataFormat("L1", unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                    // EXCELに行方向の見出しを作る
                    shtO1["A1"] = "クライアント名";
                    shtO1["B1"] = "ライセンスコード";
                    shtO1["C1"] = "状態";
                    shtO1["D1"] = "詳細";
                    shtO1["E1"] = "オプション1";
                    shtO1["F1"] = "オプション2";
                    shtO1["G1"] = "オプション3";
                    shtO1["H1"] = "オプション4";
                    shtO1["I1"] = "オプション5";
                    shtO1["J1"] = "ハッシュ値";
                    shtO1["K1"] = "最終マイグレーション日時";
                    shtO1["L1"] = "データ更新日時";

                    // リストアイテムを行ループ
                    foreach (オンラインアクティベーション item1 in query1)
                    {

                        // 列のデータ型を再指定
                        shtO1.SetRangeDataFormat("A" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("B" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("C" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("D" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("E" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("F" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("G" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("H" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("I" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("J" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("K" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);
                        shtO1.SetRangeDataFormat("L" + (rowO1 + 1).ToString(), unvell.ReoGrid.DataFormat.CellDataFormatFlag.Text, null);

                        // EXCELにデータ行を作る
                        shtO1[rowO1, 0] = item1.クライアント名 ?? "";
                        // Columns follow the twelve headers: client, license code, state, detail,
                        // five option fields, hash value and two date fields.
                        shtO1[rowO1, 1] = item1.ライセンスコード ?? "";
                        shtO1[rowO1, 2] = item1.状態 ?? "";
                        shtO1[rowO1, 3] = item1.詳細 ?? "";
                        shtO1[rowO1, 4] = item1.オプション1 ?? "";
                        shtO1[rowO1, 5] = item1.オプション2 ?? "";
                        shtO1[rowO1, 6] = item1.オプション3 ?? "";
                        shtO1[rowO1, 7] = item1.オプション4 ?? "";
                        shtO1[rowO1, 8] = item1.オプション5 ?? "";
                        shtO1[rowO1, 9] = item1.ハッシュ値 ?? "";
                        shtO1[rowO1, 10] = item1.最終マイグレーション日時 ?? "";
                        shtO1[rowO1, 11] = item1.データ更新日時 ?? "";

                        // The loop ends with the counter at the item count plus 1; SetRows left
                        // nine further empty rows after that.
                        rowO1 += 1;
                    }

                    // シートを追加
                    book.AddWorksheet(shtO1);
                }

                // <<----- シート（オンラインアクティベーション） ---------------------------------------------------------


                // EXCEL出力
                if (book.Worksheets.Count > 0)
                {
                    // Worksheets.Count is above 0 whenever any category box was ticked, because
                    // each ticked section adds its sheet even with no data rows. Save writes the
                    // Excel 2007 xlsx format to the chosen path.
                    book.Save(_path, unvell.ReoGrid.IO.FileFormat.Excel2007);
                    // True only after Save returns; the caller then closes the window.
                    ret = true;
                }

            }
            catch (Exception ex)
            {
                // Errors from any sheet or from Save are shown here and not rethrown. The caller
                // sees false and shows its no-data message as well, and sheets built before the
                // failure are discarded with the book.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Also returns false after the error box when an exception occurred, so callers need
            // no try block of their own for this method.
            return ret;

        }

        // チェックボックスをすべてチェックする
        private void Tgl_すべてにチェックを付ける_Checked(object sender, RoutedEventArgs e)
        {
            // Ticks all sixteen category boxes, one for each sheet section in Output_Data. A
            // category added there needs a matching line here and in the Unchecked handler.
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
                // Any exception is shown, and the boxes already set stay ticked.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // チェックボックスをすべてチェックしない
        private void Tgl_すべてにチェックを付ける_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears all sixteen boxes. Because it runs on every uncheck of the toggle, any
            // individual ticks made before are lost.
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
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        #region ウィンドウのサイズと座標を復元
        // ウィンドウクローズ時の処理
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Bounds are saved before base.OnClosing, so they are written even if a Closing
            // handler cancels the close.
            try
            {
                SaveWindowBounds();
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                // SaveWindowBounds catches its own errors, so this handler mainly covers
                // exceptions from base.OnClosing and its Closing subscribers.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //ウィンドウの位置とサイズを設定ファイルに保存する
        private void SaveWindowBounds()
        {
            try
            {

                // Writes to the shared Default instance, so Save also persists any other setting
                // changed elsewhere in the program.
                Properties.Settings settings = Properties.Settings.Default;
                // The maximized flag is stored separately from the four bounds values;
                // RecoverWindowBounds applies it last.
                settings.EXCELデータ出力_WindowMaximized = (WindowState == WindowState.Maximized);
                // Left, Top, Width and Height are taken from the window's current state, in
                // device-independent units.
                settings.EXCELデータ出力_WindowLeft = Left;
                settings.EXCELデータ出力_WindowTop = Top;
                settings.EXCELデータ出力_WindowWidth = Width;
                settings.EXCELデータ出力_WindowHeight = Height;
                // Save writes the user-scoped settings to disk; without it, the values would last
                // only for this process.
                settings.Save();

            }
            catch (Exception ex)
            {
                // A failed save is reported but does not stop the window from closing, because the
                // exception stays inside this method.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //ウィンドウの位置とサイズを設定ファイルから復元する
        private void RecoverWindowBounds()
        {
            // Runs from the constructor after InitializeComponent. Each saved value is checked on
            // its own, so a partly off-screen or oversized saved state falls back to the window's
            // defaults one value at a time.
            try
            {

                Properties.Settings settings = Properties.Settings.Default;

                //前回の位置とサイズが保存されていない時は、画面中央に表示する
                if (settings.EXCELデータ出力_WindowMaximized == false &&
                    settings.EXCELデータ出力_WindowLeft == -1 &&
                    settings.EXCELデータ出力_WindowTop == -1 &&
                    settings.EXCELデータ出力_WindowWidth == -1 &&
                    settings.EXCELデータ出力_WindowHeight == -1)
                {
                    // All four bounds at -1 with maximized off marks the never-saved state, and
                    // centering happens only then. The checks below then reject every -1, so
                    // nothing else is applied.
                    WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // Left is restored only if it is at least 0 and the saved left plus saved width
                // ends before the virtual screen's right edge. With a virtual width of 1920, Left
                // 1500 plus Width 600 gives 2100, so the saved Left is ignored.
                if (settings.EXCELデータ出力_WindowLeft >= 0 &&
                    settings.EXCELデータ出力_WindowLeft + settings.EXCELデータ出力_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    Left = settings.EXCELデータ出力_WindowLeft;
                }
                // The same rule applies vertically, using the saved top plus saved height against
                // the virtual screen height.
                if (settings.EXCELデータ出力_WindowTop >= 0 &&
                    settings.EXCELデータ出力_WindowTop + settings.EXCELデータ出力_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    Top = settings.EXCELデータ出力_WindowTop;
                }
                // Width must be positive and no wider than the primary work area. A saved 2500 on
                // a 1920-wide work area keeps the default width, and the -1 placeholder fails the
                // > 0 test.
                if (settings.EXCELデータ出力_WindowWidth > 0 &&
                    settings.EXCELデータ出力_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    Width = settings.EXCELデータ出力_WindowWidth;
                }
                // Height follows the same rule against the work area height, which excludes the
                // taskbar.
                if (settings.EXCELデータ出力_WindowHeight > 0 &&
                    settings.EXCELデータ出力_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    Height = settings.EXCELデータ出力_WindowHeight;
                }
                // Maximizing after the bounds are set means the restored bounds are the size the
                // window returns to when un-maximized.
                if (settings.EXCELデータ出力_WindowMaximized)
                {
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading settings is shown, and the values not yet applied keep
                // the window's defaults.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion


    }
}
