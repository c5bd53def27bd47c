/*
 * Edits one LINE message template in a rich-text box and stores it through a WCF service. The
 * constructor restores the saved window bounds, opens an SCS_ServiceClient, calls メッセージ定義_LINE用
 * with null, deserializes the JSON reply into d_メッセージ定義_LINE用 and puts the first entry's メッセージ
 * into Rtxt_本文. The register handler asks for confirmation, then sends the editor's plain text
 * back through the same service method as a one-entry JSON array with ID 1. It closes the window
 * when the reply is empty and shows the reply otherwise. The placeholder buttons insert {{...}}
 * tokens at the caret, and OnClosing writes the window bounds back to the application settings.
 * Both service paths create their own client in the shared _client field and close or abort it
 * before leaving.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Newtonsoft.Json;
using WpfSmartConnect.ServiceReference2;

namespace WpfSmartConnect
{
    /// <summary>
    /// Frm_メッセージ定義LINE用.xaml の相互作用ロジック
    /// </summary>
    public partial class Frm_メッセージ定義LINE用 : MetroWindow
    {
        /// <summary>
        /// SCS_ServiceClientのオブジェクト
        /// </summary>
        private SCS_ServiceClient _client = null; //サーバー接続用

        /// <summary>
        /// 画面表示時のコンストラクタ
        /// </summary>
        public Frm_メッセージ定義LINE用()
        {
            // Any failure below is shown in a message box and not rethrown, so the constructor
            // completes normally with the editor left as it was when the failure occurred.
            try
            {
                // InitializeComponent must run first because the code below uses the controls
                // Btn_Regist and Rtxt_本文. RecoverWindowBounds sets WindowStartupLocation, which
                // only takes effect before the window is shown.
                InitializeComponent();

                //画面のサイズと位置を復元
                this.RecoverWindowBounds();

                //アプリケーション構成ファイルに書かれた情報の取得
                WpfSmartConnect.Properties.Settings settings = Properties.Settings.Default;

                // Registration is locked when the 登録NG setting contains the text 詳細設定 anywhere in
                // it. IndexOf returns -1 only when the text is absent, so any match position,
                // including 0, disables the button.
                if (settings.登録NG.IndexOf("詳細設定") >= 0)
                {
                    Btn_Regist.IsEnabled = false;
                }
                else
                {
                    // The button state is set explicitly in both branches, so the initial
                    // IsEnabled value of the control does not decide it.
                    Btn_Regist.IsEnabled = true;
                }

                // The endpoint address is replaced before the first call, overriding whatever
                // address the client was constructed with. The host comes from the SvrAddr
                // setting; the port and service path are fixed in the string.
                _client = new SCS_ServiceClient();
                //サービスのエンドポイントアドレスを設定する
                _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                //登録済みのメッセージ定義を取得
                string ret = _client.メッセージ定義_LINE用(null);

                // Passing null to メッセージ定義_LINE用 above fetches the stored definitions. The reply
                // must be a JSON array of メッセージ定義_LINE用 objects, and Json.NET maps its properties
                // by name, so the server's field names have to match ID and メッセージ.
                d_メッセージ定義_LINE用 = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_LINE用>>(ret);

                // Only the first entry is displayed, even if the service returns several, and an
                // empty list clears the editor. This matches the save path, which always sends
                // exactly one entry.
                if (d_メッセージ定義_LINE用.Count > 0)
                {
                    // The range from ContentStart to ContentEnd covers the whole FlowDocument of
                    // the editor, not a selection.
                    FlowDocument doc = Rtxt_本文.Document;
                    TextRange range = new TextRange(doc.ContentStart, doc.ContentEnd);
                    // Assigning Text to the whole-document range replaces all existing content
                    // with the message as plain text, so no formatting survives a reload.
                    range.Text = d_メッセージ定義_LINE用[0].メッセージ;
                }
                else
                {
                    // The editor is cleared explicitly, so any text placed in Rtxt_本文 before this
                    // point is removed when no definition exists.
                    FlowDocument doc = Rtxt_本文.Document;
                    TextRange range = new TextRange(doc.ContentStart, doc.ContentEnd);
                    range.Text = "";
                }

                // The client serves only this one call, so it is closed right away instead of
                // staying open for the window's lifetime. Setting _client to null lets the later
                // null checks treat it as absent.
                if (_client != null)
                {
                    //通信の終了
                    _client.Close();
                    _client = null;
                }
            }
            catch (FaultException)
            {
                // FaultException derives from CommunicationException, so this clause must stay
                // above the CommunicationException clause or it would never be reached. It covers
                // errors the service itself returned as SOAP faults.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // _client is non-null here only when the exception came after the client was
                // created and before the try block closed and cleared it.
                if (_client != null)
                {
                    // Abort tears the channel down at once. After a fault or a broken connection a
                    // graceful Close can itself fail, so Abort comes first.
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                // TimeoutException is not a CommunicationException, so it needs its own clause.
                // The message asks the user to check the server address and whether the service is
                // installed.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。" + "\r" + "\n" + "\r" + "\n" + "以下の確認をしてください。" + "\r" + "\n" + " 1. サーバーアドレスが間違っていないか？" + "\r" + "\n" + " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (CommunicationException)
            {
                // This clause catches the remaining channel errors, such as an endpoint that
                // cannot be reached, after FaultException has been handled above.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。" + "\r" + "\n" + "\r" + "\n" + "以下の確認をしてください。" + "\r" + "\n" + " 1. サーバーアドレスが間違っていないか？" + "\r" + "\n" + " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                // Any other exception lands here, including a Json.NET parse error for a malformed
                // reply, and only its Message text is shown.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // The cleanup matches the other clauses, so no path leaves an open client in
                // _client.
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        /// <summary>
        /// ObservableCollection型のメッセージ定義一覧のプロパティ
        /// </summary>
        private ObservableCollection<メッセージ定義_LINE用> d_メッセージ定義_LINE用
        {
            // Set once in the constructor from the service reply and read only there. The register
            // handler builds its own collection instead of updating this one.
            get;
            set;
        }

        /// <summary>
        /// 取消ボタン押下時の処理
        /// </summary>
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            //この画面を閉じる
            this.Close();
        }

        /// <summary>
        /// 登録ボタン押下時の処理
        /// </summary>
        private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
        {
            // A WPF event handler must be async void. Exceptions thrown after an await are still
            // caught by this try because they occur inside the same method.
            try
            {
                // ShowMessageAsync shows a MahApps dialog inside this window and resumes here when
                // the user answers. Null settings mean the library's default dialog settings.
                MessageDialogResult result = await this.ShowMessageAsync(this.Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, null);

                // Any answer other than Affirmative skips the whole save. No client is created in
                // that case, so the cleanup below finds _client null.
                if (result == MessageDialogResult.Affirmative)
                {
                    //マウスカーソルを待機にする
                    this.Cursor = Cursors.Wait;

                    //アプリケーション構成ファイルに書かれた情報の取得
                    WpfSmartConnect.Properties.Settings settings = Properties.Settings.Default;

                    // Each save creates a new client, because the constructor's client was already
                    // closed and cleared.
                    _client = new SCS_ServiceClient();
                    //サービスのエンドポイントアドレスを設定する
                    _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                    // The form always edits one record: every save sends exactly one entry with ID
                    // 1, whatever ID the loaded entry had.
                    long _id = 1;
                    FlowDocument doc = Rtxt_本文.Document;
                    // ContentStart and ContentEnd span the whole document, so the saved text is
                    // everything in the editor, not just a selection.
                    TextRange range = new TextRange(doc.ContentStart, doc.ContentEnd);
                    // Text of a range is plain text with formatting dropped, so only the
                    // characters, line breaks and {{...}} tokens reach the service.
                    string _message = range.Text;

                    // エンティティオブジェクト
                    ObservableCollection<メッセージ定義_LINE用> tbl = new ObservableCollection<メッセージ定義_LINE用>()
                    {
                        new メッセージ定義_LINE用() { ID = _id, メッセージ = _message },
                    };

                    //テーブルを引数渡しで送信
                    string ret = _client.メッセージ定義_LINE用(Newtonsoft.Json.JsonConvert.SerializeObject(tbl, Newtonsoft.Json.Formatting.None));

                    // The same service method is called with a JSON array, and Formatting.None
                    // writes it without indentation. A null or empty reply counts as success and
                    // closes the form. Any other text is taken as the server's message and shown,
                    // leaving the form open with the text intact for another attempt.
                    if (string.IsNullOrEmpty(ret))
                    {
                        // Close runs OnClosing right away, which saves the window bounds.
                        // Execution then continues below to reset the cursor and close the client.
                        this.Close();
                    }
                    else
                    {
                        // The wait cursor stays on while this dialog is open and is restored only
                        // after the user dismisses it.
                        await this.ShowMessageAsync(this.Title, ret, MessageDialogStyle.Affirmative, null);
                    }

                    //マウスカーソルを元に戻す
                    this.Cursor = Cursors.Arrow;
                }

                // Reached after either answer. After a negative answer _client is null and nothing
                // happens.
                if (_client != null)
                {
                    //通信の終了
                    _client.Close();
                    _client = null;
                }
            }
            catch (FaultException)
            {
                //マウスカーソルを元に戻す
                this.Cursor = Cursors.Arrow;
                // The cursor is reset in every catch clause because the exception skipped the
                // reset inside the try block.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                //マウスカーソルを元に戻す
                this.Cursor = Cursors.Arrow;
                // This clause and the next repeat the constructor's messages for timeouts and
                // unreachable endpoints. FaultException is handled first, for the same type-order
                // reason.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。" + "\r" + "\n" + "\r" + "\n" + "以下の確認をしてください。" + "\r" + "\n" + " 1. サーバーアドレスが間違っていないか？" + "\r" + "\n" + " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (CommunicationException)
            {
                //マウスカーソルを元に戻す
                this.Cursor = Cursors.Arrow;
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。" + "\r" + "\n" + "\r" + "\n" + "以下の確認をしてください。" + "\r" + "\n" + " 1. サーバーアドレスが間違っていないか？" + "\r" + "\n" + " 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                //マウスカーソルを元に戻す
                this.Cursor = Cursors.Arrow;
                // Any other exception, such as a serialization error, shows only its Message. The
                // form stays open with the editor content unchanged.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // As in the constructor, every clause aborts and clears _client, so the next save
                // starts from a null field.
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        #region 本文への要素挿入メソッド
        /// <summary>
        /// 着信日時ボタン押下時の処理
        /// </summary>
        private void Btn_着信日時_Click(object sender, RoutedEventArgs e)
        {
            // Each placeholder handler in this region follows the same steps. It records the
            // caret's distance from the document end, inserts the token at the caret, moves the
            // caret back to that distance so it lands right after the token, and returns focus to
            // the editor. Only the token text differs between handlers.
            try
            {
                // The token is plain text with double braces. Nothing in this form checks or
                // substitutes it; it is saved into the message exactly as typed.
                string text = @"{{着信日時}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                // The offset is counted in TextPointer symbols back from the document end, and
                // element boundaries count as symbols too. It is taken before the insert, so it
                // still measures the caret's original place.
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                // Nothing is rolled back on failure, so the document keeps any change made before
                // the exception.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 相手TELボタン押下時の処理
        /// </summary>
        private void Btn_相手TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps as the 着信日時 handler, with the {{相手TEL}} token.
                string text = @"{{相手TEL}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                // The value is a signed symbol offset from the end, zero or negative, not a text
                // length.
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 着信TELボタン押下時の処理
        /// </summary>
        private void Btn_着信TEL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Inserting through the caret position does not delete any selected text; the
                // token is added beside the selection.
                string text = @"{{着信TEL}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 種別ボタン押下時の処理
        /// </summary>
        private void Btn_種別_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{種別}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                // Example: caret 5 symbols before the end; after inserting {{種別}} the caret is
                // again 5 symbols before the end, just after the closing braces, also when the
                // insert made a new run.
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 会社名ボタン押下時の処理
        /// </summary>
        private void Btn_会社名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{会社名}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                // ps is taken before the insert. It is the document end, so offsets measured
                // from it still apply after text is added before it.
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 会社ふりがなボタン押下時の処理
        /// </summary>
        private void Btn_会社ふりがな_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // InsertTextInRun puts the characters into the run at the caret, so the token
                // takes on that run's formatting rather than a style of its own.
                string text = @"{{会社ふりがな}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 顧客IDボタン押下時の処理
        /// </summary>
        private void Btn_顧客ID_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same token can be inserted any number of times; nothing here looks for an
                // existing copy.
                string text = @"{{顧客ID}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 担当者名ボタン押下時の処理
        /// </summary>
        private void Btn_担当者名_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Repeated clicks each insert the token again at the caret, which sits just after
                // the previous copy, so the copies line up in click order.
                string text = @"{{担当者名}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 担当者ふりがなボタン押下時の処理
        /// </summary>
        private void Btn_担当者ふりがな_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{担当者ふりがな}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                // GetPositionAtOffset counts symbols, so a negative offset walks backward from the
                // end position captured before the insert.
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 電話1ボタン押下時の処理
        /// </summary>
        private void Btn_電話1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handlers for 電話1, 電話2 and 電話3 differ only in the digit inside the token.
                string text = @"{{電話1}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 電話2ボタン押下時の処理
        /// </summary>
        private void Btn_電話2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{電話2}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 電話3ボタン押下時の処理
        /// </summary>
        private void Btn_電話3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{電話3}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// FAXボタン押下時の処理
        /// </summary>
        private void Btn_FAX_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focus is returned last, after the caret move, because clicking the button moved
                // keyboard focus to the button. The user can then keep typing at the new caret
                // position.
                string text = @"{{FAX}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 電子メール1ボタン押下時の処理
        /// </summary>
        private void Btn_電子メール1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The 電子メール1 and 電子メール2 tokens, like all others here, are only text to this form;
                // no value is looked up.
                string text = @"{{電子メール1}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 電子メール2ボタン押下時の処理
        /// </summary>
        private void Btn_電子メール2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{電子メール2}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// IP電話ボタン押下時の処理
        /// </summary>
        private void Btn_IP電話_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{IP電話}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// URLボタン押下時の処理
        /// </summary>
        private void Btn_URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // {{URL}} and {{地図URL}}, inserted by another handler, are separate tokens with
                // different text.
                string text = @"{{URL}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 生年月日ボタン押下時の処理
        /// </summary>
        private void Btn_生年月日_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{生年月日}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 部署ボタン押下時の処理
        /// </summary>
        private void Btn_部署_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps as the other placeholder handlers, with the {{部署}} token.
                string text = @"{{部署}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 役職ボタン押下時の処理
        /// </summary>
        private void Btn_役職_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{役職}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 性別ボタン押下時の処理
        /// </summary>
        private void Btn_性別_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{性別}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 郵便番号ボタン押下時の処理
        /// </summary>
        private void Btn_郵便番号_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps as the other placeholder handlers, with the {{郵便番号}} token.
                string text = @"{{郵便番号}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 住所1ボタン押下時の処理
        /// </summary>
        private void Btn_住所1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handlers for 住所1 and 住所2 differ only in the digit inside the token.
                string text = @"{{住所1}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 住所2ボタン押下時の処理
        /// </summary>
        private void Btn_住所2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{住所2}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 連絡先ボタン押下時の処理
        /// </summary>
        private void Btn_連絡先_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{連絡先}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 連絡方法ボタン押下時の処理
        /// </summary>
        private void Btn_連絡方法_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // {{連絡先}} and {{連絡方法}} are distinct tokens from two separate buttons, even though
                // their names share a prefix.
                string text = @"{{連絡方法}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// メモボタン押下時の処理
        /// </summary>
        private void Btn_メモ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{メモ}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 電話番号検索サイトボタン押下時の処理
        /// </summary>
        private void Btn_電話番号検索サイト_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The longest token in the region. Because the offset is taken from the end, the
                // caret lands after it whatever its length.
                string text = @"{{電話番号検索サイト}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 地図URLボタン押下時の処理
        /// </summary>
        private void Btn_地図URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string text = @"{{地図URL}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 携帯電話ボタン押下時の処理
        /// </summary>
        private void Btn_携帯電話_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Last handler of the region. A new placeholder button needs a copy of this
                // handler with its own token string, wired to that button's Click event.
                string text = @"{{携帯電話}}";

                // 現在のキャレット位置を取得する
                TextPointer ps = Rtxt_本文.Document.ContentEnd;
                int totalLength = ps.GetOffsetToPosition(Rtxt_本文.CaretPosition);

                // 要素を挿入する
                Rtxt_本文.CaretPosition.InsertTextInRun(text);

                // キャレット位置を更新する
                Rtxt_本文.CaretPosition = ps.GetPositionAtOffset(totalLength);

                //RichtextBoxにフォーカスを戻す
                Rtxt_本文.Focus();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region フォーム位置・サイズ保存・復元用メソッド
        /// <summary>
        /// フォームクローズイベント処理ハンドラ
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Bounds are saved before base.OnClosing raises the Closing event, so they are written
            // even when a Closing subscriber cancels and the window stays open.
            try
            {
                //画面の位置とサイズを保存します
                this.SaveWindowBounds();

                //基本クラスを呼び出す
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                // SaveWindowBounds handles its own errors, so this clause mostly sees exceptions
                // from base.OnClosing and the Closing handlers it runs.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 位置・サイズ保存
        /// </summary>
        private void SaveWindowBounds()
        {
            try
            {
                // Settings.Default is the shared settings instance, so the values written here are
                // the ones RecoverWindowBounds reads on the next construction once Save persists
                // them.
                WpfSmartConnect.Properties.Settings settings = Properties.Settings.Default;

                // 最大化状態かどうかを保存
                settings.メッセージ定義LINE用_WindowMaximized = (this.WindowState == System.Windows.WindowState.Maximized);

                // Left, Top, Width and Height are stored as they are at closing time, also when
                // the window is maximized. RecoverWindowBounds applies them first and maximizes
                // afterwards.
                settings.メッセージ定義LINE用_WindowLeft = this.Left;
                settings.メッセージ定義LINE用_WindowTop = this.Top;
                settings.メッセージ定義LINE用_WindowWidth = this.Width;
                settings.メッセージ定義LINE用_WindowHeight = this.Height;

                //プロパティ保存
                settings.Save();
            }
            catch (Exception ex)
            {
                // A failed save is only reported, and closing goes on because OnClosing still
                // calls base.OnClosing after this method returns.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 位置・サイズ復元
        /// </summary>
        private void RecoverWindowBounds()
        {
            try
            {
                // The restore order is: centre the window when nothing was saved, then check Left,
                // Top, Width and Height each on its own, then apply the maximized state last. The
                // first branch needs all four bounds at -1 and not maximized, which is treated
                // here as no saved bounds. Left is kept only when it is 0 or more and the saved
                // right edge stays inside the virtual screen. For example, Left 1500 with Width
                // 600 on a 1920-wide virtual screen gives 2100, which is not less than 1920, so
                // Left is not restored.
                WpfSmartConnect.Properties.Settings settings = Properties.Settings.Default;

                //画面のサイズと位置を設定する
                if (!settings.メッセージ定義LINE用_WindowMaximized && settings.メッセージ定義LINE用_WindowLeft == -1 && settings.メッセージ定義LINE用_WindowTop == -1 && settings.メッセージ定義LINE用_WindowWidth == -1 && settings.メッセージ定義LINE用_WindowHeight == -1)
                {
                    //最大化されておらず、かつ位置・サイズ未設定時は画面中央に表示
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }

                //画面のサイズと位置を回復する
                if (settings.メッセージ定義LINE用_WindowLeft >= 0 && settings.メッセージ定義LINE用_WindowLeft + settings.メッセージ定義LINE用_WindowWidth < System.Windows.SystemParameters.VirtualScreenWidth)
                {
                    //画面内に収まっている時は復元する
                    this.Left = settings.メッセージ定義LINE用_WindowLeft;
                }

                // Top uses the same rule, with Height checked against the virtual screen height. A
                // rejected value leaves Top unchanged, and any negative saved coordinate,
                // including -1, is rejected.
                if (settings.メッセージ定義LINE用_WindowTop >= 0 && settings.メッセージ定義LINE用_WindowTop + settings.メッセージ定義LINE用_WindowHeight < System.Windows.SystemParameters.VirtualScreenHeight)
                {
                    //画面内に収まっている時は復元する
                    this.Top = settings.メッセージ定義LINE用_WindowTop;

                }

                // Width must be positive and fit the primary work area, not the virtual screen. On
                // a 1920-wide work area, 1000 is applied, while -1 or 2500 is not.
                if (settings.メッセージ定義LINE用_WindowWidth > 0 && settings.メッセージ定義LINE用_WindowWidth <= System.Windows.SystemParameters.WorkArea.Width)
                {
                    this.Width = settings.メッセージ定義LINE用_WindowWidth;
                }

                // Height follows the same rule against the work area height, independently of
                // whether Width was accepted.
                if (settings.メッセージ定義LINE用_WindowHeight > 0 && settings.メッセージ定義LINE用_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
                {
                    this.Height = settings.メッセージ定義LINE用_WindowHeight;
                }

                // Maximizing last makes the Left, Top, Width and Height set above the normal
                // bounds, the ones the window returns to when restored from maximized.
                if (settings.メッセージ定義LINE用_WindowMaximized)
                {
                    // 最大化されていたら最大化状態に復元
                    this.WindowState = System.Windows.WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                // A failure only skips the remaining restore steps, and the constructor then goes
                // on to load the message.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

    }
}
