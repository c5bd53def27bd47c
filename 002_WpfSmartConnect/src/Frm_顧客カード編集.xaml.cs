/*
 * Edits a single customer address-book card in a window and hands the result back through public
 * fields. The constructor copies entry num of the passed 顧客アドレス帳一覧 into the text boxes, or blanks
 * them for a new card. It also collects the card's non-empty phone numbers, normalized, for the
 * history window. The photo buttons keep the preview and img_byte in step, and Btn_EditEnd_Click
 * copies every control into out_data and sets DialogResult for the caller to read. Window position
 * and size are restored from application settings during construction and saved again in
 * OnClosing.
 */
using MahApps.Metro.Controls.Dialogs;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing;
using System;
using System.ComponentModel;
using System.Web;
using Microsoft.Win32;
using System.Diagnostics;
using WpfSmartConnect.Properties;

namespace WpfSmartConnect
{
    public partial class Frm_顧客カード編集 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Result record filled by Btn_EditEnd_Click; the caller reads it after the dialog closes
        /// and casts it back to 顧客アドレス帳.
        /// </summary>
        public object out_data = new 顧客アドレス帳();
        /// <summary>
        /// Current photo bytes for the card; null means no photo, and the Resources/User.png
        /// placeholder is shown instead.
        /// </summary>
        public byte[] img_byte = null;
        /// <summary>
        /// Phone, FAX, mobile and IP numbers with hyphens and spaces removed, gathered once in the
        /// constructor and passed to Frm_対応履歴.
        /// </summary>
        private List<string> _電話番号リスト = new List<string>();

        /// <summary>
        /// data must be a 顧客アドレス帳一覧 and num an index into its d_顧客アドレス帳 list; an index at or past
        /// the end opens a blank card for a new customer.
        /// </summary>
        public Frm_顧客カード編集(object data, int num)
        {
            try
            {

                InitializeComponent();
                // Runs after InitializeComponent so that the restored bounds overwrite the sizes
                // set by the XAML.
                this.RecoverWindowBounds();

                // For example, with 3 entries, num 2 loads the third entry, while num 3 takes the
                // new-card branch.
                if (((顧客アドレス帳一覧)data).d_顧客アドレス帳.Count > num)
                {
                    Txt_顧客ID.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].顧客ID.ToString();
                    Txt_会社名.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].会社名;
                    Txt_会社名ふりがな.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].会社名ふりがな;
                    Txt_郵便番号.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].郵便番号;
                    Txt_住所1.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].住所1;
                    Txt_住所2.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].住所2;
                    Txt_電話1.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].電話1;
                    Txt_電話2.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].電話2;
                    Txt_電話3.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].電話3;
                    Txt_FAX.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].FAX;
                    Txt_携帯電話.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].携帯電話;
                    Txt_IP電話.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].IP電話;
                    Txt_電子メール1.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].電子メール1;
                    Txt_電子メール2.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].電子メール2;
                    Txt_担当者名.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].担当者名;
                    Txt_担当者名ふりがな.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].担当者名ふりがな;
                    Txt_生年月日.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].生年月日;
                    // Only the exact strings "男" and "女" tick a box; any other value, including
                    // null, leaves both unchecked.
                    switch (((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].性別)
                    {
                        case "男": Chk_男.IsChecked = true; break;
                        case "女": Chk_女.IsChecked = true; break;
                        default:
                            Chk_男.IsChecked = false;
                            Chk_女.IsChecked = false;
                            break;
                    }
                    Txt_部署.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].部署;
                    Txt_役職.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].役職;
                    Txt_連絡先.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].連絡先;
                    Txt_連絡方法.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].連絡方法;
                    Txt_メモ.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].メモ;
                    Txt_URL.Text = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].URL;
                    // The stored bytes are kept as they are, so saving without choosing a new
                    // photo writes back the original encoding unchanged.
                    img_byte = ((顧客アドレス帳一覧)data).d_顧客アドレス帳[num].顔写真イメージ;
                    if (img_byte != null && img_byte.Length != 0)
                    {
                        // The bytes are decoded with System.Drawing, re-encoded as BMP into memory
                        // and then decoded again by WPF; the stream is rewound first because Save
                        // leaves it at the end.
                        using (Stream stream = new MemoryStream())
                        {
                            ImageConverter converter = new ImageConverter();
                            System.Drawing.Image img = (System.Drawing.Image)converter.ConvertFrom(img_byte);
                            img.Save(stream, ImageFormat.Bmp);
                            img.Dispose();
                            stream.Seek(0, SeekOrigin.Begin);
                            // BitmapCacheOption.OnLoad reads all pixels now, so the image stays
                            // valid after the using block disposes the stream.
                            Img_顔写真イメージ.Source = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                        }
                    }
                }
                else
                {
                    // A new card starts with ID "0", which still parses as a number in
                    // Btn_EditEnd_Click, so saving returns DialogResult true with 顧客ID 0.
                    Txt_顧客ID.Text = "0";
                    Txt_会社名.Text = "";
                    Txt_会社名ふりがな.Text = "";
                    Txt_郵便番号.Text = "";
                    Txt_住所1.Text = "";
                    Txt_住所2.Text = "";
                    Txt_電話1.Text = "";
                    Txt_電話2.Text = "";
                    Txt_電話3.Text = "";
                    Txt_FAX.Text = "";
                    Txt_携帯電話.Text = "";
                    Txt_IP電話.Text = "";
                    Txt_電子メール1.Text = "";
                    Txt_電子メール2.Text = "";
                    Txt_担当者名.Text = "";
                    Txt_担当者名ふりがな.Text = "";
                    Txt_生年月日.Text = "";
                    Chk_男.IsChecked = false;
                    Chk_女.IsChecked = false;
                    Txt_部署.Text = "";
                    Txt_役職.Text = "";
                    Txt_連絡先.Text = "";
                    Txt_連絡方法.Text = "";
                    Txt_メモ.Text = "";
                    Txt_URL.Text = "";
                    // Relative pack URI into the application's resources; the same placeholder is
                    // used by Btn_顔イメージ削除_Click.
                    Img_顔写真イメージ.Source = new BitmapImage(new Uri("Resources/User.png", UriKind.Relative));
                    img_byte = null;
                }
                // Each field loses hyphens and spaces before the empty check, so "03-1234 5678" is
                // stored as "0312345678" and a field holding only "-" is skipped. Duplicates
                // across fields are kept, and the order is 電話1, 電話2, 電話3, FAX, 携帯電話, IP電話.
                if (!string.IsNullOrEmpty(Txt_電話1.Text.Replace("-", "").Replace(" ", "").Trim()))
                {
                    _電話番号リスト.Add(Txt_電話1.Text.Replace("-", "").Replace(" ", "").Trim());
                }
                if (!string.IsNullOrEmpty(Txt_電話2.Text.Replace("-", "").Replace(" ", "").Trim()))
                {
                    _電話番号リスト.Add(Txt_電話2.Text.Replace("-", "").Replace(" ", "").Trim());
                }
                if (!string.IsNullOrEmpty(Txt_電話3.Text.Replace("-", "").Replace(" ", "").Trim()))
                {
                    _電話番号リスト.Add(Txt_電話3.Text.Replace("-", "").Replace(" ", "").Trim());
                }
                if (!string.IsNullOrEmpty(Txt_FAX.Text.Replace("-", "").Replace(" ", "").Trim()))
                {
                    _電話番号リスト.Add(Txt_FAX.Text.Replace("-", "").Replace(" ", "").Trim());
                }
                if (!string.IsNullOrEmpty(Txt_携帯電話.Text.Replace("-", "").Replace(" ", "").Trim()))
                {
                    _電話番号リスト.Add(Txt_携帯電話.Text.Replace("-", "").Replace(" ", "").Trim());
                }
                if (!string.IsNullOrEmpty(Txt_IP電話.Text.Replace("-", "").Replace(" ", "").Trim()))
                {
                    _電話番号リスト.Add(Txt_IP電話.Text.Replace("-", "").Replace(" ", "").Trim());
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading, such as a wrong type for data or undecodable photo
                // bytes, is only reported; the window still opens with whatever was filled in
                // before the error.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Copies every control back into out_data, whether or not the ID is valid, so the caller
        /// must check DialogResult before using it.
        /// </summary>
        private void Btn_EditEnd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A non-numeric ID such as "abc" stores 0 and sets DialogResult false. Setting
                // DialogResult needs the window to have been opened with ShowDialog; otherwise the
                // setter throws and the catch reports it before any further field is copied.
                if (long.TryParse(Txt_顧客ID.Text, out long val))
                {
                    ((顧客アドレス帳)out_data).顧客ID = val;
                    DialogResult = true;
                }
                else
                {
                    ((顧客アドレス帳)out_data).顧客ID = 0;
                    DialogResult = false;
                }
                ((顧客アドレス帳)out_data).会社名 = Txt_会社名.Text;
                ((顧客アドレス帳)out_data).会社名ふりがな = Txt_会社名ふりがな.Text;
                ((顧客アドレス帳)out_data).郵便番号 = Txt_郵便番号.Text;
                ((顧客アドレス帳)out_data).住所1 = Txt_住所1.Text;
                ((顧客アドレス帳)out_data).住所2 = Txt_住所2.Text;
                ((顧客アドレス帳)out_data).電話1 = Txt_電話1.Text;
                ((顧客アドレス帳)out_data).電話2 = Txt_電話2.Text;
                ((顧客アドレス帳)out_data).電話3 = Txt_電話3.Text;
                ((顧客アドレス帳)out_data).FAX = Txt_FAX.Text;
                ((顧客アドレス帳)out_data).携帯電話 = Txt_携帯電話.Text;
                ((顧客アドレス帳)out_data).IP電話 = Txt_IP電話.Text;
                ((顧客アドレス帳)out_data).電子メール1 = Txt_電子メール1.Text;
                ((顧客アドレス帳)out_data).電子メール2 = Txt_電子メール2.Text;
                ((顧客アドレス帳)out_data).担当者名 = Txt_担当者名.Text;
                ((顧客アドレス帳)out_data).担当者名ふりがな = Txt_担当者名ふりがな.Text;
                ((顧客アドレス帳)out_data).生年月日 = Txt_生年月日.Text;
                // If both boxes are ticked, "男" wins; with neither ticked the field becomes an
                // empty string, not null.
                if (Chk_男.IsChecked == true)
                {
                    ((顧客アドレス帳)out_data).性別 = "男";
                }
                else if (Chk_女.IsChecked == true)
                {
                    ((顧客アドレス帳)out_data).性別 = "女";
                }
                else
                {
                    ((顧客アドレス帳)out_data).性別 = "";
                }
                ((顧客アドレス帳)out_data).部署 = Txt_部署.Text;
                ((顧客アドレス帳)out_data).役職 = Txt_役職.Text;
                ((顧客アドレス帳)out_data).連絡先 = Txt_連絡先.Text;
                ((顧客アドレス帳)out_data).連絡方法 = Txt_連絡方法.Text;
                ((顧客アドレス帳)out_data).メモ = Txt_メモ.Text;
                ((顧客アドレス帳)out_data).URL = Txt_URL.Text;
                ((顧客アドレス帳)out_data).顔写真イメージ = img_byte;
                // Closing goes through OnClosing, which saves the window bounds.
                this.Close();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the bounds before the base handler runs; SaveWindowBounds reports its own errors,
        /// so base.OnClosing is still reached if saving fails.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                this.SaveWindowBounds();
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the state and the current Left, Top, Width and Height into the 顧客カード編集_ user
        /// settings and persists them at once with Save.
        /// </summary>
        private void SaveWindowBounds()
        {
            try
            {
                Settings settings = (Settings)Settings.Default;

                settings.顧客カード編集_WindowMaximized = this.WindowState == WindowState.Maximized;
                settings.顧客カード編集_WindowLeft = this.Left;
                settings.顧客カード編集_WindowTop = this.Top;
                settings.顧客カード編集_WindowWidth = this.Width;
                settings.顧客カード編集_WindowHeight = this.Height;
                settings.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies each saved value only if it passes its own range check, so a bad value falls
        /// back to the XAML default for that value alone.
        /// </summary>
        private void RecoverWindowBounds()
        {

            try
            {
                Settings settings = (Settings)Settings.Default;

                // All four values at -1 with maximized false is the settings' unsaved state; those
                // -1 values also fail every check below, so nothing else is applied.
                if (settings.顧客カード編集_WindowMaximized == false
                     && settings.顧客カード編集_WindowLeft == -1
                     && settings.顧客カード編集_WindowTop == -1
                     && settings.顧客カード編集_WindowWidth == -1
                     && settings.顧客カード編集_WindowHeight == -1)
                {
                    // 画面初回起動時は、画面中央に表示する.
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // 表示位置が仮想画面の外にならないようチェックする
                if (settings.顧客カード編集_WindowLeft >= 0
                    && settings.顧客カード編集_WindowLeft + settings.顧客カード編集_WindowWidth < System.Windows.SystemParameters.VirtualScreenWidth)
                {
                    // Left is used only if the whole width fits inside the virtual screen: with
                    // Left 100, Width 800 and a 1920-wide virtual screen, 900 < 1920 passes, but
                    // Left 1200 gives 2000 and is ignored.
                    this.Left = settings.顧客カード編集_WindowLeft;
                }

                if (settings.顧客カード編集_WindowTop >= 0
                    && settings.顧客カード編集_WindowTop + settings.顧客カード編集_WindowHeight < System.Windows.SystemParameters.VirtualScreenHeight)
                {
                    this.Top = settings.顧客カード編集_WindowTop;
                }

                // 作業領域より大きくならないようチェックする
                if (settings.顧客カード編集_WindowWidth > 0
                    && settings.顧客カード編集_WindowWidth <= System.Windows.SystemParameters.WorkArea.Width)
                {
                    // Width must be positive and no wider than the primary work area; Height below
                    // follows the same rule against the work area height.
                    this.Width = settings.顧客カード編集_WindowWidth;
                }

                if (settings.顧客カード編集_WindowHeight > 0
                    && settings.顧客カード編集_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
                {
                    this.Height = settings.顧客カード編集_WindowHeight;
                }

                // Maximizing comes last, after Left, Top, Width and Height have been set.
                if (settings.顧客カード編集_WindowMaximized == true)
                {
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets the user pick an image file, shows it, and replaces img_byte with a BMP encoding of
        /// it; a cancelled dialog leaves both the preview and img_byte unchanged.
        /// </summary>
        private void Btn_顔イメージサーチ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                // The "All files" entry allows any file; one that System.Drawing cannot read
                // throws in FromFile and is reported by the catch.
                dlg.Filter = "Image files|*.jpg;*.png;*.bmp|All files (*.*)|*.*";
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                if (dlg.ShowDialog() == true)
                {
                    using (Stream stream = new MemoryStream())
                    {
                        ImageConverter converter = new ImageConverter();
                        // Image.FromFile keeps the chosen file open as long as the returned image
                        // lives, so it is disposed once saved.
                        System.Drawing.Image img = System.Drawing.Image.FromFile(dlg.FileName);
                        img.Save(stream, ImageFormat.Bmp);
                        img.Dispose();
                        stream.Seek(0, SeekOrigin.Begin);
                        Img_顔写真イメージ.Source = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                        // img_byte receives the BMP bytes just shown, not the file's original
                        // bytes, so a chosen JPEG or PNG is saved as BMP.
                        img_byte = ((MemoryStream)stream).ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears the photo; the null img_byte is written to out_data only when the edit is
        /// confirmed.
        /// </summary>
        private void Btn_顔イメージ削除_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Img_顔写真イメージ.Source = new BitmapImage(new Uri("Resources/User.png", UriKind.Relative));
                img_byte = null;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the contact-history window modally for this customer ID together with the phone
        /// numbers collected at load time; later edits to the phone fields are not included.
        /// </summary>
        private void Btn_TaiouRireki_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var data = _電話番号リスト.ToArray();
                // long.Parse throws on a non-numeric ID; the catch then shows the message and no
                // history window opens.
                Frm_対応履歴 frm = new Frm_対応履歴(long.Parse(Txt_顧客ID.Text), data);
                frm.ShowDialog();
                frm.Activate();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a map search for the two address lines and hands the URL to the shell, which
        /// opens it with the default browser.
        /// </summary>
        private async void Btn_地図_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The check runs on the untrimmed texts, so an address of only spaces passes it
                // and searches with an empty query.
                if (string.IsNullOrEmpty(Txt_住所1.Text + Txt_住所2.Text) == true)
                {
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, Title, "住所が未入力です。", MahApps.Metro.Controls.Dialogs.MessageDialogStyle.Affirmative);
                    return;
                }

                // Each line is trimmed and joined with one space; the outer Trim removes that
                // space when 住所2 is empty, so "東京都千代田区" plus "" becomes "東京都千代田区".
                string strAdd = (Txt_住所1.Text.Trim() + " " + Txt_住所2.Text.Trim()).Trim();

                string strUrl;
                strUrl = "http://maps.google.co.jp/maps?hl=ja&q=";
                // HttpUtility.UrlEncode uses UTF-8 and turns spaces into "+", which matches the
                // ie=UTF-8 parameter added below.
                strUrl += HttpUtility.UrlEncode(strAdd);

                // 国内のみ表示する場合
                strUrl += "&lr=lang_ja";

                strUrl += "&um=1";
                strUrl += @"&ie=UTF-8&sa=N&tab=wl&z=15";

                System.Diagnostics.Process.Start(strUrl);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts the default mail program addressed to 電子メール1, after confirming the field is not
        /// empty and contains an "@"; no other address format is checked.
        /// </summary>
        private async void Btn_電子メール1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(Txt_電子メール1.Text) == true)
                {
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, Title, "電子メール1が未入力です。", MahApps.Metro.Controls.Dialogs.MessageDialogStyle.Affirmative);
                    return;
                }
                if (Txt_電子メール1.Text.IndexOf("@") == -1)
                {
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, Title, "電子メール1が正しくありません。", MahApps.Metro.Controls.Dialogs.MessageDialogStyle.Affirmative);
                    return;
                }

                // The address text is appended to "mailto:" without encoding.
                System.Diagnostics.Process.Start("mailto:" + Txt_電子メール1.Text);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same steps as Btn_電子メール1_Click, applied to the second address field.
        /// </summary>
        private async void Btn_電子メール2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(Txt_電子メール2.Text) == true)
                {
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, Title, "電子メール2が未入力です。", MahApps.Metro.Controls.Dialogs.MessageDialogStyle.Affirmative);
                    return;
                }
                if (Txt_電子メール2.Text.IndexOf("@") == -1)
                {
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, Title, "電子メール2が正しくありません。", MahApps.Metro.Controls.Dialogs.MessageDialogStyle.Affirmative);
                    return;
                }

                System.Diagnostics.Process.Start("mailto:" + Txt_電子メール2.Text);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the customer's web address in the default browser after a prefix check.
        /// </summary>
        private async void Btn_URL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(Txt_URL.Text) == true)
                {
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, Title, "URLが未入力です。", MahApps.Metro.Controls.Dialogs.MessageDialogStyle.Affirmative);
                    return;
                }
                if (!Txt_URL.Text.StartsWith("http://") && !Txt_URL.Text.StartsWith("https://"))
                {
                    await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, Title, "URLが正しくありません。", MahApps.Metro.Controls.Dialogs.MessageDialogStyle.Affirmative);
                    return;
                }

                Process.Start(Txt_URL.Text);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
