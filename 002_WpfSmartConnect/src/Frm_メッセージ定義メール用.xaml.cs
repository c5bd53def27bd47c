/*
 * Edits a single mail message definition made of a subject, a body text format and a body, loaded
 * from and saved to a WCF service whose address comes from user settings. The constructor restores
 * the window bounds, turns the register button on or off from a settings string, fetches the
 * definition as JSON and fills the three fields from its first row. Thirty insert buttons put a
 * {{...}} placeholder at the caret of whichever field active_text names; the GotFocus and
 * LostFocus handlers set or clear that field. On register, a confirmed edit is sent back as a
 * one-row JSON collection with ID 1, and closing the window saves its bounds to settings.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using WpfSmartConnect.ServiceReference2;

namespace WpfSmartConnect
{
    /// <summary>
    /// Frm_メッセージ定義メール用.xaml の相互作用ロジック
    /// </summary>
    public partial class Frm_メッセージ定義メール用
    {
        /// <summary>
        /// Holds the one service client in use at a time. The constructor makes it and
        /// Btn_Regist_Click makes it again for each save. Every path sets it back to null after
        /// closing it, so the null checks in the catch blocks skip cleanup once the client has
        /// already been released.
        /// </summary>
        private SCS_ServiceClient _client;

        #region ==================================== クラススコープ変数 ====================================
        /// <summary>
        /// Get-only property, so it can be assigned only in the constructor, where it receives the
        /// deserialized service reply. It stays null if the fetch throws before that assignment.
        /// Registering builds its own new collection and does not read this one.
        /// </summary>
        ObservableCollection<メッセージ定義_メール用> d_メッセージ定義_メール用 { get; }

        //テキスト位置を覚えておくフラグ
        private int active_text = 0;

        #endregion

        #region ==================================== クラス初期化 ====================================

        /// <summary>
        /// Builds the window and loads the stored definition in one pass. The whole body is wrapped
        /// in try/catch and nothing is rethrown, so the window is still created when loading fails;
        /// the user sees a message box and the fields keep whatever the markup gave them.
        /// </summary>
        public Frm_メッセージ定義メール用()
        {
            // Restoring the bounds runs after InitializeComponent, so the stored position and size
            // override any values set in markup. It catches its own errors, so a bad setting does
            // not stop the service load that follows.
            try
            {
                //コンポーネントの初期化
                InitializeComponent();

                //ウィンドウの表示位置を復元する
                RecoverWindowBounds();

                //変数の定義
                Properties.Settings settings = Properties.Settings.Default;

                // The register button is disabled when the 登録NG setting contains the substring
                // "詳細設定" anywhere in it. Otherwise it is enabled. A null setting would throw at
                // IndexOf and land in the last catch before any service call, with _client still
                // null.
                if(settings.登録NG.IndexOf("詳細設定") >= 0)
                {
                    // Only the button is disabled. The fields stay editable, so the user can
                    // change text but cannot send it.
                    this.Btn_Regist.IsEnabled = false;
                }
                else
                {
                    // Set explicitly so the markup default does not decide the state.
                    this.Btn_Regist.IsEnabled = true;
                }

                // The client is opened only for this read and closed again at the end of the try.
                // Nothing stays connected while the window is open.
                _client = new SCS_ServiceClient();
                // The endpoint is rebuilt from SvrAddr each time a client is made, here and in
                // Btn_Regist_Click. A changed server address in settings therefore takes effect on
                // the next open or save, without a restart.
                _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // Passing null is how this code asks for the stored definition. The same service
                // operation is called with serialized JSON when saving. The reply here is a JSON
                // array of rows.
                var t_result = _client.メッセージ定義_メール用(null);

                // Newtonsoft maps the JSON array onto the collection. If the reply is the JSON
                // literal null, the result is null and the Count check on the next line throws,
                // which is handled by the general catch.
                this.d_メッセージ定義_メール用 = JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_メール用>>(t_result);

                // Only row 0 is used. With two or more rows, the rest are ignored. With zero rows,
                // the fields are cleared instead.
                if (this.d_メッセージ定義_メール用.Count > 0 )
                {
                    // Copies the stored subject unchanged, placeholders such as {{会社名}} included.
                    this.Txt_件名.Text = this.d_メッセージ定義_メール用[0].件名;
                    // Sets the combo box through its Text property rather than by item index, so
                    // the stored string is matched against the combo's text.
                    this.Cmb_本文テキストフォーマット.Text = this.d_メッセージ定義_メール用[0].本文テキストフォーマット;

                    // A TextRange from ContentStart to ContentEnd spans the whole FlowDocument.
                    // Assigning its Text replaces all existing content with plain text, so no
                    // formatting from the markup survives.
                    var textRange = new TextRange(this.Rtxt_本文.Document.ContentStart, this.Rtxt_本文.Document.ContentEnd);
                    // The stored body is plain text, so it comes back without any run formatting.
                    textRange.Text = this.d_メッセージ定義_メール用[0].メッセージ;
                }
                else
                {
                    // The empty-list branch writes empty strings explicitly, so the fields show no
                    // leftover markup text.
                    this.Txt_件名.Text = "";
                    this.Cmb_本文テキストフォーマット.Text = "";

                    // Same whole-document range as above. Assigning an empty string leaves the
                    // body empty.
                    var textRange = new TextRange(this.Rtxt_本文.Document.ContentStart, this.Rtxt_本文.Document.ContentEnd);
                    textRange.Text = "";
                }

                //通信の切断
                if (_client != null)
                {
                    // This is a normal Close on success. The catch blocks below use Abort before
                    // Close, because a channel that failed may not close cleanly.
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.FaultException t_ex)
            {
                // FaultException derives from CommunicationException, so this catch has to come
                // before the CommunicationException one; C# rejects a base-type catch placed ahead
                // of a derived one. Here the service answered with a fault, as opposed to being
                // unreachable.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    // Abort tears the channel down at once without waiting for the other side. The
                    // Close that follows then finds it already closed.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.TimeoutException t_ex)
            {
                // TimeoutException is not a CommunicationException, so it needs its own catch. The
                // message lists the server address and the service installation as the things to
                // check.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException t_ex)
            {
                // Reached for connection failures that are neither faults nor timeouts. It shows
                // the same two checks as the timeout case.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception t_ex)
            {
                // Catches everything else, including the null-reply case and a bad 登録NG setting.
                // It shows the raw exception message.
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        //取消ボタンが押された時の処理
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // This only closes the window. Nothing is sent to the service, but OnClosing still
            // saves the window bounds.
            this.Close();
        }

        //登録ボタンが押された時の処理
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            // Shows a MahApps yes/no dialog first. Nothing is built or sent unless the answer is
            // Affirmative, so a negative answer leaves the fields and the window as they are.
            try
            {
                // Awaiting the dialog keeps the UI thread free while it is shown. This handler is
                // async void, so exceptions thrown after the await are caught only by the catch
                // blocks below.
                var t_chk = await DialogManager.ShowMessageAsync(this, this.Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, null);

                // Any other result, such as Negative, skips the whole save.
                if (t_chk == MessageDialogResult.Affirmative)
                {
                    // The service call below is synchronous on the UI thread. The wait cursor is
                    // the only sign of progress until it returns, and every exit path, catch
                    // blocks included, sets the cursor back to Arrow.
                    this.Cursor = Cursors.Wait;

                    //変数の定義
                    Properties.Settings t_setting = Properties.Settings.Default;

                    // A new client is made for each save. The constructor's client has already
                    // been closed and set to null by this point.
                    _client = new SCS_ServiceClient();
                    // Same address pattern as the constructor, read from settings at the time of
                    // the click.
                    _client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + t_setting.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    // The ID is fixed at 1, so every save writes the same single row, whatever row
                    // the constructor displayed.
                    Int64 t_Id = 1;
                    // The subject is sent exactly as typed, placeholders included.
                    string t_件名 = Txt_件名.Text;
                    // The combo's current Text is taken, which need not be one of its items.
                    string t_本文テキストフォーマット = this.Cmb_本文テキストフォーマット.Text;
                    // Whole-document range, the same as used when loading. Reading Text gives
                    // plain text only, so any formatting applied in the editor is not sent.
                    var textRange = new TextRange(this.Rtxt_本文.Document.ContentStart, this.Rtxt_本文.Document.ContentEnd);
                    // This plain-text string becomes the メッセージ property, the same property the
                    // constructor reads back into the body.
                    string t_本文 = textRange.Text;

                    //メッセージ定義_メール用テーブルの更新
                    var t_tbl = new ObservableCollection<メッセージ定義_メール用>
                    {
                        new メッセージ定義_メール用
                        {
                            // A one-element collection has the same shape as the reply the
                            // constructor deserializes, so loading and saving use one JSON format.
                            ID = t_Id,
                            件名 = t_件名,
                            メッセージ = t_本文,
                            本文テキストフォーマット = t_本文テキストフォーマット
                        }
                    };
                    // Formatting.None sends compact JSON with no indentation. The reply is treated
                    // as a status: null or empty means success, and any other text is shown to the
                    // user.
                    var t_ret = _client.メッセージ定義_メール用(JsonConvert.SerializeObject(t_tbl, Formatting.None));
                    // On success the window closes, which runs OnClosing and saves the bounds. The
                    // rest of this method still runs after Close returns.
                    if (String.IsNullOrEmpty(t_ret))
                    {
                        //ウィンドウを閉じる
                        this.Close();
                    }
                    else
                    {
                        // The window stays open with the user's edits intact, so the reply text
                        // can be read and the save retried.
                        await DialogManager.ShowMessageAsync(this, this.Title, t_ret);
                    }
                    // Runs on both the success and the error-text path.
                    this.Cursor = Cursors.Arrow;

                    //通信の切断
                    if (_client != null)
                    {
                        // Normal close after a completed call, on both the success and the
                        // error-text path.
                        _client.Close();
                        _client = null;
                    }
                }
            }
            catch (System.ServiceModel.FaultException t_ex)
            {
                // The cursor is reset before the box is shown, so the box does not appear under a
                // wait cursor.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    // Abort then Close, for the same reason as in the constructor.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.TimeoutException t_ex)
            {
                // Same cursor reset for a timeout.
                this.Cursor = Cursors.Arrow;
                // Same checks text as the constructor's timeout message.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException t_ex)
            {
                // Same cursor reset for a connection failure.
                this.Cursor = Cursors.Arrow;
                // Same checks text as the constructor's connection message.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception t_ex)
            {
                // The general catch also covers failures of the confirmation dialog itself, when
                // _client has not been created yet and the cleanup below is skipped.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }
        #endregion

        #region ==================================== 各顧客情報挿入ボタンが押された時の処理 ====================================

        /// <summary>
        /// Inserts the 8-character token {{着信日時}} into the field last marked by active_text: 1
        /// means the subject, 2 means the body. With 0, meaning no field is marked, the click does
        /// nothing.
        /// </summary>
        private void Btn_着信日時_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The token is a literal string, so the text stored in the definition contains
                // exactly these braces and name.
                string t_text_value = "{{着信日時}}";

                // active_text is set by the GotFocus handlers. Clicking this button leaves it
                // unchanged only when the LostFocus handler recognises the button's name.
                if (active_text == 1)
                {
                    // Collapses any selection to its start. A selected range is therefore kept,
                    // and the token goes in front of it. Example: "ABCDE" with "BC" selected
                    // (start 1) becomes "A{{着信日時}}BCDE".
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    // Assigning SelectedText replaces the empty selection and leaves the new token
                    // selected. SelectionStart therefore still points at the token's first
                    // character.
                    this.Txt_件名.SelectedText = t_text_value;
                    // Moves the caret to just after the token and clears the selection. Continuing
                    // the example, 1 + 8 = 9, the position right after the closing braces.
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    // The click moved focus to the button, so focus is handed back. This fires
                    // GotFocus again, which sets active_text back to 1.
                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    // Offsets are counted back from the document end. The insert goes in before
                    // that end, so it stays a valid reference point after the insert.
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    // The text goes into the current run at the caret and keeps that run's
                    // formatting; with no run at the caret a new run is made.
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    // Everything after the caret keeps its distance from the end, so the same
                    // offset puts the caret right after the placeholder, also when a new run's
                    // boundaries were added around it.
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    // Returning focus to the body fires its GotFocus, which sets active_text to 2
                    // again, so the next insert button goes to the same place.
                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                // An error during the edit is only reported. active_text is not changed.
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{相手TEL}}, 9 characters long. In an empty subject the caret ends at 0 + 9 = 9.
        /// </summary>
        private void Btn_相手TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{相手TEL}}";

                // Only the values 1 and 2 are acted on. Any other value is ignored without a
                // message.
                if (active_text == 1)
                {
                    // Same collapse-to-start step as in the date-time button, so a selected range
                    // is never overwritten.
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    // The value is zero or negative, because it counts from ContentEnd back to the
                    // caret. With the caret at the very end it is 0, so after the insert the caret
                    // lands back at the end, right after the token.
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    // Moves the caret; the body's selection is not touched directly.
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                // Reports the error only; neither field is rolled back.
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{着信TEL}}, 9 characters long, by the same steps as the buttons above.
        /// </summary>
        private void Btn_着信TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{着信TEL}}";

                // The subject branch works in character indexes. The body branch works in
                // TextPointer symbol offsets, which also count element boundaries, so the two
                // kinds of number are not interchangeable.
                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{種別}}, 6 characters long. A subject caret at 10 ends at 16.
        /// </summary>
        private void Btn_種別_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{種別}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{会社名}}, 7 characters long.
        /// </summary>
        private void Btn_会社名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{会社名}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{会社ふりがな}}, 10 characters long. The caret moves by the token's string length, so
        /// this count of UTF-16 characters is what matters.
        /// </summary>
        private void Btn_会社ふりがな_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{会社ふりがな}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{顧客ID}}, 8 characters long.
        /// </summary>
        private void Btn_顧客ID_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{顧客ID}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{担当者名}}, 8 characters long.
        /// </summary>
        private void Btn_担当者名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{担当者名}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{担当者ふりがな}}, 11 characters long. A subject caret at 4 ends at 15.
        /// </summary>
        private void Btn_担当者ふりがな_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{担当者ふりがな}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{電話1}}, 7 characters long.
        /// </summary>
        private void Btn_電話1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{電話1}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{電話2}}, 7 characters long.
        /// </summary>
        private void Btn_電話2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{電話2}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{電話3}}, 7 characters long.
        /// </summary>
        private void Btn_電話3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{電話3}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This is one of thirty insert handlers that differ only in their token string. A change
        /// to the insertion steps has to be copied into each of them.
        /// </summary>
        private void Btn_FAX_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same insertion rules apply. For example, "{{FAX}}" is 7 characters, so a
                // subject caret at 5 ends at 12.
                string t_text_value = "{{FAX}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{電子メール1}}, 10 characters long.
        /// </summary>
        private void Btn_電子メール1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{電子メール1}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{電子メール2}}, 10 characters long.
        /// </summary>
        private void Btn_電子メール2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{電子メール2}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{IP電話}}, 8 characters long.
        /// </summary>
        private void Btn_IP電話_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{IP電話}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{URL}}, 7 characters long.
        /// </summary>
        private void Btn_URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{URL}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{生年月日}}, 8 characters long.
        /// </summary>
        private void Btn_生年月日_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{生年月日}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{部署}}, 6 characters long.
        /// </summary>
        private void Btn_部署_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{部署}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{役職}}, 6 characters long.
        /// </summary>
        private void Btn_役職_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{役職}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{性別}}, 6 characters long.
        /// </summary>
        private void Btn_性別_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{性別}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{郵便番号}}, 8 characters long.
        /// </summary>
        private void Btn_郵便番号_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{郵便番号}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{住所1}}, 7 characters long.
        /// </summary>
        private void Btn_住所1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{住所1}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{住所2}}, 7 characters long.
        /// </summary>
        private void Btn_住所2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{住所2}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{連絡先}}, 7 characters long.
        /// </summary>
        private void Btn_連絡先_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{連絡先}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{連絡方法}}, 8 characters long.
        /// </summary>
        private void Btn_連絡方法_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{連絡方法}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{メモ}}, 6 characters long. A subject caret at 3 ends at 9.
        /// </summary>
        private void Btn_メモ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{メモ}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{電話番号検索サイト}}, 13 characters long, the longest token here. A subject caret at 2
        /// ends at 15.
        /// </summary>
        private void Btn_電話番号検索サイト_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{電話番号検索サイト}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{地図URL}}, 9 characters long.
        /// </summary>
        private void Btn_地図URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{地図URL}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts {{携帯電話}}, 8 characters long. It follows the same steps as the other insert
        /// handlers.
        /// </summary>
        private void Btn_携帯電話_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string t_text_value = "{{携帯電話}}";

                if (active_text == 1)
                {
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart, 0);
                    this.Txt_件名.SelectedText = t_text_value;
                    this.Txt_件名.Select(this.Txt_件名.SelectionStart + this.Txt_件名.SelectedText.Length, 0);

                    this.Txt_件名.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer documentEnd = this.Rtxt_本文.Document.ContentEnd;
                    int textInsertionIndex = documentEnd.GetOffsetToPosition(this.Rtxt_本文.CaretPosition);
                    this.Rtxt_本文.CaretPosition.InsertTextInRun(t_text_value);
                    this.Rtxt_本文.CaretPosition = documentEnd.GetPositionAtOffset(textInsertionIndex);

                    this.Rtxt_本文.Focus();
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ==================================== 作業テキスト関連のイベント ====================================
        /// <summary>
        /// active_text has three values: 1 marks the subject, 2 marks the body, and 0 marks
        /// neither. Both GotFocus handlers set it unconditionally, including when an insert button
        /// hands focus back.
        /// </summary>
        private void Txt_件名_GotFocus(object sender, RoutedEventArgs e)
        {
            active_text = 1;
        }

        private void Rtxt_本文_GotFocus(object sender, RoutedEventArgs e)
        {
            // Marks the body as the target for the insert buttons.
            active_text = 2;
        }

        /// <summary>
        /// Decides whether the subject stays marked after it loses focus. Focus that moves to a
        /// listed control, such as an insert button, the combo or the dialog buttons, keeps
        /// active_text. Focus that moves anywhere else clears it to 0.
        /// </summary>
        private void Txt_件名_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Asks the window's focus scope which element holds focus now, meaning the element
                // that took focus away from the subject.
                var item = FocusManager.GetFocusedElement(this);
                // With no focused element reported, active_text is left unchanged.
                if (item != null)
                {
                    string t_focusedElementName = "";
                    // Compares the exact runtime type name, so an element whose class derives from
                    // TextBox, RichTextBox, Button or ComboBox gets an empty name and clears
                    // active_text.
                    if (item.GetType().Name == "TextBox")
                    {
                        // Subject to body is not in the list below, so moving between the two
                        // fields clears the flag here. The body's GotFocus handler then sets it to
                        // 2.
                        t_focusedElementName = ((TextBox)item).Name;
                    }
                    else if (item.GetType().Name == "RichTextBox")
                    {
                        t_focusedElementName = ((RichTextBox)item).Name;
                    }
                    else if (item.GetType().Name == "Button")
                    {
                        t_focusedElementName = ((Button)item).Name;
                    }
                    else if (item.GetType().Name == "ComboBox")
                    {
                        t_focusedElementName = ((ComboBox)item).Name;
                    }
                    else
                    {
                        // The empty name falls to the default case below.
                        t_focusedElementName = "";
                    }

                    // Every listed case only breaks, so a name in the list changes nothing. The
                    // switch matches names case-sensitively.
                    switch (t_focusedElementName)
                    {
                        case "btn_着信日時":
                            break;
                        case "btn_相手TEL":
                            break;
                        case "btn_着信TEL":
                            break;
                        case "btn_種別":
                            break;
                        case "btn_会社名":
                            break;
                        case "btn_会社ふりがな":
                            break;
                        case "btn_顧客ID":
                            break;
                        case "btn_担当者名":
                            break;
                        case "btn_担当者ふりがな":
                            break;
                        case "btn_電話1":
                            break;
                        case "btn_電話2":
                            break;
                        case "btn_電話3":
                            break;
                        case "btn_FAX":
                            break;
                        case "btn_電子メール1":
                            break;
                        case "btn_電子メール2":
                            break;
                        case "btn_携帯電話":
                            break;
                        case "btn_IP電話":
                            break;
                        case "btn_生年月日":
                            break;
                        case "btn_部署":
                            break;
                        case "btn_役職":
                            break;
                        case "btn_性別":
                            break;
                        case "btn_郵便番号":
                            break;
                        case "btn_住所1":
                            break;
                        case "btn_住所2":
                            break;
                        case "btn_連絡先":
                            break;
                        case "btn_連絡方法":
                            break;
                        case "btn_メモ":
                            break;
                        case "btn_URL":
                            break;
                        case "btn_電話番号検索サイト":
                            break;
                        case "btn_地図URL":
                            break;
                        // The format combo and the two dialog buttons are listed too, so using
                        // them keeps the last field marked.
                        case "Cmb_本文テキストフォーマット":
                            break;
                        case "Btn_Regist":
                            break;
                        case "Btn_Cancel":
                            break;

                        // Any name not listed, the empty name included, clears the target, and the
                        // insert buttons then do nothing.
                        default:
                            active_text = 0;
                            break;
                    }
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Does the same as the subject's LostFocus handler for the body. Its name list has to stay
        /// identical to that one, or the two fields react differently to the same focus move.
        /// </summary>
        private void Rtxt_本文_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reads the newly focused element in this window's focus scope.
                var item = FocusManager.GetFocusedElement(this);
                // A null element leaves the body marked.
                if (item != null)
                {
                    string t_focusedElementName = "";
                    // Same exact type-name comparison as in the subject handler.
                    if (item.GetType().Name == "TextBox")
                    {
                        t_focusedElementName = ((TextBox)item).Name;
                    }
                    else if (item.GetType().Name == "RichTextBox")
                    {
                        t_focusedElementName = ((RichTextBox)item).Name;
                    }
                    else if (item.GetType().Name == "Button")
                    {
                        t_focusedElementName = ((Button)item).Name;
                    }
                    else if (item.GetType().Name == "ComboBox")
                    {
                        t_focusedElementName = ((ComboBox)item).Name;
                    }
                    else
                    {
                        t_focusedElementName = "";
                    }

                    // Listed names keep active_text at 2, so the next insert button still targets
                    // the body.
                    switch (t_focusedElementName)
                    {
                        case "btn_着信日時":
                            break;
                        case "btn_相手TEL":
                            break;
                        case "btn_着信TEL":
                            break;
                        case "btn_種別":
                            break;
                        case "btn_会社名":
                            break;
                        case "btn_会社ふりがな":
                            break;
                        case "btn_顧客ID":
                            break;
                        case "btn_担当者名":
                            break;
                        case "btn_担当者ふりがな":
                            break;
                        case "btn_電話1":
                            break;
                        case "btn_電話2":
                            break;
                        case "btn_電話3":
                            break;
                        case "btn_FAX":
                            break;
                        case "btn_電子メール1":
                            break;
                        case "btn_電子メール2":
                            break;
                        case "btn_携帯電話":
                            break;
                        case "btn_IP電話":
                            break;
                        case "btn_生年月日":
                            break;
                        case "btn_部署":
                            break;
                        case "btn_役職":
                            break;
                        case "btn_性別":
                            break;
                        case "btn_郵便番号":
                            break;
                        case "btn_住所1":
                            break;
                        case "btn_住所2":
                            break;
                        case "btn_連絡先":
                            break;
                        case "btn_連絡方法":
                            break;
                        case "btn_メモ":
                            break;
                        case "btn_URL":
                            break;
                        case "btn_電話番号検索サイト":
                            break;
                        case "btn_地図URL":
                            break;
                        case "Cmb_本文テキストフォーマット":
                            break;
                        case "Btn_Regist":
                            break;
                        case "Btn_Cancel":
                            break;

                        // Focus moving anywhere unlisted, including to the subject, clears the
                        // target until a GotFocus handler sets it again.
                        default:
                            active_text = 0;
                            break;
                    }
                }
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ==================================== 終了時にやるべきやつ ====================================
        // ウィンドウを閉じる時
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The bounds are saved before base.OnClosing runs Closing handlers, so they are
            // written even if a handler cancels the close. SaveWindowBounds catches its own
            // errors, so the base call still runs after a failed save.
            try
            {
                //ウィンドウの表示位置を保存する
                this.SaveWindowBounds();

                // An exception from the base call is only shown in a message box.
                base.OnClosing(e);
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // ウィンドウの表示位置を保存する
        private void SaveWindowBounds()
        {
            // Writes the current state and bounds into user settings and saves them right away, on
            // each close.
            try
            {
                //変数の定義
                Properties.Settings setting = Properties.Settings.Default;

                // Stored as a flag, so a maximized window can be opened maximized again.
                setting.メッセージ定義メール用_WindowMaximized = this.WindowState == WindowState.Maximized;
                // Left and Top are saved as they are, with no check. The range checks happen only
                // when the values are restored.
                setting.メッセージ定義メール用_WindowLeft = this.Left;
                setting.メッセージ定義メール用_WindowTop = this.Top;
                setting.メッセージ定義メール用_WindowWidth = this.Width;
                setting.メッセージ定義メール用_WindowHeight = this.Height;

                // Persists all five values together, so they are read back as one set.
                setting.Save();
            }
            catch (Exception t_ex)
            {
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // ウィンドウの表示位置を復元する
        private void RecoverWindowBounds()
        {
            // Applies each saved value only when it lies in range, and leaves the markup value
            // otherwise. It runs from the constructor right after InitializeComponent.
            try
            {
                //変数の定義
                Properties.Settings setting = Properties.Settings.Default;

                // When all four numbers are -1 and the window was not maximized, no position has
                // been stored yet, so the window opens centered. The checks below reject -1
                // anyway, so they leave the centered layout alone.
                if (!setting.メッセージ定義メール用_WindowMaximized
                    && setting.メッセージ定義メール用_WindowLeft == -1
                    && setting.メッセージ定義メール用_WindowTop == -1
                    && setting.メッセージ定義メール用_WindowWidth == -1
                    && setting.メッセージ定義メール用_WindowHeight == -1)
                {
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // Left is used only if the window's right edge ends up inside the virtual screen
                // width. Example: Left 1500 and Width 600 give 2100, which is not below 1920, so
                // on a 1920-wide virtual screen the stored Left is ignored.
                if (setting.メッセージ定義メール用_WindowLeft >= 0 && setting.メッセージ定義メール用_WindowLeft + setting.メッセージ定義メール用_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    this.Left = setting.メッセージ定義メール用_WindowLeft;
                }

                // Top uses the same rule against the virtual screen height.
                if (setting.メッセージ定義メール用_WindowTop >= 0 && setting.メッセージ定義メール用_WindowTop + setting.メッセージ定義メール用_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    this.Top = setting.メッセージ定義メール用_WindowTop;
                }

                // Width is checked against the work area width, not the virtual screen. A width
                // saved on a wider display is dropped when the work area is narrower.
                if (setting.メッセージ定義メール用_WindowWidth > 0 && setting.メッセージ定義メール用_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = setting.メッセージ定義メール用_WindowWidth;
                }

                // Height is checked the same way against the work area height. Zero and -1 fail
                // the greater-than-zero test.
                if (setting.メッセージ定義メール用_WindowHeight > 0 && setting.メッセージ定義メール用_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    this.Height = setting.メッセージ定義メール用_WindowHeight;
                }

                // Maximizing comes last, after position and size have been set. Those values are
                // then the bounds the window returns to when it is restored from maximized.
                if (setting.メッセージ定義メール用_WindowMaximized)
                {
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception t_ex)
            {
                // A settings error is reported, and the constructor continues to the service load.
                Logs_MessageBox.Show(t_ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
