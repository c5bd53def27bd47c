/*
 * Loads one backup-settings record from a WCF service into this window's radio buttons,
 * checkboxes, text boxes and time picker, and on confirmation sends the edited record back. The
 * constructor creates a client, calls データバックアップ with null, fills the controls from the first
 * returned element and closes the client. Btn_Run_Click then builds a fresh client and sends a
 * one-element collection with ID 1. When the reply is empty and the mode is "手動", it streams the
 * server's database file to the local path through DownloadFileTo. The two Checked handlers switch
 * which inputs are enabled, and window bounds are restored from Settings at construction and saved
 * on closing; _client is shared by both service paths, but each creates it and resets it to null.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.ServiceModel;

using WpfSmartConnect.Properties;
using WpfSmartConnect.ServiceReference2;
using Newtonsoft.Json;
using MahApps.Metro.Controls.Dialogs;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace WpfSmartConnect
{
    /// <summary>
    /// Frm_データバックアップ.xaml の相互作用ロジック
    /// </summary>
    public partial class Frm_データバックアップ : MahApps.Metro.Controls.MetroWindow
    {
        //>>>Service関係
        private SCS_ServiceClient _client;
        //<<<Service関係

        //>>>プロパティ
        ObservableCollection<データバックアップ> d_データバックアップ;
        //<<<プロパティ

        //---------------------------------------------------------------------
        // Frm_データバックアップ
        //---------------------------------------------------------------------
        public Frm_データバックアップ()
        {
            // No exception escapes, so construction completes even when loading fails, keeping
            // whatever controls were filled before the throw.
            try
            {
                InitializeComponent();

                // Only SvrAddr is read from this instance; RecoverWindowBounds reads
                // Settings.Default on its own.
                Settings settings = Settings.Default;

                //ウィンドウ位置を復元
                RecoverWindowBounds();

                //SCSとの通信に必要なインスタンスを作成
                _client = new SCS_ServiceClient();

                //サーバーを指定
                _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                //データバックアップ情報を取得
                string result = _client.データバックアップ(null);
                // Called with null here, the operation returns a JSON array that becomes the
                // collection; Btn_Run_Click calls the same operation with a serialized collection
                // and reads the reply as an error text instead.
                d_データバックアップ = JsonConvert.DeserializeObject<ObservableCollection<データバックアップ>>(result);

                // With an empty array the radio buttons and checkboxes keep their XAML state and
                // only the three text fields are blanked.
                if (d_データバックアップ.Count > 0)
                {
                    //編集
                    switch (d_データバックアップ[0].バックアップモード)
                    {
                        // Mode values must match these literals exactly, the same two that
                        // Btn_Run_Click writes back. Setting IsChecked raises the matching Checked
                        // handler, so loading also sets which inputs are enabled; the default case
                        // unchecks both and so raises neither handler.
                        case "手動":
                            Rbtn_手動でバックアップ.IsChecked = true;
                            break;
                        case "自動":
                            Rbtn_自動でバックアップ.IsChecked = true;
                            break;
                        default:
                            Rbtn_手動でバックアップ.IsChecked = false;
                            Rbtn_自動でバックアップ.IsChecked = false;
                            break;
                    }
                    Txt_バックアップ先ファイルパス.Text = d_データバックアップ[0].手動バックアップ先パス;
                    Txt_バックアップ先フォルダパス.Text = d_データバックアップ[0].自動バックアップ先フォルダパス;

                    // The weekday field is a string of single characters tested with IndexOf, so
                    // order is irrelevant: "月水金" checks 月, 水 and 金 and clears the other four. A
                    // null field leaves all seven checkboxes as they were.
                    if (d_データバックアップ[0].バックアップ曜日 != null)
                    {
                        if (d_データバックアップ[0].バックアップ曜日.IndexOf("日") >= 0)
                        {
                            Chk_日.IsChecked = true;
                        }
                        else
                        {
                            Chk_日.IsChecked = false;
                        }

                        if (d_データバックアップ[0].バックアップ曜日.IndexOf("月") >= 0)
                        {
                            Chk_月.IsChecked = true;
                        }
                        else
                        {
                            Chk_月.IsChecked = false;
                        }

                        if (d_データバックアップ[0].バックアップ曜日.IndexOf("火") >= 0)
                        {
                            Chk_火.IsChecked = true;
                        }
                        else
                        {
                            Chk_火.IsChecked = false;
                        }

                        if (d_データバックアップ[0].バックアップ曜日.IndexOf("水") >= 0)
                        {
                            Chk_水.IsChecked = true;
                        }
                        else
                        {
                            Chk_水.IsChecked = false;
                        }

                        if (d_データバックアップ[0].バックアップ曜日.IndexOf("木") >= 0)
                        {
                            Chk_木.IsChecked = true;
                        }
                        else
                        {
                            Chk_木.IsChecked = false;
                        }

                        if (d_データバックアップ[0].バックアップ曜日.IndexOf("金") >= 0)
                        {
                            Chk_金.IsChecked = true;
                        }
                        else
                        {
                            Chk_金.IsChecked = false;
                        }

                        if (d_データバックアップ[0].バックアップ曜日.IndexOf("土") >= 0)
                        {
                            Chk_土.IsChecked = true;
                        }
                        else
                        {
                            Chk_土.IsChecked = false;
                        }
                    }

                    // The stored start-time string is assigned to the picker's Text without any
                    // parsing here.
                    Ptp_バックアップ開始時刻.Text = d_データバックアップ[0].バックアップ開始時刻;
                }
                else
                {
                    Txt_バックアップ先ファイルパス.Text = "";
                    Txt_バックアップ先フォルダパス.Text = "";
                    Ptp_バックアップ開始時刻.Text = "";
                }

                //後始末
                if (_client != null) { _client.Close(); _client = null; }

            }
            catch (FaultException)
            {
                // FaultException derives from CommunicationException, so its catch must stay above
                // the CommunicationException one or it would never be reached; TimeoutException is
                // caught separately.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
                   "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //後始末
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (TimeoutException)
            {
                // Abort is called before Close so a faulted channel is torn down without
                // attempting the graceful close it cannot complete.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //後始末
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (CommunicationException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //後始末
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //後始末
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }

        }

        //---------------------------------------------------------------------
        // Btn_Cancel_Click
        //---------------------------------------------------------------------
        //キャンセルボタンを押したとき
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Close goes through OnClosing, so cancelling also saves the window bounds.
            this.Close();
        }

        //---------------------------------------------------------------------
        // Btn_Run_Click
        //---------------------------------------------------------------------
        private async void Btn_Run_Click(object sender, RoutedEventArgs e)
        {
            // Because this is async void, only this try/catch stands between an exception and the
            // dispatcher; exceptions after each await resume inside it and are still caught.
            try
            {
                // Answering negative skips everything inside the if, and only the final cleanup
                // runs, finding _client normally already null from the constructor.
                var result = await DialogManager.ShowMessageAsync(this, this.Title,
                    "この内容でデータバックアップを実行してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative);

                if (result == MessageDialogResult.Affirmative)
                {
                    // The wait cursor is restored after the if-branch or in a catch; the paths
                    // that call Close still fall through to that reset.
                    this.Cursor = Cursors.Wait;


                    Settings settings = Settings.Default;

                    //SCSとの通信に必要なインスタンスを作成
                    _client = new SCS_ServiceClient();

                    //サーバーを指定
                    _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    // The ID is fixed at 1, so the single record is always written under that ID,
                    // whatever the constructor loaded.
                    long _id = 1L;
                    string _backup_mode = "";
                    string _backup_week = "";
                    string _backup_time = "";
                    string _manual_backup_path = "";
                    string _auto_backup_folderPath = "";

                    // With neither radio checked the mode is sent as an empty string, and the
                    // branch below then treats it like "自動": no download, window closes.
                    if (Rbtn_手動でバックアップ.IsChecked == true)
                    { _backup_mode = "手動"; }
                    if (Rbtn_自動でバックアップ.IsChecked == true)
                    { _backup_mode = "自動"; }

                    // Characters are appended from 日 to 土, so checking 月 and 金 sends "月金", the
                    // format the constructor reads back; no checks sends an empty string.
                    if (Chk_日.IsChecked == true)
                    { _backup_week = _backup_week + "日"; }

                    if (Chk_月.IsChecked == true)
                    { _backup_week = _backup_week + "月"; }

                    if (Chk_火.IsChecked == true)
                    { _backup_week = _backup_week + "火"; }

                    if (Chk_水.IsChecked == true)
                    { _backup_week = _backup_week + "水"; }

                    if (Chk_木.IsChecked == true)
                    { _backup_week = _backup_week + "木"; }

                    if (Chk_金.IsChecked == true)
                    { _backup_week = _backup_week + "金"; }

                    if (Chk_土.IsChecked == true)
                    { _backup_week = _backup_week + "土"; }

                    // All three values are sent even when their controls are disabled, so fields
                    // of the unselected mode keep and resend whatever text they hold.
                    _backup_time = Ptp_バックアップ開始時刻.Text;
                    _manual_backup_path = Txt_バックアップ先ファイルパス.Text;
                    _auto_backup_folderPath = Txt_バックアップ先フォルダパス.Text;

                    // Sent as a JSON array, the same shape the constructor deserializes on load.
                    ObservableCollection<データバックアップ> tbl = new ObservableCollection<データバックアップ>{
                        new データバックアップ {
                            ID = _id,
                            バックアップモード = _backup_mode,
                            バックアップ曜日 = _backup_week,
                            バックアップ開始時刻 = _backup_time,
                            手動バックアップ先パス = _manual_backup_path,
                            自動バックアップ先フォルダパス = _auto_backup_folderPath
                        }
                    };

                    // A null or empty reply is taken as success; any other text is shown to the
                    // user as the service's message and the window stays open.
                    string ret = _client.データバックアップ(JsonConvert.SerializeObject(tbl));

                    if (String.IsNullOrEmpty(ret))
                    {
                        // Only "手動" copies the database to this machine; saving an "自動" setting
                        // just closes the window.
                        if (_backup_mode == "手動")
                        {
                            // A missing folder is not created; the user is told and the window
                            // stays open. Btn_検索 turns off the dialog's own overwrite prompt, so
                            // the confirmation below is the only overwrite question.
                            if (Directory.Exists(Path.GetDirectoryName(_manual_backup_path)))
                            {
                                //ファイルの存在をチェックする
                                if (System.IO.File.Exists(_manual_backup_path))
                                {
                                    //ファイルが存在しているときは確認メッセージ
                                    var kakunin = await DialogManager.ShowMessageAsync(this, this.Title,
                                        "既にファイルが存在しています。\r\n上書きしてもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative);

                                    // Declining the overwrite returns early, so the cursor must be
                                    // reset and the client closed here, as the cleanup after the if
                                    // block is skipped.
                                    if (kakunin != MessageDialogResult.Affirmative)
                                    {
                                        this.Cursor = Cursors.Arrow;
                                        if (_client != null) { _client.Close(); _client = null; }
                                        return;
                                    }
                                }

                                // サーバーからファイルのストリームを取得
                                Stream stm = _client.GetStream("cti_scs.db");

                                // ダウンロード
                                bool _saved = DownloadFileTo(stm, _manual_backup_path);
                                // Close and Dispose run whether or not the write succeeded, since
                                // DownloadFileTo reports its own errors and returns false rather
                                // than throwing.
                                stm.Close();
                                stm.Dispose();

                                if (_saved) this.Close();
                            }
                            else
                            {
                                // The wait cursor remains while this message is awaited and is
                                // reset after the branch.
                                await DialogManager.ShowMessageAsync(this, this.Title,
                                    "出力先フォルダが存在しません。", MessageDialogStyle.Affirmative);
                            }
                        }
                        else
                        {
                            // Close returns and the handler continues, so the cursor reset and
                            // client cleanup below still run after the window has closed.
                            this.Close();
                        }
                    }
                    else
                    {
                        // The reply text is shown verbatim, and neither a download nor a close
                        // follows.
                        await DialogManager.ShowMessageAsync(this, this.Title,
                           ret, MessageDialogStyle.Affirmative);
                    }

                    this.Cursor = Cursors.Arrow;
                }

                //後始末
                if (_client != null) { _client.Close(); _client = null; }
            }
            catch (FaultException)
            {
                // Each catch restores the cursor first because the throw skipped the normal reset;
                // catch order follows the same base-class rule as in the constructor.
                this.Cursor = Cursors.Arrow;

                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
                   "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //後始末
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (TimeoutException)
            {
                this.Cursor = Cursors.Arrow;

                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //後始末
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (CommunicationException)
            {
                this.Cursor = Cursors.Arrow;

                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                    "光CTI-SCS通信障害", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //後始末
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
            catch (Exception ex)
            {
                // Exceptions outside the service types, such as from the path checks or the
                // MahApps dialogs, are reported with their message only.
                this.Cursor = Cursors.Arrow;

                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //後始末
                if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
            }
        }

        //---------------------------------------------------------------------
        // DownloadFileTo
        //    サービスからのデータストリームを格納する
        //
        //    引数
        //    stm: データストリーム
        //    fileName: 保存先
        //    戻り値: 書けたとき true
        //---------------------------------------------------------------------
        public bool DownloadFileTo(Stream stm, string fileName)
        {
            // Copies the stream in 1024-byte chunks until Read returns 0; a 2500-byte stream is
            // written as 1024, 1024 and 452 bytes. FileMode.Create truncates an existing file, so
            // any overwrite question has to be settled before calling.
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    int readSize;
                    byte[] buffer = new byte[1024];

                    while ((readSize = stm.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Only readSize bytes are written, because Read may fill less than the
                        // buffer, and not only on the last chunk.
                        fs.Write(buffer, 0, readSize);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are shown here and not rethrown; the caller still closes the stream but
                // keeps the window open when the file was not written.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //---------------------------------------------------------------------
        // Btn_検索_Click
        //---------------------------------------------------------------------
        private void Btn_検索_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog only picks a path into the text box; nothing is written until
                // Btn_Run_Click.
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = "SQLite database files (*.db;*.sqlite;*.sqlite3;*.db3)|*.db;*.sqlite;*.sqlite3;*.db3|All files (*.*)|*.*";

                // The overwrite check is left to Btn_Run_Click, which asks when the file is
                // actually saved.
                sfd.OverwritePrompt = false;

                // A default name is suggested only when the box is empty; a non-empty box is not
                // passed to the dialog, which then opens with no preset name.
                if (string.IsNullOrEmpty(Txt_バックアップ先ファイルパス.Text))
                {
                    sfd.FileName = "cti_scs.db";
                }

                // ShowDialog returns bool?, so cancelling gives false and the text box keeps its
                // old value.
                if (sfd.ShowDialog() == true)
                {
                    Txt_バックアップ先ファイルパス.Text = sfd.FileName;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        //---------------------------------------------------------------------
        //バックアップ種別「手動でバックアップ」を押下
        //---------------------------------------------------------------------
        private void Rbtn_手動でバックアップ_Checked(object sender, RoutedEventArgs e)
        {
            // Each Checked handler sets the same controls to opposite values, so no Unchecked
            // handler is needed; switching the radio always leaves the set for the chosen mode
            // enabled.
            try
            {
                //ラジオボタン「手動でバックアップ」に切り替えた場合、
                //その他の項目を必要に応じて入力不可能に変更する。
                Txt_バックアップ先ファイルパス.IsEnabled = true;

                Btn_検索.IsEnabled = true;

                Txt_バックアップ先フォルダパス.IsEnabled = false;

                Chk_日.IsEnabled = false;
                Chk_月.IsEnabled = false;
                Chk_火.IsEnabled = false;
                Chk_水.IsEnabled = false;
                Chk_木.IsEnabled = false;
                Chk_金.IsEnabled = false;
                Chk_土.IsEnabled = false;

                Ptp_バックアップ開始時刻.IsEnabled = false;

                Lbl_バックアップ先ファイルパス.IsEnabled = true;

                Lbl_バックアップ先フォルダパス.IsEnabled = false;

                Lbl_バックアップ開始時刻.IsEnabled = false;

                Lbl_バックアップ曜日.IsEnabled = false;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //---------------------------------------------------------------------
        //バックアップ種別「自動でバックアップ」を押下
        //---------------------------------------------------------------------
        private void Rbtn_自動でバックアップ_Checked(object sender, RoutedEventArgs e)
        {

            // Mirror of the "手動" handler: every control it disables is enabled here, and the other
            // way round.
            try
            {
                //ラジオボタン「自動でバックアップ」に切り替えた場合、
                //その他の項目を入力可能に変更する
                Txt_バックアップ先ファイルパス.IsEnabled = false;

                Btn_検索.IsEnabled = false;

                Txt_バックアップ先フォルダパス.IsEnabled = true;

                Chk_日.IsEnabled = true;
                Chk_月.IsEnabled = true;
                Chk_火.IsEnabled = true;
                Chk_水.IsEnabled = true;
                Chk_木.IsEnabled = true;
                Chk_金.IsEnabled = true;
                Chk_土.IsEnabled = true;

                Ptp_バックアップ開始時刻.IsEnabled = true;

                Lbl_バックアップ先ファイルパス.IsEnabled = false;

                Lbl_バックアップ先フォルダパス.IsEnabled = true;

                Lbl_バックアップ開始時刻.IsEnabled = true;

                Lbl_バックアップ曜日.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //---------------------------------------------------------------------
        //このウィンドウが閉じられる前に発生します。
        //---------------------------------------------------------------------
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Bounds are saved before base.OnClosing raises the Closing event, so they are stored
            // even if a handler cancels the close; an exception is only reported and does not stop
            // the window from closing.
            try
            {
                //ウィンドウの位置を保存
                SaveWindowBounds();

                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //---------------------------------------------------------------------
        // ウィンドウ位置を保存
        //---------------------------------------------------------------------
        private void SaveWindowBounds()
        {
            try
            {
                // Values are stored as they are, even negative or off-screen; RecoverWindowBounds
                // decides which ones are usable, and Save persists them for the next opening.
                var settings = Settings.Default;
                settings.データバックアップ_WindowMaximized = (this.WindowState == WindowState.Maximized);
                settings.データバックアップ_WindowLeft = this.Left;
                settings.データバックアップ_WindowTop = this.Top;
                settings.データバックアップ_WindowWidth = this.Width;
                settings.データバックアップ_WindowHeight = this.Height;
                settings.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //---------------------------------------------------------------------
        // ウィンドウ位置を復元
        //---------------------------------------------------------------------
        private void RecoverWindowBounds()
        {
            try
            {
                var settings = Settings.Default;

                // Centering applies only when all four values hold the -1 sentinel and maximized
                // is false; it takes effect because this runs from the constructor before the
                // window is shown.
                if (settings.データバックアップ_WindowMaximized == false &&
                    settings.データバックアップ_WindowLeft == -1 && settings.データバックアップ_WindowTop == -1 &&
                    settings.データバックアップ_WindowWidth == -1 && settings.データバックアップ_WindowHeight == -1)
                {
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // Each value is checked on its own. Position uses the virtual screen and the saved
                // size, so Left 1500 with Width 600 on a 1920-wide virtual screen gives 2100,
                // which is not below 1920, and Left stays unset while Width may still apply.
                if (settings.データバックアップ_WindowLeft >= 0 &&
                    settings.データバックアップ_WindowLeft + settings.データバックアップ_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    this.Left = settings.データバックアップ_WindowLeft;
                }

                if (settings.データバックアップ_WindowTop >= 0 &&
                    settings.データバックアップ_WindowTop + settings.データバックアップ_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    this.Top = settings.データバックアップ_WindowTop;
                }

                // Size is checked against the primary work area, not the virtual screen, so a
                // width that fits across monitors but exceeds the work area is dropped.
                if (settings.データバックアップ_WindowWidth > 0 &&
                    settings.データバックアップ_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = settings.データバックアップ_WindowWidth;
                }

                if (settings.データバックアップ_WindowHeight > 0 &&
                    settings.データバックアップ_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    this.Height = settings.データバックアップ_WindowHeight;
                }

                // Maximizing comes last so the bounds set above become the window's normal-state
                // bounds.
                if (settings.データバックアップ_WindowMaximized)
                {
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
