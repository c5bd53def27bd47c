/*
 * Shows version and license information read from the SCS_ServiceClient service, together with an
 * optional custom icon. The constructor loads the icon if a fixed file exists and restores the
 * saved window bounds. It then makes three service calls on one client to fill the version,
 * license and 体験モード残日数 labels, and closes the client. A failed call is reported in a message box,
 * and labels not yet filled keep their XAML values. Link clicks are opened through Process.Start,
 * and closing the window saves its bounds to settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;


using System.ServiceModel;

namespace WpfSmartConnect
{
    /// <summary>
    /// Interaction logic for Frm_バージョン情報.xaml
    /// </summary>
    public partial class Frm_バージョン情報 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Lives only during the constructor: it is created there and nulled on every path out.
        /// </summary>
        ServiceReference2.SCS_ServiceClient _client;

        public Frm_バージョン情報()
        {
            try
            {
                
                InitializeComponent();
                
                // When the icon file is present, it replaces the default image and the text label
                // shown in its place is collapsed. Without the file, both stay as declared in the
                // XAML.
                if (System.IO.File.Exists(@"C:\ProgramData\EVNENIA.JP\光CTIスマートコネクトサービスクライアント\my_icon.ico"))
                {
                    Ico_Image.Source = BitmapFrame.Create(new Uri(@"C:\ProgramData\EVNENIA.JP\光CTIスマートコネクトサービスクライアント\my_icon.ico", UriKind.RelativeOrAbsolute));
                    Txt_IcoName.Visibility = Visibility.Collapsed;
                }


                Properties.Settings setting = Properties.Settings.Default;

                // Called before the window is shown, so a CenterScreen start location it may set
                // still applies.
                RecoverWindowBounds();

                _client = new ServiceReference2.SCS_ServiceClient();
                _client.Endpoint.Address = new EndpointAddress(@"http://" + setting.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

                string txt_version = @"Version " + System.Windows.Forms.Application.ProductVersion + " (Sv " + _client.バージョン() + ")";
                string txt_license = _client.ライセンス();


                Txt_バージョン.Content = txt_version;
                Txt_ライセンス状態.Content = txt_license;

                // Only a three-element reply is used: element 2 decides visibility and element 1
                // is the count, while element 0 is not read here. A null reply throws on Length
                // and lands in the general catch below.
                string[] taiken = _client.体験モード残日数();
                if (taiken.Length == 3)
                {
                    // The comparison is exact and case-sensitive, so only the text true hides the
                    // labels. For example, { a, 12, false } shows 12 followed by 日.
                    if (taiken[2] == @"true")
                    {
                        Lbl_taiken_title.Visibility = Visibility.Collapsed;
                        Lbl_taiken_nisuu.Visibility = Visibility.Collapsed;
                        Lbl_taiken_nisuu.Content = "";
                    }
                    else
                    {
                        Lbl_taiken_title.Visibility = Visibility.Visible;
                        Lbl_taiken_nisuu.Visibility = Visibility.Visible;
                        Lbl_taiken_nisuu.Content = taiken[1] + "日";
                        
                    }
                }
                else
                {
                    // Any other length, including an empty array, hides both labels the same way
                    // as the true case.
                    Lbl_taiken_title.Visibility = Visibility.Collapsed;
                    Lbl_taiken_nisuu.Visibility = Visibility.Collapsed;
                    Lbl_taiken_nisuu.Content = "";
                }

                // Reached only when all three calls succeeded; the catch clauses below abort the
                // client instead.
                if (_client != null)
                {
                    _client.Close();
                    _client = null;
                }

            }
            catch (FaultException)
            {
                // FaultException must stay before the CommunicationException clause it derives
                // from, or that clause would take it.
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信でエラーが発生しました。", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (TimeoutException)
            {
                // TimeoutException is not a CommunicationException, so calls that exceed the
                // binding's timeout are caught by this separate clause.
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信がタイムアウトしました。

以下の確認をしてください。
 1. サーバーアドレスが間違っていないか？
 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (CommunicationException)
            {
                Logs_MessageBox.Show(@"光CTIスマートコネクトサービスとの通信が確立出来ません。

以下の確認をしてください。
 1. サーバーアドレスが間違っていないか？
 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", @"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }

            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Hands the link's absolute URI to Process.Start and marks the event handled so it does
        /// not route further. A failure to start is shown as a message rather than thrown.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Bounds are saved before base.OnClosing raises Closing, so they are stored even if a
        /// handler then cancels the close.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                SaveWindowBounds();

                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the bounds under the バージョン情報_ keys, separate from the keys of Frm_オンラインアクティベーション,
        /// and persists them with Save.
        /// </summary>
        private void SaveWindowBounds()
        {
            try
            {
                Properties.Settings setting = Properties.Settings.Default;
                setting.バージョン情報_WindowMaximized = this.WindowState == WindowState.Maximized;
                setting.バージョン情報_WindowLeft = this.Left;
                setting.バージョン情報_WindowTop = this.Top;
                setting.バージョン情報_WindowWidth = this.Width;
                setting.バージョン情報_WindowHeight = this.Height;

                setting.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Follows the same rules as Frm_オンラインアクティベーション: all -1 with no maximized flag centers the
        /// window, and each saved value is applied only if it fits. For example, Top 700 with
        /// Height 500 on a 1080-high virtual screen ends at 1200, so Top is not restored.
        /// </summary>
        private void RecoverWindowBounds()
        {
            try
            {
                Properties.Settings setting = Properties.Settings.Default;

                if ((setting.バージョン情報_WindowMaximized == false) && (setting.バージョン情報_WindowLeft == -1) && (setting.バージョン情報_WindowTop == -1) && (setting.バージョン情報_WindowWidth == -1) && (setting.バージョン情報_WindowHeight == -1))
                {
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                if (setting.バージョン情報_WindowLeft >= 0 && setting.バージョン情報_WindowLeft + setting.バージョン情報_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    this.Left = setting.バージョン情報_WindowLeft;
                }

                if (setting.バージョン情報_WindowTop >= 0 && setting.バージョン情報_WindowTop + setting.バージョン情報_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    this.Top = setting.バージョン情報_WindowTop;
                }

                if (setting.バージョン情報_WindowWidth > 0 && setting.バージョン情報_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = setting.バージョン情報_WindowWidth;
                }

                if (setting.バージョン情報_WindowHeight > 0 && setting.バージョン情報_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    this.Height = setting.バージョン情報_WindowHeight;
                }

                // Applied last, so the position and size set above become the restore bounds.
                if (setting.バージョン情報_WindowMaximized)
                {
                    this.WindowState = System.Windows.WindowState.Maximized;
                }

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
