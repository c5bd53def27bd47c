/*
 * Editor window for one toast message definition. On construction it restores the saved window
 * bounds, reads the definitions as JSON from SCS_Service over WCF, and fills the title TextBox and
 * the body RichTextBox from the first record. After a yes/no dialog, the register button sends the
 * edited title and body back as a one-element JSON array through the same service operation, and
 * it closes the window when the reply is empty. Thirty click handlers insert fixed {{...}}
 * placeholder tokens at the caret of the field last focused; that field is tracked in active_text
 * by the GotFocus and LostFocus handlers. Each service call creates its own client and closes or
 * aborts it afterwards, and errors caught in each handler are shown through Logs_MessageBox.
 * Window position, size and maximized state go to user settings on closing and are read back on
 * the next construction.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using MahApps.Metro;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using WpfSmartConnect.ServiceReference2;
using System.ServiceModel;

namespace WpfSmartConnect
{
    public partial class Frm_メッセージ定義トースト用 : MetroWindow
    {
        /// <summary>
        /// WCF client for SCS_Service. It is created fresh in the constructor and in each confirmed
        /// registration, then closed or aborted and set back to null, so the catch blocks' null
        /// checks skip cleanup when no client exists.
        /// </summary>
        SCS_ServiceClient _client = null;
        /// <summary>
        /// Definitions parsed from the service's JSON reply in the constructor. This get-only
        /// auto-property can be assigned only there, and only its first element is displayed.
        /// </summary>
        private ObservableCollection<メッセージ定義_トースト用> d_メッセージ定義_トースト用
        {
            get;
        }

        /// <summary>
        /// Which field the placeholder buttons write into: 1 for Txt_タイトル, 2 for Rtxt_本文, 0 for
        /// neither, in which case a placeholder click inserts nothing. The GotFocus handlers set
        /// it, and the LostFocus handlers reset it to 0 only when focus goes to a control outside
        /// their known list.
        /// </summary>
        private int active_text = 0; 

        public Frm_メッセージ定義トースト用()
        {
            // Runs synchronously before the window is shown. Any failure is caught and reported,
            // so the window is still constructed, with the fields that were not yet filled left as
            // the XAML set them.
            try
            {
                // Must run first, because it creates Btn_Regist, Txt_タイトル and Rtxt_本文, which the
                // later steps touch. RecoverWindowBounds also runs before the network call, so
                // placement still applies when loading fails.
                InitializeComponent();

                // ウィンドウ サイズ復元
                RecoverWindowBounds();

                Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                // Registration is disabled when 登録NG contains 詳細設定 at any position, because
                // IndexOf returns 0 or more wherever it finds it. Otherwise the button is
                // explicitly enabled, overriding whatever the XAML set.
                if (settings.登録NG.IndexOf("詳細設定") >= 0)
                {
                    this.Btn_Regist.IsEnabled = false;
                }
                else
                {
                    this.Btn_Regist.IsEnabled = true;
                }

                // A local client for this read only. It is closed below, and Btn_Regist_Click
                // builds its own.
                _client = new SCS_ServiceClient();
                // Builds the endpoint from settings on each use: plain HTTP to the host in SvrAddr
                // on port 55963 with a fixed service path. It replaces whatever address the client
                // configuration holds.
                _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                // One operation serves both reading and writing. Here null is passed and the reply
                // is parsed as a JSON array of definitions, while Btn_Regist_Click passes
                // serialized records and reads the reply as an error text.
                string result = _client.メッセージ定義_トースト用(null);
                // If the parse yields null, the Count check below throws NullReferenceException,
                // and the general catch shows its message.
                this.d_メッセージ定義_トースト用 = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_トースト用>>(result);

                if (this.d_メッセージ定義_トースト用.Count > 0)
                {
                    //まだ対応予定はないため先頭データ表示にしている
                    Txt_タイトル.Text = this.d_メッセージ定義_トースト用[0].タイトル;

                    // Assigning Text on a range that spans the whole document replaces every
                    // existing block with the plain message text, so any formatting from the XAML
                    // is discarded.
                    TextRange textRange = new TextRange(Rtxt_本文.Document.ContentStart,Rtxt_本文.Document.ContentEnd);
                    textRange.Text = this.d_メッセージ定義_トースト用[0].メッセージ;
                }
                else
                {
                    // With zero records both fields are cleared, so a later registration sends an
                    // empty title and body.
                    Txt_タイトル.Text = "";
                    TextRange textRange = new TextRange(Rtxt_本文.Document.ContentStart, Rtxt_本文.Document.ContentEnd);
                    textRange.Text = "";
                }
                if (_client != null)
                {
                    // On the success path the channel is closed normally and not kept for later
                    // use.
                    _client.Close();
                    _client = null;
                }

            }
            catch (FaultException ex)
            {
                // FaultException derives from CommunicationException, so this catch must stay
                // above that one; C# rejects a more general catch placed before a more specific
                // one. It handles the case where the service replied with a fault, and the user
                // gets a generic communication error.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
                                       "光CTI-SCS通信障害",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
                if (_client != null)
                {
                    // Abort tears the channel down without the graceful close exchange, which a
                    // faulted channel refuses with an exception of its own.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                // TimeoutException is not a CommunicationException, so it needs its own catch. The
                // text asks the user to check the server address and whether the service is
                // installed.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                                       "光CTI-SCS通信障害",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (CommunicationException)
            {
                // Catches the remaining WCF communication failures, such as a host that cannot be
                // reached, and shows the same checklist as the timeout case.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                                       "光CTI-SCS通信障害",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                // Anything else, including JSON parse errors and the null-list case, is shown with
                // its raw message.
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }

        }

        //キャンセルボタンClick処理
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing runs OnClosing, so the window bounds are saved even on cancel; nothing is
            // sent to the service.
            this.Close();
        }

        //登録ボタンClick処理
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            // The method is async void so the MahApps dialogs can be awaited on the UI thread.
            // Exceptions raised after an await still reach these catch blocks because they stay
            // inside the same try.
            try
            {
                // Only an Affirmative result goes on. On Negative the method ends without changing
                // the cursor or creating a client.
                MessageDialogResult result = await DialogManager.ShowMessageAsync(this, Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    // The wait cursor covers the synchronous service call below, which blocks the
                    // UI thread; every catch resets it to Arrow.
                    this.Cursor = Cursors.Wait;

                    Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;

                    // A new client is needed because the constructor already closed and cleared
                    // the one it used.
                    _client = new SCS_ServiceClient();
                    _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    //一旦固定で入れる
                    long _id = 1;
                    string _title = Txt_タイトル.Text;
                    // Reads the whole body as plain text, so any formatting in the RichTextBox is
                    // not sent.
                    TextRange _textRange = new TextRange(Rtxt_本文.Document.ContentStart, Rtxt_本文.Document.ContentEnd);
                    string _message = _textRange.Text;

                    // Example: title 着信 and body 本文 give a one-element list whose record has ID 1,
                    // タイトル 着信 and メッセージ 本文.
                    var _tbl = new ObservableCollection<メッセージ定義_トースト用>()
                            {
                                new メッセージ定義_トースト用 {ID=_id, タイトル=_title, メッセージ=_message}
                            };

                    // Formatting.None keeps the JSON on a single line. The reply is read as an
                    // error text, where null or empty means the service accepted the data.
                    var ret = _client.メッセージ定義_トースト用(Newtonsoft.Json.JsonConvert.SerializeObject(_tbl, Newtonsoft.Json.Formatting.None));
                    // On success the window closes, which triggers OnClosing and saves the bounds.
                    // Execution still continues to the cursor reset and client cleanup below.
                    if (string.IsNullOrEmpty(ret))
                    {
                        this.Close();     // ウィンドウを閉じる
                    }
                    else
                    {
                        // A non-empty reply is shown as the dialog text and the window stays open
                        // so the user can correct and retry. The client stays open until this
                        // dialog is dismissed.
                        await DialogManager.ShowMessageAsync(this, Title, ret, MessageDialogStyle.Affirmative, null);
                    }
                    this.Cursor = Cursors.Arrow;
                    if (_client != null)
                    {
                        _client.Close();
                        _client = null;
                    }
                }
            }
            catch (FaultException ex)
            {
                // The cursor is reset before the message box so the error is not shown under a
                // wait cursor; the four catches do this in the same order.
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
                                       "光CTI-SCS通信障害",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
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
                // Same timeout checklist as in the constructor, here raised by the write call.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                                       "光CTI-SCS通信障害",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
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
                // Covers write failures such as the host becoming unreachable after the window was
                // opened.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？",
                                       "光CTI-SCS通信障害",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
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
                // Errors from either dialog or from JSON serialization also end up here with their
                // raw message.
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        //置換文字列入力ボタン=====================================================
        private void Btn_着信日時_Click(object sender, RoutedEventArgs e)
        {
            // Inserts {{着信日時}} at the caret of the last focused field. Every placeholder handler
            // below follows this same pattern with its own token.
            try
            {
                // The token is 8 characters, each counted as one UTF-16 unit by string Length.
                string textToInsert = "{{着信日時}}";
                // With active_text at 0 neither branch runs, and the click leaves both fields
                // unchanged.
                if (active_text == 1)
                {
                    // Collapsing the selection to its start first keeps any selected text and puts
                    // the token in front of it instead of replacing it.
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    // Setting SelectedText inserts the token at the caret. The next line relies on
                    // the token then being the selection, so SelectionStart plus its length lands
                    // right after it. Example: title ABC with the caret at 1 becomes A{{着信日時}}BC
                    // with the caret at 9.
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    // Focus goes back to the field, since clicking the button took keyboard focus;
                    // its GotFocus then sets active_text to 1 again.
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    // The offset from the end is zero or negative: with the caret 5 symbols before
                    // the end, iCaretIndex is -5.
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    // The caret is saved as a symbol offset back from the document end because
                    // InsertTextInRun does not move CaretPosition.
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    // Everything after the caret keeps its distance from the end, so the same
                    // offset lands just after the token, also when the insert made a new run.
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    // Returning focus to the body fires its GotFocus, which puts active_text back
                    // at 2 for the next placeholder click.
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                // Any failure during insertion is shown in a message box, and the window stays
                // open.
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{相手TEL}}, 9 characters. In the title, a caret at 0 ends at 9, directly after
        /// the token.
        /// </summary>
        private void Btn_相手TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{相手TEL}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{着信TEL}}, also 9 characters, by the same path; only an active_text of 1 or 2
        /// changes anything.
        /// </summary>
        private void Btn_着信TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{着信TEL}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{種別}}, 6 characters. Example: in a 5-character title with the caret at 3, the
        /// token fills positions 3 to 8 and the caret ends at 9.
        /// </summary>
        private void Btn_種別_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{種別}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{会社名}}, 7 characters. In the body the token goes into the caret's run through
        /// InsertTextInRun, so it takes that run's formatting.
        /// </summary>
        private void Btn_会社名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{会社名}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{会社ふりがな}}, 10 characters. There is no check for duplicates: clicking twice
        /// leaves two tokens side by side, because the caret ends after the first.
        /// </summary>
        private void Btn_会社ふりがな_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{会社ふりがな}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{顧客ID}}, 8 characters. The button must appear in the LostFocus case lists, or
        /// leaving the field would reset active_text to 0 before this click runs.
        /// </summary>
        private void Btn_顧客ID_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{顧客ID}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{担当者名}}, 8 characters. A title caret at 2 ends at 10.
        /// </summary>
        private void Btn_担当者名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{担当者名}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{担当者ふりがな}}, 11 characters, the second longest token after {{電話番号検索サイト}}.
        /// </summary>
        private void Btn_担当者ふりがな_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{担当者ふりがな}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{電話1}}, 7 characters. With an empty title the result is the token alone and the
        /// caret sits at 7.
        /// </summary>
        private void Btn_電話1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{電話1}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{電話2}}, 7 characters, by the same branch on active_text.
        /// </summary>
        private void Btn_電話2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{電話2}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{電話3}}, 7 characters. In the body, a selected range is not replaced, because
        /// InsertTextInRun writes at the caret position only.
        /// </summary>
        private void Btn_電話3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{電話3}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{FAX}}, 7 characters. In the title, the selection is first collapsed to its
        /// start, so the token goes before any selected text.
        /// </summary>
        private void Btn_FAX_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{FAX}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{電子メール1}}, 10 characters. A title caret at 4 ends at 14.
        /// </summary>
        private void Btn_電子メール1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{電子メール1}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{電子メール2}}, 10 characters, through the same two branches.
        /// </summary>
        private void Btn_電子メール2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{電子メール2}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{IP電話}}, 8 characters. Focus is returned to the target field afterwards, so
        /// typing can continue at once.
        /// </summary>
        private void Btn_IP電話_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{IP電話}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{URL}}, 7 characters. The token is stored as literal text; nothing in this
        /// window replaces it with a value.
        /// </summary>
        private void Btn_URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{URL}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{生年月日}}, 8 characters. A title caret at the end of a 10-character text ends at
        /// 18.
        /// </summary>
        private void Btn_生年月日_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{生年月日}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{部署}}, 6 characters. The body caret is restored through the end-relative
        /// offset, so it lands just after these 6 characters.
        /// </summary>
        private void Btn_部署_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{部署}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{役職}}, 6 characters. With active_text at 0 the click only does nothing, with no
        /// error shown.
        /// </summary>
        private void Btn_役職_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{役職}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{性別}}, 6 characters. Two clicks in the title with the caret at 0 give
        /// {{性別}}{{性別}} with the caret at 12.
        /// </summary>
        private void Btn_性別_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{性別}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{郵便番号}}, 8 characters, by the same title and body branches.
        /// </summary>
        private void Btn_郵便番号_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{郵便番号}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{住所1}}, 7 characters. A title caret at 1 ends at 8.
        /// </summary>
        private void Btn_住所1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{住所1}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{住所2}}, 7 characters. Only Txt_タイトル and Rtxt_本文 can be targets; no other field
        /// is handled.
        /// </summary>
        private void Btn_住所2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{住所2}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{連絡先}}, 7 characters. Exceptions from the insertion are caught here, so a
        /// failed insert leaves the window open.
        /// </summary>
        private void Btn_連絡先_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{連絡先}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{連絡方法}}, 8 characters. In the title, SelectionStart plus 8 gives the final
        /// caret.
        /// </summary>
        private void Btn_連絡方法_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{連絡方法}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{メモ}}, 6 characters, the shortest of the tokens along with the other
        /// two-character names.
        /// </summary>
        private void Btn_メモ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{メモ}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{電話番号検索サイト}}, 13 characters, the longest token. A title caret at 0 ends at 13.
        /// </summary>
        private void Btn_電話番号検索サイト_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{電話番号検索サイト}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{地図URL}}, 9 characters. A body caret 3 symbols before the end stays 3 symbols
        /// before the end, just after the token.
        /// </summary>
        private void Btn_地図URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{地図URL}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }
        /// <summary>
        /// Inserts {{携帯電話}}, 8 characters. Its name, btn_携帯電話, sits in both LostFocus case lists,
        /// which keep the target alive across the click.
        /// </summary>
        private void Btn_携帯電話_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textToInsert = "{{携帯電話}}";
                if (active_text == 1)
                {
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart, 0);
                    Txt_タイトル.SelectedText = textToInsert;
                    Txt_タイトル.Select(Txt_タイトル.SelectionStart + Txt_タイトル.SelectedText.Length, 0);
                    Txt_タイトル.Focus();
                }
                else if (active_text == 2)
                {
                    TextPointer tpEndTextBox = Rtxt_本文.Document.ContentEnd;
                    int iCaretIndex = tpEndTextBox.GetOffsetToPosition(Rtxt_本文.CaretPosition);
                    Rtxt_本文.CaretPosition.InsertTextInRun(textToInsert);
                    Rtxt_本文.CaretPosition = tpEndTextBox.GetPositionAtOffset(iCaretIndex);
                    Rtxt_本文.Focus();
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }

        //テキスト項目がフォーカスを受け取ったらイベント（テキスト位置をスタックするため）
        private void Txt_タイトル_GotFocus(object sender, RoutedEventArgs e)
        {
            // Marks the title as the placeholder target. Focus returned by an insertion handler
            // sets it again.
            active_text = 1;
        }
        //テキスト項目がフォーカスを受け取ったらイベント（テキスト位置をスタックするため）
        private void Rtxt_本文_GotFocus(object sender, RoutedEventArgs e)
        {
            // Marks the body as the placeholder target for the next placeholder click.
            active_text = 2;
        }


        //テキスト項目がフォーカスを失ったらイベント（テキスト位置をスタックするため）
        private void Txt_タイトル_LostFocus(object sender, RoutedEventArgs e)
        {
            // Decides whether leaving the title should drop it as the insertion target. Focus
            // going to a listed placeholder button, Btn_Regist or Btn_Cancel keeps active_text,
            // and any other control resets it to 0.
            try
            {
                // Reads the logical focus of this window's focus scope and treats it as the
                // control focus went to. When it is null, active_text is left unchanged.
                IInputElement focusedControl = FocusManager.GetFocusedElement(this);
                if (focusedControl != null)
                {
                    string strActiveControl = "";
                    // Matching on the exact runtime type name means only these four control types
                    // give a name. Derived or other types get an empty name, which the switch
                    // sends to the reset branch.
                    if (focusedControl.GetType().Name == "TextBox")
                    {
                        strActiveControl = ((TextBox)focusedControl).Name;
                    }
                    else if (focusedControl.GetType().Name == "RichTextBox")
                    {
                        strActiveControl = ((RichTextBox)focusedControl).Name;
                    }
                    else if (focusedControl.GetType().Name == "Button")
                    {
                        strActiveControl = ((Button)focusedControl).Name;
                    }
                    else if (focusedControl.GetType().Name == "ComboBox")
                    {
                        strActiveControl = ((ComboBox)focusedControl).Name;
                    }
                    else
                    {
                        strActiveControl = "";
                    }
                    // Example: focus going to btn_会社名 keeps active_text at 1, so that button's
                    // click inserts into the title. An unlisted control, such as some other
                    // TextBox, resets it to 0.
                    switch (strActiveControl)
                    {
                        case "btn_着信日時":
                        case "btn_相手TEL":
                        case "btn_着信TEL":
                        case "btn_種別":
                        case "btn_会社名":
                        case "btn_会社ふりがな":
                        case "btn_顧客ID":
                        case "btn_担当者名":
                        case "btn_担当者ふりがな":
                        case "btn_電話1":
                        case "btn_電話2":
                        case "btn_電話3":
                        case "btn_FAX":
                        case "btn_電子メール1":
                        case "btn_電子メール2":
                        case "btn_携帯電話":
                        case "btn_IP電話":
                        case "btn_生年月日":
                        case "btn_部署":
                        case "btn_役職":
                        case "btn_性別":
                        case "btn_郵便番号":
                        case "btn_住所1":
                        case "btn_住所2":
                        case "btn_連絡先":
                        case "btn_連絡方法":
                        case "btn_メモ":
                        case "btn_URL":
                        case "btn_電話番号検索サイト":
                        case "btn_地図URL":
                        case "Btn_Regist":
                        case "Btn_Cancel":
                            break;
                        default:
                            this.active_text = 0;  //どれでもない場合はアクティブなテキスト無し
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while checking focus are shown, and active_text keeps its previous value.
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }

        //テキスト項目がフォーカスを失ったらイベント（テキスト位置をスタックするため）
        private void Rtxt_本文_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same rule as the title's handler, applied when the body loses focus. Keeping
            // active_text at 2 across a placeholder button click is what lets that click reach
            // Rtxt_本文.
            try
            {
                // A button takes keyboard focus on press, before Click fires. Without the list
                // check below, every placeholder click would find active_text already at 0.
                IInputElement focusedControl = FocusManager.GetFocusedElement(this);
                if (focusedControl != null)
                {
                    string strActiveControl = "";
                    if (focusedControl.GetType().Name == "TextBox")
                    {
                        strActiveControl = ((TextBox)focusedControl).Name;
                    }
                    else if (focusedControl.GetType().Name == "RichTextBox")
                    {
                        strActiveControl = ((RichTextBox)focusedControl).Name;
                    }
                    else if (focusedControl.GetType().Name == "Button")
                    {
                        strActiveControl = ((Button)focusedControl).Name;
                    }
                    else if (focusedControl.GetType().Name == "ComboBox")
                    {
                        strActiveControl = ((ComboBox)focusedControl).Name;
                    }
                    else
                    {
                        strActiveControl = "";
                    }
                    // These case labels match those in Txt_タイトル_LostFocus. A button name absent
                    // from the list resets the target before its click handler runs.
                    switch (strActiveControl)
                    {
                        case "btn_着信日時":
                        case "btn_相手TEL":
                        case "btn_着信TEL":
                        case "btn_種別":
                        case "btn_会社名":
                        case "btn_会社ふりがな":
                        case "btn_顧客ID":
                        case "btn_担当者名":
                        case "btn_担当者ふりがな":
                        case "btn_電話1":
                        case "btn_電話2":
                        case "btn_電話3":
                        case "btn_FAX":
                        case "btn_電子メール1":
                        case "btn_電子メール2":
                        case "btn_携帯電話":
                        case "btn_IP電話":
                        case "btn_生年月日":
                        case "btn_部署":
                        case "btn_役職":
                        case "btn_性別":
                        case "btn_郵便番号":
                        case "btn_住所1":
                        case "btn_住所2":
                        case "btn_連絡先":
                        case "btn_連絡方法":
                        case "btn_メモ":
                        case "btn_URL":
                        case "btn_電話番号検索サイト":
                        case "btn_地図URL":
                        case "Btn_Regist":
                        case "Btn_Cancel":
                            break;
                        default:
                            this.active_text = 0;  //どれでもない場合はアクティブなテキスト無し
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }


        // ウィンドウ サイズ保存
        protected override void OnClosing(CancelEventArgs e)
        {
            // The bounds are saved before base.OnClosing, which leads to the Closing event, so
            // they are written even when a Closing handler cancels the close.
            try
            {
                // ウィンドウ サイズ保存
                SaveWindowBounds();
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }

        // ウィンドウ サイズ保存
        private void SaveWindowBounds()
        {
            try
            {
                // Writes the five values that RecoverWindowBounds reads back on the next
                // construction of this window.
                Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                // Maximized is stored as a flag so the restore can maximize again after placing
                // the window.
                settings.メッセージ定義トースト用_WindowMaximized = WindowState == WindowState.Maximized;
                settings.メッセージ定義トースト用_WindowLeft = Left;
                settings.メッセージ定義トースト用_WindowTop = Top;
                settings.メッセージ定義トースト用_WindowWidth = Width;
                settings.メッセージ定義トースト用_WindowHeight = Height;
                // Save persists the user settings; until then the assignments exist only in memory
                // for this process.
                settings.Save();
            }
            catch (Exception ex)
            {
                // A failed save is only reported, and the close goes on.
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }

        // ウィンドウ サイズ復元
        private void RecoverWindowBounds()
        {
            try
            {
                Properties.Settings settings = WpfSmartConnect.Properties.Settings.Default;
                // All four values at -1 with no maximize flag is treated as never saved, and the
                // window is centered instead. This works because the constructor calls the method
                // before the window is shown.
                if (!settings.メッセージ定義トースト用_WindowMaximized &&
                    settings.メッセージ定義トースト用_WindowLeft == -1 &&
                    settings.メッセージ定義トースト用_WindowTop == -1 &&
                    settings.メッセージ定義トースト用_WindowWidth == -1 &&
                    settings.メッセージ定義トースト用_WindowHeight == -1)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                // Each value is applied on its own and only when it fits. Example: a left of 1500
                // with a width of 600 on a virtual screen 1920 wide sums to 2100, which is not
                // below 1920, so Left stays at its default.
                if (settings.メッセージ定義トースト用_WindowLeft >= 0 &&
                    settings.メッセージ定義トースト用_WindowLeft + settings.メッセージ定義トースト用_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    this.Left = settings.メッセージ定義トースト用_WindowLeft;
                }
                // Same test vertically: Top plus Height must stay below the virtual screen height.
                if (settings.メッセージ定義トースト用_WindowTop >= 0 &&
                    settings.メッセージ定義トースト用_WindowTop + settings.メッセージ定義トースト用_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    this.Top = settings.メッセージ定義トースト用_WindowTop;
                }
                // Width is limited by the primary monitor's work area rather than the virtual
                // screen, so a width saved wider than that area is not applied.
                if (settings.メッセージ定義トースト用_WindowWidth > 0 &&
                    settings.メッセージ定義トースト用_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = settings.メッセージ定義トースト用_WindowWidth;
                }
                // Height follows the same rule: greater than 0 and no larger than the primary work
                // area height.
                if (settings.メッセージ定義トースト用_WindowHeight > 0 &&
                    settings.メッセージ定義トースト用_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    this.Height = settings.メッセージ定義トースト用_WindowHeight;
                }
                // Maximizing last lets the restored position and size serve as the bounds used
                // when the user later leaves the maximized state.
                if (settings.メッセージ定義トースト用_WindowMaximized)
                {
                    WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                // A failure here leaves the XAML size and position in place, and the constructor
                // goes on to load the data.
                Logs_MessageBox.Show(ex.Message,
                                       "エラー",
                                       System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error
                                       );
            }
        }



    }


}
