/*
 * Hosts a hidden WPF window that lives in the notification area and acts as the client side of a
 * duplex WCF service. The constructor runs startup in a fixed order: it applies saved settings and
 * the theme, then reads the registry to see whether the service is installed and offers an msiexec
 * install or upgrade. It then collects network details, encrypts them into the update-check query,
 * shows the login dialog and, on success, registers with the service and starts a five-minute
 * keepalive timer. The _client field is shared by the constructor, the timer, the power-mode
 * handler and OnClosed, and each of them rebuilds it against Settings.SvrAddr on port 55963 when
 * the channel is not open. The service calls back into SendData, Notify_CommandCall and
 * Notify_URLCall, which show balloon tips or launch commands and URLs built from stored rules.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using log4net;

using Microsoft.Win32;

using WpfSmartConnect.Properties;
using WpfSmartConnect.ServiceReference1;

namespace WpfSmartConnect
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Single)]
    public partial class MainWindow : Window, IDuplexServiceCallback
    {
        // ログ出力
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // CTI_サービス（SCS）のインストール有無
        private bool sms_installed = false;
        /// <summary>
        /// Set by install_check from the matching Uninstall entry. sms_guid is that entry's subkey
        /// name and is passed to msiexec /x during an upgrade. sms_version is its DisplayVersion
        /// text, later parsed with System.Version for comparison with the MSI beside the
        /// executable.
        /// </summary>
        private string sms_guid = "";
        private string sms_version = "";

        // PCアクティベーション情報
        private string send_mess = "";

        // Duplex サービス
        private DuplexServiceClient _client;

        // NotifyIcon サービス
        private NotifyIcon.NotifyIconEx _notify;

        // 定期実行タイマー
        private DispatcherTimer _timer;

        // 画面閉じるフラグ
        bool frm_close_flag = false;

        // 自PC情報
        private string pc_name;
        /// <summary>
        /// Filled by get_computer_info from the adapter it selects; mac_addr becomes the first
        /// field of the encrypted payload sent with the update check.
        /// </summary>
        private string ip_addr;
        private string gw_addr;
        private string mac_addr;

        // Aes+Base64(暗号化・復号)に使用
        const string AesIV = "YOUR_AES_IV_16B_";
        /// <summary>
        /// Shared by Encrypt and Decrypt. Each string is converted with UTF-8 and must give exactly
        /// 16 bytes to match the 128-bit key and block size set there. Changing either one makes
        /// strings produced earlier undecodable.
        /// </summary>
        const string AesKey = "YOUR_AES_KEY_16B";

        /// <summary>
        /// メインウインドウ
        /// </summary>
        public MainWindow()
        {
            // Any exception not handled further down ends here; its message goes through
            // Logs_MessageBox and the window stays hidden.
            try
            {
                // xaml初期化
                InitializeComponent();

                // Settings.Default is one shared instance; the SCS_Connecting timer lambda
                // captures this same object, so later reconnects read SvrAddr as the instance
                // holds it at that moment, not as it was at startup.
                var settings = Properties.Settings.Default;

                logger.Debug("アプリケーション起動");

                // メイン画面を非表示に設定
                this.Visibility = Visibility.Hidden;

                // シャットダウン（ログオフ含む）・ライフサイクルイベントを関連付け
                Application.Current.Exit += Current_Exit;

                // スリープ＆レジューム検知イベントを関連付ける
                SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
                logger.Debug("スリープ＆レジューム検知イベントを関連付け");

                // 現在ログインユーザーの変更検知イベントを関連付ける
                SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
                logger.Debug("現在ログインユーザーの変更検知イベントを関連付け");

                logger.Debug("アプリケーション初期設定");

                // 旧バージョンの設定を引き継ぐ
                if (settings.IsUpgrated == false)
                {
                    // Upgrade copies the user-scoped values kept by a previous build of the
                    // application into the current one; setting IsUpgrated stops this from
                    // repeating on later starts once the flag has been saved.
                    settings.Upgrade();
                    settings.IsUpgrated = true;
                }

                // 画面テーマカラーの反映
                if (settings.LightDark == "true")
                {
                    // ダークモードに変更
                    var pal_helper = new MaterialDesignThemes.Wpf.PaletteHelper();
                    // The theme is read, changed and written back through PaletteHelper, so the
                    // colours of the current theme are kept and only its base changes.
                    var theme = pal_helper.GetTheme();
                    theme.SetBaseTheme(MaterialDesignThemes.Wpf.Theme.Dark);
                    pal_helper.SetTheme(theme);
                }
                else if ((settings.LightDark == "false"))
                {
                    // ライトモードに変更
                    var pal_helper = new MaterialDesignThemes.Wpf.PaletteHelper();
                    var theme = pal_helper.GetTheme();
                    theme.SetBaseTheme(MaterialDesignThemes.Wpf.Theme.Light);
                    pal_helper.SetTheme(theme);
                }
                else
                {
                    // 何もしない
                }

                // 色テーマの反映
                ThemeManagerHelper.ChangeColor(settings.PrimaryColor);

                logger.Debug("NotifyIconの設定");

                // NotifyIconの設定
                var iconUri = new Uri("pack://application:,,,/WpfSmartConnect;component/smart_connect.ico", UriKind.Absolute);
                // Until login succeeds the tray icon carries the WinMenu_NoLogin resource; it is
                // swapped for WinMenu only after SCS_Connecting succeeds, and control_ContextMenu
                // then trims that menu.
                var emptyMenu = (System.Windows.Controls.ContextMenu)FindResource("WinMenu_NoLogin");
                _notify = new NotifyIcon.NotifyIconEx(iconUri, "光CTIスマートコネクトサービス", emptyMenu);

                logger.Debug("光CTIスマートコネクトサービスがインストール済みかチェック");

                // インストール対象アプリ・MSIを配置しているフォルダパス取得
                string exeFolder = System.Windows.Forms.Application.StartupPath;

                // install_check returns false only when reading the registry threw; the
                // constructor then stops before the login dialog, so no connection or timer is
                // created.
                if (install_check() == false)
                {
                    return;
                }

                if (sms_installed == false)
                {
                    // The question is asked when the stored choice is empty or anything other than
                    // "しない". Answering No stores "しない" and later starts skip the question.
                    // Answering Yes stores "する", which still differs from "しない", so the question
                    // returns on any start where the service is again not found in the registry.
                    if ((string.IsNullOrEmpty(settings.SCSサービスインストール) == true)
                        ||(settings.SCSサービスインストール != "しない"))
                    {
                        // SCSのインストール確認
                        if (Logs_MessageBox.Show("光CTIスマートコネクトサービスのインストールを行いますか？\r\n（サーバーにするPC1台にのみインストールが必要です。）" +
                            "\r\n\r\n　　　インストールする場合は　　「はい」\r\n" +
                            "　　　インストールしない場合は　「いいえ」\r\n\r\nを選択してください。", "サービスのインストール確認",
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                        {
                            settings.SCSサービスインストール = "する";
                            settings.Save();


                            // msiexec /qb runs the MSI stored next to this executable with a basic
                            // progress UI, and WaitForExit blocks the constructor until the
                            // installer ends, so installation finishes before login and connection
                            // begin.
                            logger.Debug("光CTIスマートコネクトサービスをインストール");
                            // インストールファイル起動
                            try
                            {
                                // UAC管理者権限起動
                                var p1 = System.Diagnostics.Process.Start("msiexec", "/qb /i \"" + exeFolder + "\\CTI_SmartConnectService.msi\"");
                                // 正常終了であること
                                p1.WaitForExit();
                            }
                            catch
                            {
                                // Reached when msiexec could not be started or waited on; startup
                                // stops here without showing the login dialog.
                                Logs_MessageBox.Show("光CTIスマートコネクトサービスのインストールに失敗しました。",
                                    "エラー",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Hand);

                                // 起動中止
                                return;
                            }
                        }
                        else
                        {
                            // Saving "しない" makes the condition above false on every later start,
                            // so the install question is not asked again.
                            settings.SCSサービスインストール = "しない";
                            settings.Save();
                        }
                    }
                }
                else
                {

                    // Both versions start at 0.0.0 so that any failure in the try leaves them
                    // equal and isUpdate false. If only the installed version fails to parse,
                    // msi_ver keeps its real value, sms_ver stays 0.0.0, and isUpdate is still
                    // false because the comparison is never reached.
                    System.Version msi_ver = new Version("0.0.0");
                    System.Version sms_ver = new Version("0.0.0");

                    bool isUpdate = false;

                    try
                    {
                        string ver_str = get_msi_version(exeFolder + "\\CTI_SmartConnectService.msi");
                        msi_ver = new Version(ver_str);
                        // Version compares numerically part by part: MSI "1.2.10" against
                        // installed "1.2.9" gives 10 > 9 and an update, where a plain string
                        // comparison would rank "1.2.9" higher. A version string with fewer than
                        // two parts or with non-numeric parts throws and skips the update.
                        sms_ver = new Version(sms_version);
                        // MSIのバージョンが新しい場合
                        if (msi_ver > sms_ver)
                        {
                            isUpdate = true;
                        }
                    }
                    catch
                    { }

                    // Logs both versions, which read 0.0.0 when they could not be determined.
                    logger.Debug(string.Format("光CTIスマートコネクトサービス: msi_ver={0}, sms_ver={1}", msi_ver, sms_ver));

                    // The upgrade question appears on every start while the MSI beside the
                    // executable is newer than the installed service; answering No stores nothing.
                    if (isUpdate == true)
                    {
                        // SCSのアップデート確認
                        if (Logs_MessageBox.Show("光CTIスマートコネクトサービスのアップデートが必要です。" +
                            "\r\n\r\n　　利用可能な新しいバージョン　　　　　" + msi_ver +
                            "\r\n　　現在インストールされているバージョン　　" + sms_ver +
                            "\r\n\r\n　　今すぐアップデートする場合は　　「はい」" +
                            "\r\n　　後でアップデートする場合は　　 「いいえ」" +
                            "\r\n\r\n　　を選択してください。",
                            "サービスのアップデート確認",
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // 光CTIスマートコネクトサービスのアンインストールとインストールを実行

                            try
                            {
                                // ServiceUpdater.exe is started with the arguments
                                // "CTI_SmartConnectService OFF" and is not waited for, so it runs
                                // alongside the msiexec uninstall that follows. That uninstall
                                // uses the product code recorded by install_check and is waited on
                                // before the new MSI is installed.
                                logger.Debug("光CTIスマートコネクトサービスをアップデート");

                                // カレントフォルダに ServiceUpdater.exe が存在しなければ、決めうちで開発フォルダのパスを作り直す

                                string updater_exe = Path.Combine(System.Windows.Forms.Application.StartupPath, "ServiceUpdater.exe");

                                // When ServiceUpdater.exe is not beside the running executable,
                                // the path is rebuilt relative to the startup folder. With a
                                // startup folder C:\w\app\bin\Debug the result is
                                // C:\w\app\bin\Debug\..\..\..\ServiceUpdater\bin\Debug\ServiceUpdater.exe,
                                // which resolves to
                                // C:\w\ServiceUpdater\bin\Debug\ServiceUpdater.exe.
                                if (!File.Exists(updater_exe))
                                {
                                    string dev_folder = "\\..\\..\\..\\ServiceUpdater\\bin\\Debug";

                                    updater_exe = Path.Combine(System.Windows.Forms.Application.StartupPath + dev_folder, "ServiceUpdater.exe");
                                }

                                // バッチを起動
                                System.Diagnostics.Process.Start(
                                    updater_exe, 
                                    "CTI_SmartConnectService OFF");

                                // 既存のサービスをアンインストール
                                // UAC管理者権限起動（アンインストール）
                                var p2 = System.Diagnostics.Process.Start("msiexec", "/qb /x " + sms_guid);
                                // 正常終了であること
                                p2.WaitForExit();

                                // UAC管理者権限起動（インストール）
                                var p1 = System.Diagnostics.Process.Start("msiexec", "/qb /i \"" + exeFolder + "\\CTI_SmartConnectService.msi\"");
                                // 正常終了であること
                                p1.WaitForExit();
                            }
                            catch
                            {
                                // A failure to start ServiceUpdater or either msiexec run stops
                                // startup here, before the login dialog.
                                Logs_MessageBox.Show("光CTIスマートコネクトサービスのアップデートに失敗しました。",
                                    "エラー",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Hand);

                                // 起動中止
                                return;
                            }

                        }



                    }


                }

                logger.Debug("機器情報を取得");

                // get_computer_info returns false only when an exception was thrown; a machine
                // with no qualifying adapter still returns true, with mac_addr left null.
                if (get_computer_info() == false)
                {
                    System.Windows.MessageBox.Show("ＰＣ機器情報の取得に失敗しました。",
                        "エラー",
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Hand);
                    return;
                }

                // send_mess stays empty when building the payload throws, so the update check
                // below then uses the bare address.
                send_mess = "";

                // 機器情報を暗号化
                try
                {
                    // OS：Windows_NT(OSX,Unix,Win32NT)
                    // バージョン
                    var os = Environment.OSVersion;

                    // OSバージョン：OSのバージョン
                    string os_ver = os.Version.ToString();

                    // OSプラットフォーム：Win32 or x64
                    string os_platform = "32";
                    // os_platform records the operating system's bitness, not this process's, as
                    // "32" or "64".
                    if (Environment.Is64BitOperatingSystem == true)
                    {
                        os_platform = "64";
                    }

                    // アプリバージョン
                    string exe_ctrl_ver = System.Windows.Forms.Application.ProductVersion;

                    // 際アップデート予定バージョン
                    string upd1_ctrl_ver = "";

                    // 最終アップデート実行前バージョン
                    string upd1_ctrl_ver_befor = "";

                    // 上記の情報をmac_addrと合わせて暗号化
                    string data64 = Encrypt(mac_addr + "," + os_ver + "," + os_platform + "," + exe_ctrl_ver + "," + upd1_ctrl_ver + "," + upd1_ctrl_ver_befor);

                    // 復号確認（テスト用）
                    string org_data = Decrypt(data64);

                    // Decrypt reverses Encrypt with the same key and IV and returns an empty
                    // string on failure; Split then gives a single empty element rather than
                    // throwing.
                    string[] arrMsg = org_data.Split(new char[] { ',' });
                    
                    send_mess = "?" + data64;

                }
                catch
                {
                    // Encrypt and Decrypt catch their own errors, so this branch only covers the
                    // other steps of the block.
                    send_mess = "";
                }

                // プログラム更新チェック処理

                logger.Debug("プログラム更新チェック処理");

                // AutoUpdater.NET reads the update description from this address with the
                // encrypted payload attached; the check is started before the login dialog is
                // shown.
                AutoUpdaterDotNET.AutoUpdater.Start("https://vendor.example/update_sw/CTI_SmartConnectService/autoupdate.xml" + send_mess);

                // ログイン画面表示
                Frm_ログイン dlg = new Frm_ログイン();
                // ShowDialog blocks until the login window closes. Only a true result proceeds to
                // the connection; false or null shuts the application down.
                if (dlg.ShowDialog() == true)
                {
                    // サーバー通信とタスクトレイ格納処理へ
                    if (SCS_Connecting() == false)
                    {
                        return;
                    }

                    // コンテキストメニュー表示制御
                    var contMenu = (System.Windows.Controls.ContextMenu)FindResource("WinMenu");
                    // The full menu replaces the pre-login one only after SCS_Connecting
                    // succeeded; on failure the constructor has already returned with
                    // WinMenu_NoLogin still attached.
                    _notify.ContextMenu = contMenu;

                    // p_画面表示NG carries the captions of menu items to hide for this login;
                    // control_ContextMenu matches them as substrings.
                    control_ContextMenu(dlg.p_画面表示NG);

                    // メイン画面の[X]ボタンで閉じるに変更
                    frm_close_flag = true;
                }
                else
                {
                    // ログインキャンセルの場合
                    // ログイン以外の不正起動の場合等
                    if (Application.Current != null)
                    {
                        Application.Current.Shutdown();
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Handles session lock and unlock: locking is only logged, while unlocking flushes the
        /// dispatcher queue through DoEvents. Other switch reasons pass through the switch
        /// untouched.
        /// </summary>
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            try
            {
                switch (e.Reason)
                {
                    case SessionSwitchReason.SessionLock:
                        logger.Debug("セッションがロックされました。");
                        break;

                    case SessionSwitchReason.SessionUnlock:
                        logger.Debug("セッションがロック解除されました。");
                        DoEvents();
                        logger.Debug("現在メッセージ待ち行列の中にある全てのUIメッセージを処理します。");
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        private void DoEvents()
        {
            try
            {
                // Invoke is synchronous, so posting an empty delegate at Render priority returns
                // only after the dispatcher has worked through queued operations of Render
                // priority and above, which is how pending UI work gets processed here.
                System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new Action(delegate { }));
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// async void: the awaited sleep sits inside the try, so exceptions thrown after resuming
        /// are still caught below.
        /// </summary>
        private async void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            try
            {
                // frm_close_flag is set only after a successful login and connection, so sleep and
                // resume are ignored before that.
                if (frm_close_flag == true)
                {
                    var settings = Properties.Settings.Default;

                    switch (e.Mode)
                    {
                        case Microsoft.Win32.PowerModes.Suspend:
                            {
                                logger.Debug("スリープ直前");

                                // サーバー通信切断
                                if (_client != null)
                                {
                                    // A channel that is not Opened, for example Faulted or Closed,
                                    // cannot carry UnRegist. It is therefore aborted and replaced
                                    // by a fresh client, opened explicitly against the current
                                    // SvrAddr, before unregistering.
                                    if (_client.State != CommunicationState.Opened)
                                    {
                                        _client.Abort();
                                        _client = new DuplexServiceClient(new InstanceContext(this));
                                        _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/DuplexService/");
                                        _client.Open();
                                    }
                                    if (_client.State == CommunicationState.Opened)
                                    {
                                        _client.UnRegist(Environment.MachineName + " [user : " + Environment.UserName + "]");
                                        logger.Debug("_client.Close　完了");
                                    }
                                    // _client is closed and set to null before sleep, so keepalive
                                    // ticks that fire around suspend find no client and skip their
                                    // call.
                                    _client.Close();
                                    _client = null;
                                }
                            }
                            break;

                        case Microsoft.Win32.PowerModes.Resume:
                            {
                                logger.Debug("復帰直後");

                                // スリープ中にネットワークが切断している可能性があるため
                                // ネットワーク接続が確立されるのに10秒待つ
                                await Task.Run(() =>
                                {
                                    // Ten seconds (1000 × 10 ms), spent on a thread-pool thread so
                                    // the UI thread is not blocked while the network comes back.
                                    System.Threading.Thread.Sleep(1000 * 10);
                                });


                                // 接続が切れているはずなので、再度接続する前に、念のため閉じる
                                // サーバー通信切断
                                if (_client != null)
                                {
                                    // Normally _client is already null after Suspend. This branch
                                    // unregisters and closes any client still left, for instance
                                    // when no Suspend event was seen, before a new one is made.
                                    if (_client.State == CommunicationState.Opened)
                                    {
                                        _client.UnRegist(Environment.MachineName + " [user : " + Environment.UserName + "]");
                                        logger.Debug("_client.Close　完了");
                                    }
                                    _client.Close();
                                    _client = null;
                                }

                                // 改めて作成
                                _client = new DuplexServiceClient(new InstanceContext(this));
                                _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/DuplexService/");

                                // Regist is called without an explicit Open; the WCF proxy opens
                                // the channel on its first call. The identifier, machine name plus
                                // " [user : name]", is built the same way in every Regist,
                                // UnRegist and KeepAlive call in this window.
                                _client.Regist(Environment.MachineName + " [user : " + Environment.UserName + "]");
                                logger.Debug("_client.Regist　完了");
                                break;
                            }
                        // StatusChange covers battery and power-source notices and is only logged.
                        case Microsoft.Win32.PowerModes.StatusChange:
                            logger.Debug("バッテリーや電源に関する通知があった");
                            break;
                    }
                }
            }
            catch (System.ServiceModel.FaultException)
            {
                // FaultException derives from CommunicationException, so its catch must stay above
                // the CommunicationException one to be reached; TimeoutException is unrelated to
                // both. Every branch aborts and drops _client, so nothing uses the failed proxy
                // again.
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.TimeoutException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }


        /// <summary>
        /// Searches the Uninstall registry keys for an entry whose display name equals the
        /// service's name, and records its subkey name and DisplayVersion. On 64-bit Windows it
        /// reads both the native list and the Wow6432Node list; when both contain a match, the
        /// later Wow6432Node entry overwrites the values. Returns false only when an exception
        /// occurs, such as a matching entry with no DisplayVersion value.
        /// </summary>
        private bool install_check()
        {
            try
            {
                if (Environment.Is64BitOperatingSystem == true)
                {
                    // 64bit OS
                    using RegistryKey rk = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);

                    string subPath1 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

                    using RegistryKey uninstkey1 = rk.OpenSubKey(subPath1, false);
                    if (uninstkey1 != null)
                    {
                        foreach (string keyName in uninstkey1.GetSubKeyNames())
                        {
                            string appName = null;
                            using (RegistryKey rkApp = rk.OpenSubKey(subPath1 + @"\" + keyName, false))
                            {
                                // An entry without DisplayName is identified by its subkey name,
                                // which is then what is_ignored_app and the name match see.
                                if (rkApp.GetValue("DisplayName") != null)
                                    appName = rkApp.GetValue("DisplayName").ToString();
                                else
                                    appName = keyName;
                                
                                // Update packages and brace-named entries are skipped before
                                // matching. The match itself is an exact string comparison, so a
                                // different display name or extra spaces are not recognised.
                                if (is_ignored_app(keyName, appName) == false)
                                {
                                    switch (appName)
                                    {
                                        case "光CTIスマートコネクトサービス":
                                            {
                                                sms_installed = true;
                                                sms_guid = keyName;
                                                // sms_guid receives the subkey name, which for
                                                // Windows Installer products is the product code
                                                // that msiexec /x accepts.
                                                sms_version = rkApp.GetValue("DisplayVersion").ToString();
                                            }
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    string subPath2 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

                    using RegistryKey uninstkey2 = rk.OpenSubKey(subPath2, false);
                    if (uninstkey2 != null)
                    {
                        foreach (string keyName in uninstkey2.GetSubKeyNames())
                        {
                            string appName = null;
                            using (RegistryKey rkApp = rk.OpenSubKey(subPath2 + @"\" + keyName, false))
                            {
                                if (rkApp.GetValue("DisplayName") != null)
                                    appName = rkApp.GetValue("DisplayName").ToString();
                                else
                                    appName = keyName;

                                if (is_ignored_app(keyName, appName) == false)
                                {
                                    switch (appName)
                                    {
                                        case "光CTIスマートコネクトサービス":
                                            {
                                                sms_installed = true;
                                                sms_guid = keyName;
                                                sms_version = rkApp.GetValue("DisplayVersion").ToString();
                                            }
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }


                }
                else
                {
                    // 32bit OS

                    string subPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

                    using RegistryKey uninstkey = Registry.LocalMachine.OpenSubKey(subPath, false);
                    // The 32-bit branch has only one Uninstall list and reads it through
                    // Registry.LocalMachine directly.
                    if (uninstkey != null)
                    {
                        foreach (string keyName in uninstkey.GetSubKeyNames())
                        {
                            string appName = null;
                            using (RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(subPath + @"\" + keyName, false))
                            {
                                if (rkApp.GetValue("DisplayName") != null)
                                    appName = rkApp.GetValue("DisplayName").ToString();
                                else
                                    appName = keyName;

                                if (is_ignored_app(keyName, appName) == false)
                                {
                                    switch (appName)
                                    {
                                        case "光CTIスマートコネクトサービス":
                                            {
                                                sms_installed = true;
                                                sms_guid = keyName;
                                                sms_version = rkApp.GetValue("DisplayVersion").ToString();
                                            }
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }

                }
                // True whether or not the service was found; callers read sms_installed for that.
                return true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Skips subkeys whose name starts with "KB", such as update entries, and entries whose
        /// name is wrapped in braces. Because appName falls back to the subkey name only when
        /// DisplayName is missing, a braced product-code key that has a DisplayName is kept. The
        /// same key without a DisplayName is ignored.
        /// </summary>
        private bool is_ignored_app(string subKey, string appName)
        {
            // "KB"から始まるものは除外
            if (subKey.StartsWith("KB")) return true;

            // "{"から始まって、"}"で終わるものは除外
            if (appName.StartsWith("{") && appName.EndsWith("}")) return true;


            return false;
        }


        private string get_msi_version(string msi_fpath)
        {
            // Creates the Windows Installer automation object through its COM ProgID; OpenDatabase
            // with mode 0 opens the package read-only.
            Type m_type = Type.GetTypeFromProgID("WindowsInstaller.Installer");
            WindowsInstaller.Installer installer =
                (WindowsInstaller.Installer)Activator.CreateInstance(m_type);

            //DBのOpen
            WindowsInstaller.Database database = installer.OpenDatabase(msi_fpath, 0);

            // Reads ProductVersion from the package's Property table. Fetch returns the first row,
            // and record[1] is its first field, since Windows Installer records are 1-based. A
            // package without that property makes Fetch return null and the indexer throw, which
            // the caller's catch absorbs.
            WindowsInstaller.View view = database.OpenView(
                "SELECT `Value` FROM `Property` WHERE `Property`='ProductVersion'");

            // クエリの実行
            WindowsInstaller.Record record = null;
            view.Execute(record);
            record = view.Fetch();

            // バージョンの取り出し
            return record[1].ToString();
        }

        /// <summary>
        /// Runs when the application exits, including logoff and shutdown. Hiding the icon before
        /// disposing it keeps it from lingering in the notification area.
        /// </summary>
        private void Current_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                logger.Debug("ログオフ・シャットダウン処理");

                // NotifyIcon
                _notify.Visible = false;
                _notify.Dispose();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// コンピュータ情報を取得
        /// </summary>
        private bool get_computer_info()
        {
            // Picks the first adapter that is up, is not loopback or tunnel and does not carry the
            // excluded loopback adapter name, then takes the first IPv4 address on it outside
            // 169.254.x.x. An adapter without such an address still writes its gateway and MAC and
            // the loop moves on. When no adapter has a usable IPv4 address, the fields end up
            // holding the last qualifying adapter's values.
            var flg = false;

            // IPv4が取得できたかチェック
            var ip4_result = false;

            try
            {
                // PC名取得
                pc_name = Dns.GetHostName();

                // NIC分ループ
                NetworkInterface[] nifs = NetworkInterface.GetAllNetworkInterfaces();
                // Adapters are tested in the order GetAllNetworkInterfaces returns them, so that
                // order decides which adapter wins.
                foreach (NetworkInterface nif in nifs)
                {
                    // 使用状態が稼働中であるかどうか
                    // ループバックアダプター
                    // トンネル型カプセル化インターフェイス
                    // Npcapの疑似NIC
                    if (nif.OperationalStatus == OperationalStatus.Up && nif.NetworkInterfaceType != NetworkInterfaceType.Loopback && nif.NetworkInterfaceType != NetworkInterfaceType.Tunnel && nif.Name.IndexOf("Npcap Loopback Adapter") < 0)
                    {
                        // IPアドレスを取得
                        var ip = nif.GetIPProperties();

                        //  IPアドレスを取得
                        UnicastIPAddressInformationCollection ip2 = ip.UnicastAddresses;
                        foreach (UnicastIPAddressInformation ip3 in ip2)
                        {
                            ip_addr = ip3.Address.ToString();

                            // IPv4のみ取得する
                            // [169.254.0.0 ～ 169.254.255.255] は取得しない
                            if (ip3.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && ip_addr.StartsWith("169.254.") == false)
                            {
                                ip4_result = true;

                                // IPv4が取得できたらループを抜ける
                                break;
                            }
                        }

                        // ネットワークアドレスの取得
                        GatewayIPAddressInformationCollection gw = ip.GatewayAddresses;
                        foreach (GatewayIPAddressInformation gw_ip in gw)
                        {
                            // Only the first gateway is kept; an adapter with no gateway leaves
                            // gw_addr as set by an earlier adapter, or null.
                            gw_addr = gw_ip.Address.ToString();

                            // ネットワークアドレスは一つ取得で終わり
                            break;
                        }

                        // Mac Address取得
                        var macAddr = nif.GetPhysicalAddress();
                        // PhysicalAddress.ToString gives the bytes as uppercase hex with no
                        // separators, e.g. 001122AABBCC.
                        mac_addr = macAddr.ToString();

                        // The outer loop stops at the first adapter that gave a usable IPv4
                        // address, so the MAC and gateway recorded belong to that same adapter.
                        if (ip4_result == true)
                        {
                            // IPv4が取得できたらループを抜ける
                            break;
                        }
                    }
                }

                flg = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }

            // flg is true whenever the loop finished, even if no adapter qualified.
            return flg;
        }

        /// <summary>
        /// Encodes the text as UTF-16 (Encoding.Unicode), encrypts it with AES-128 in CBC mode with
        /// PKCS7 padding, and returns Base64. A 10-character string becomes 20 bytes, pads to 32
        /// and yields 44 Base64 characters. Any failure, including key or IV bytes that are not 16
        /// long, returns an empty string instead of throwing.
        /// </summary>
        private string Encrypt(string text)
        {
            try
            {
                var aes = new AesCryptoServiceProvider();

                // A KeySize of 128 means AES-128; the 16-byte IV and key assigned next must match
                // these sizes.
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                // Decrypt must decode with the same UTF-16 encoding; reading these bytes as UTF-8
                // would not give the original text back.
                var src = Encoding.Unicode.GetBytes(text);

                using (var encrypt = aes.CreateEncryptor())
                {
                    // TransformFinalBlock applies the padding and returns the whole ciphertext in
                    // one call.
                    var dest = encrypt.TransformFinalBlock(src, 0, src.Length);
                    return Convert.ToBase64String(dest);
                }
            }
            catch
            {
                // エラー発生時には、空文字を返す

                return "";
            }
        }

        /// <summary>
        /// Reverses Encrypt: Base64 to bytes, AES-128-CBC with the same key, IV and PKCS7 padding,
        /// then UTF-16 decoding. Invalid Base64, a length that is not a multiple of 16 or bad
        /// padding all end in the catch and return an empty string.
        /// </summary>
        private string Decrypt(string text)
        {
            try
            {
                var aes = new AesCryptoServiceProvider();

                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                var src = Convert.FromBase64String(text);

                using (var decrypt = aes.CreateDecryptor())
                {
                    var dest = decrypt.TransformFinalBlock(src, 0, src.Length);
                    return Encoding.Unicode.GetString(dest);
                }
            }
            catch
            {
                // エラー発生時には、空文字を返す

                return "";
            }
        }

        /// <summary>
        /// 画面表示（クローズボタン）
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Before login frm_close_flag is false and the close goes ahead. Afterwards the close
            // is cancelled and the window is minimized and removed from the taskbar, so the tray
            // icon and connection stay alive.
            try
            {
                logger.Debug("クローズ前処理");

                // ×ボタンで画面を終了イベントをキャンセルします。
                if (frm_close_flag == true)
                {
                    // Cancelling keeps the window object usable, so ShowWindow can bring it back
                    // later.
                    e.Cancel = true;
                }

                WindowState = WindowState.Minimized;
                ShowInTaskbar = false;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 画面クローズ後の処理
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // Undoes the constructor's subscriptions. SystemEvents events are static, so without
            // removing the handlers this window would stay referenced and keep receiving power and
            // session events. It then stops the keepalive timer, removes the tray icon and
            // unregisters from the service.
            try
            {
                logger.Debug("クローズ後処理");

                // base.OnClosed raises the Closed event before the cleanup below runs.
                base.OnClosed(e);

                // Unsubscribe on shutdown, too
                Application.Current.Exit -= Current_Exit;
                logger.Debug("イベントを解放");

                // スリープ＆レジューム検知イベント解放
                SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;
                logger.Debug("スリープ＆レジューム検知イベント解放");

                // 現在ログインユーザーの変更検知イベント解放
                SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;
                logger.Debug("現在ログインユーザーの変更検知イベント解放");

                // タイマー
                if (_timer != null)
                {
                    // Stopping the timer and dropping the reference ends further keepalive ticks
                    // before the client is closed.
                    _timer.Stop();
                    _timer = null;
                    logger.Debug("キープアライブのためのタイマー停止");
                }

                // NotifyIcon
                _notify.Visible = false;
                _notify.Dispose();
                logger.Debug("タスクトレイのアイコンを削除");

                var settings = Properties.Settings.Default;

                // サーバー通信切断
                if (_client != null)
                {
                    // Same reopen pattern as in the Suspend case: a channel that is not Opened is
                    // replaced by a freshly opened one, so UnRegist can still be sent on exit.
                    if (_client.State != CommunicationState.Opened)
                    {
                        _client.Abort();
                        _client = new DuplexServiceClient(new InstanceContext(this));
                        _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/DuplexService/");
                        _client.Open();
                    }
                    if (_client.State == CommunicationState.Opened)
                    {
                        _client.UnRegist(Environment.MachineName + " [user : " + Environment.UserName + "]");
                        logger.Debug("SCSから接続を解除する");
                    }
                    _client.Close();
                    _client = null;
                }

                logger.Debug("クローズ後処理完了");
            }
            catch (System.ServiceModel.FaultException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.TimeoutException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
        }

        /// <summary>
        /// タスクトレイアイコンをクリック時に画面を表示します
        /// </summary>
        private void ShowWindow()
        {
            // Restores the hidden window: it is made visible, un-minimized, brought to the front
            // and shown in the taskbar again, reversing what OnClosing did.
            try
            {
                logger.Debug("メインウインドウ表示");

                // ウインドウ表示
                this.Visibility = Visibility.Visible;

                // Only a minimized window is reset to Normal; a maximized one keeps its state.
                if (WindowState == WindowState.Minimized) WindowState = WindowState.Normal;
                Show();
                Activate();
                ShowInTaskbar = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        // 着信記録画面を表す
        private void MenuItem_着信記録_Click(object sender, RoutedEventArgs e)
        {
            // Each menu handler creates a new modeless window, so clicking the same item twice
            // opens two instances; Activate brings the new one to the front.
            Frm_着信記録 dlg = new Frm_着信記録();
            dlg.Show();
            dlg.Activate();
        }

        // 顧客マスタ登録・メンテ画面を表す
        private void MenuItem_顧客アドレス帳_Click(object sender, RoutedEventArgs e)
        {
            Frm_顧客アドレス帳 dlg = new Frm_顧客アドレス帳();
            dlg.Show();
            dlg.Activate();
        }

        //　SCSに接続しているクライアント一覧
        private void MenuItem_接続中クライアント_Click(object sender, RoutedEventArgs e)
        {
            Frm_接続中クライアント dlg = new Frm_接続中クライアント();
            dlg.Show();
            dlg.Activate();
        }


        // SIPサーバー接続設定
        private void MenuItem_SIPサーバー接続設定_Click(object sender, RoutedEventArgs e)
        {
            Frm_SIPサーバー接続設定 dlg = new Frm_SIPサーバー接続設定();
            dlg.Show();
            dlg.Activate();
        }

        // 収容回線
        private void MenuItem_収容回線_Click(object sender, RoutedEventArgs e)
        {
            Frm_収容回線 dlg = new Frm_収容回線();
            dlg.Show();
            dlg.Activate();
        }

        // メールアカウント
        private void MenuItem_メールアカウント_Click(object sender, RoutedEventArgs e)
        {
            Frm_メールアカウント dlg = new Frm_メールアカウント();
            dlg.Show();
            dlg.Activate();
        }

        // 通知先メールアドレス
        private void MenuItem_通知先メールアドレス_Click(object sender, RoutedEventArgs e)
        {
            Frm_通知先メールアドレス dlg = new Frm_通知先メールアドレス();
            dlg.Show();
            dlg.Activate();
        }

        // 通知先LINEアクセストークン
        private void MenuItem_通知先LINEアクセストークン_Click(object sender, RoutedEventArgs e)
        {
            Frm_通知先LINEアクセストークン dlg = new Frm_通知先LINEアクセストークン();
            dlg.Show();
            dlg.Activate();
        }

        // メッセージ定義（メール用）
        private void MenuItem_メッセージ定義メール用_Click(object sender, RoutedEventArgs e)
        {
            Frm_メッセージ定義メール用 dlg = new Frm_メッセージ定義メール用();
            dlg.Show();
            dlg.Activate();
        }

        // メッセージ定義（LINE用）
        private void MenuItem_メッセージ定義LINE用_Click(object sender, RoutedEventArgs e)
        {
            Frm_メッセージ定義LINE用 dlg = new Frm_メッセージ定義LINE用();
            dlg.Show();
            dlg.Activate();
        }

        // メッセージ定義（トースト用）
        private void MenuItem_メッセージ定義トースト用_Click(object sender, RoutedEventArgs e)
        {
            Frm_メッセージ定義トースト用 dlg = new Frm_メッセージ定義トースト用();
            dlg.Show();
            dlg.Activate();
        }

        // 電話番号検索サイト
        private void MenuItem_電話番号検索サイト_Click(object sender, RoutedEventArgs e)
        {
            Frm_電話番号検索サイト dlg = new Frm_電話番号検索サイト();
            dlg.Show();
            dlg.Activate();
        }

        // 着信時URL呼出
        private void MenuItem_着信時URL呼出_Click(object sender, RoutedEventArgs e)
        {
            Frm_着信時URL呼出 dlg = new Frm_着信時URL呼出();
            dlg.Show();
            dlg.Activate();
        }

        // 着信時コマンド呼出
        private void MenuItem_着信時コマンド呼出_Click(object sender, RoutedEventArgs e)
        {
            Frm_着信時コマンド呼出 dlg = new Frm_着信時コマンド呼出();
            dlg.Show();
            dlg.Activate();
        }

        // EXCELデータ出力
        private void MenuItem_EXCELデータ出力_Click(object sender, RoutedEventArgs e)
        {
            Frm_EXCELデータ出力 dlg = new Frm_EXCELデータ出力();
            dlg.Show();
            dlg.Activate();
        }

        // CSVデータ出力
        private void MenuItem_CSVデータ出力_Click(object sender, RoutedEventArgs e)
        {
            Frm_CSVデータ出力 dlg = new Frm_CSVデータ出力();
            dlg.Show();
            dlg.Activate();
        }

        // オンラインヘルプ(Web)
        private void MenuItem_オンラインヘルプ_Click(object sender, RoutedEventArgs e)
        {
            // Opens the online help page by passing its URL to Process.Start; the next handler
            // does the same for a fixed external notification-service page.
            var info = new ProcessStartInfo("https://vendor.example/wp/?page_id=20865");
            Process.Start(info);
        }

        // LINE_Notifyを開く
        private void MenuItem_LINE_Notifyを開く_Click(object sender, RoutedEventArgs e)
        {
            var info = new ProcessStartInfo("https://notify-bot.line.me/ja/");
            Process.Start(info);
        }

        // オンラインアクティベーション
        private void MenuItem_オンラインアクティベーション_Click(object sender, RoutedEventArgs e)
        {
            Frm_オンラインアクティベーション dlg = new Frm_オンラインアクティベーション();
            dlg.Show();
            dlg.Activate();
        }

        // データバックアップ
        private void MenuItem_データバックアップ_Click(object sender, RoutedEventArgs e)
        {
            Frm_データバックアップ dlg = new Frm_データバックアップ();
            dlg.Show();
            dlg.Activate();
        }

        // ユーザ管理
        private void MenuItem_ユーザー管理_Click(object sender, RoutedEventArgs e)
        {
            Frm_ユーザー管理 dlg = new Frm_ユーザー管理();
            dlg.Show();
            dlg.Activate();
        }

        // バージョン情報
        private void MenuItem_バージョン情報_Click(object sender, RoutedEventArgs e)
        {
            Frm_バージョン情報 dlg = new Frm_バージョン情報();
            dlg.Show();
            dlg.Activate();
        }

        // 色テーマ
        private void MenuItem_色テーマ_Click(object sender, RoutedEventArgs e)
        {
            Frm_色テーマ dlg = new Frm_色テーマ();
            dlg.Show();
            dlg.Activate();
        }

        // アプリケーションを終了
        private void MenuItem_終了_Click(object sender, RoutedEventArgs e)
        {
            // Shutdown ends the application; after login the window's close button only minimizes,
            // so this menu item is the exit path.
            if (Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }

        // サーバー通信＆定期実行、収納処理
        private bool SCS_Connecting()
        {
            // Replaces any existing client with a new one, registers this machine and user with
            // the service, and starts the keepalive timer. Returns true only when all of that
            // succeeded. Each failure is reported, aborts and clears _client and returns false,
            // and the constructor then stops before enabling the full menu.
            var r = false;
            try
            {
                logger.Debug("SCS接続処理");

                var settings = Properties.Settings.Default;

                // サーバー通信切断
                if (_client != null)
                {
                    // Any previous client is unregistered and closed first, so only one proxy from
                    // this window is in use.
                    if (_client.State == CommunicationState.Opened)
                    {
                        _client.UnRegist(Environment.MachineName + " [user : " + Environment.UserName + "]");
                        logger.Debug("_client.Close　完了");
                    }
                    _client.Close();
                    _client = null;
                }

                _client = new DuplexServiceClient(new InstanceContext(this));
                // The address is built from Settings.SvrAddr with the fixed port 55963 and path.
                // The same expression appears in the timer, the power handler and OnClosed, so
                // every reconnect targets whatever SvrAddr holds at that time.
                _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/DuplexService/");
                // Regist opens the channel implicitly; a wrong address or a stopped service
                // surfaces here as a TimeoutException or CommunicationException.
                _client.Regist(Environment.MachineName + " [user : " + Environment.UserName + "]");
                logger.Debug("_client.Regist　完了");

                // Keepaliveのためのタイマー
                logger.Debug("キープアライブのためのタイマー処理");
                _timer = new DispatcherTimer();
                // 300000 ms is 300 seconds, so KeepAlive is sent every five minutes.
                _timer.Interval = TimeSpan.FromMilliseconds(300000); //300秒
                // DispatcherTimer ticks run on the UI thread. When _client is null, for example
                // after a failure or during sleep, a tick does nothing, so the connection is only
                // rebuilt when Resume or a restart creates a client again.
                _timer.Tick += (sender, e) =>
                {
                    try
                    {
                        // サーバー通信切断
                        if (_client != null)
                        {
                            // A channel that is no longer Opened is aborted and replaced with a
                            // freshly opened client before KeepAlive is sent.
                            if (_client.State != CommunicationState.Opened)
                            {
                                _client.Abort();
                                _client = new DuplexServiceClient(new InstanceContext(this));
                                _client.Endpoint.Address = new EndpointAddress("http://" + settings.SvrAddr + ":55963/CTI_SmartConnectService/DuplexService/");
                                _client.Open();
                            }
                            // KeepAlive sends the same machine and user string as Regist.
                            if (_client.State == CommunicationState.Opened)
                            {
                                _client.KeepAlive(Environment.MachineName + " [user : " + Environment.UserName + "]");
                            }
                        }
                    }
                    catch (System.ServiceModel.FaultException)
                    {
                        // The tick's catches mirror the outer ones: report, abort and null
                        // _client, after which later ticks skip their work.
                        Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                        // サーバー通信切断
                        if (_client != null)
                        {
                            _client.Abort();
                            _client.Close();
                            _client = null;
                        }
                    }
                    catch (System.TimeoutException)
                    {
                        Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                        // サーバー通信切断
                        if (_client != null)
                        {
                            _client.Abort();
                            _client.Close();
                            _client = null;
                        }
                    }
                    catch (System.ServiceModel.CommunicationException)
                    {
                        Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                        // サーバー通信切断
                        if (_client != null)
                        {
                            _client.Abort();
                            _client.Close();
                            _client = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logs_MessageBox.Show(ex.Message, "エラー",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Hand);

                        // サーバー通信切断
                        if (_client != null)
                        {
                            _client.Abort();
                            _client.Close();
                            _client = null;
                        }
                    }
                };
                // The timer starts only after Regist succeeded; if Regist throws, no timer is
                // created.
                _timer.Start();

                r = true;
            }
            catch (System.ServiceModel.FaultException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.TimeoutException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (System.ServiceModel.CommunicationException)
            {
                Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);

                // サーバー通信切断
                if (_client != null)
                {
                    _client.Abort();
                    _client.Close();
                    _client = null;
                }
            }

            return r;
        }

        /// <summary>
        /// コンテキストメニュー表示制御
        /// </summary>
        private void control_ContextMenu(string _remove_menuList)
        {
            // Removes tray-menu items whose text contains a keyword that also appears in
            // _remove_menuList, then tidies separators. Matching is substring-based on both sides,
            // so "バージョン" in the list removes any item whose header contains it.
            try
            {
                // With nothing to hide, the full menu stays as defined in resources.
                if (string.IsNullOrEmpty(_remove_menuList) == true)
                {
                    return;
                }

                // メニューは配下に MenuItem と Separator で構成されている。
                int j;
                // Walks from the last index down so that RemoveAt does not shift the items still
                // to be visited.
                for (j = _notify.ContextMenu.Items.Count - 1; j >= 0; j--)
                {
                    // For WPF items ToString includes the type name and, for a MenuItem, its
                    // header, e.g. "System.Windows.Controls.MenuItem Header:着信記録 Items.Count:0"; a
                    // separator gives "System.Windows.Controls.Separator". The keyword and
                    // "Separator" tests below rely on this text.
                    string menuName = _notify.ContextMenu.Items.GetItemAt(j).ToString();

                    if (menuName.ToString().IndexOf("着信記録") >= 0)
                    {
                        if (_remove_menuList.IndexOf("着信記録") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                    if (menuName.ToString().IndexOf("顧客アドレス帳") >= 0)
                    {
                        if (_remove_menuList.IndexOf("顧客アドレス帳") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                    if (menuName.ToString().IndexOf("ユーザー管理") >= 0)
                    {
                        if (_remove_menuList.IndexOf("ユーザー管理") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                    if (menuName.ToString().IndexOf("接続中クライアント") >= 0)
                    {
                        if (_remove_menuList.IndexOf("接続中クライアント") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                    if (menuName.ToString().IndexOf("詳細設定") >= 0)
                    {
                        if (_remove_menuList.IndexOf("詳細設定") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                    if (menuName.ToString().IndexOf("EXCELデータ出力") >= 0)
                    {
                        if (_remove_menuList.IndexOf("EXCELデータ出力") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                    if (menuName.ToString().IndexOf("CSVデータ出力") >= 0)
                    {
                        if (_remove_menuList.IndexOf("CSVデータ出力") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                    if (menuName.ToString().IndexOf("データバックアップ") >= 0)
                    {
                        if (_remove_menuList.IndexOf("データバックアップ") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }

                    if (menuName.ToString().IndexOf("オンラインアクティベーション") >= 0)
                    {
                        if (_remove_menuList.IndexOf("オンラインアクティベーション") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                    if (menuName.ToString().IndexOf("オンラインヘルプ") >= 0)
                    {
                        if (_remove_menuList.IndexOf("オンラインヘルプ") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }

                    if (menuName.ToString().IndexOf("バージョン") >= 0)
                    {
                        if (_remove_menuList.IndexOf("バージョン") >= 0)
                        {
                            _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                        }
                    }
                }

                // Separator が連続した場合は1つに収める処理
                var old_menuName = "";
                // Second pass, also bottom-up: a separator directly above another separator is
                // removed, and a separator at index 0 is removed. Example: A, Sep, Sep, B becomes
                // A, Sep, B, and Sep, A becomes A. A separator at the bottom of the menu is left
                // in place.
                for (j = _notify.ContextMenu.Items.Count - 1; j >= 0; j--)
                {
                    var menuName = _notify.ContextMenu.Items.GetItemAt(j).ToString();

                    if (old_menuName.IndexOf("Separator") >= 0 && menuName.IndexOf("Separator") >= 0)
                    {
                        _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                    }

                    if (j == 0 && menuName.IndexOf("Separator") >= 0)
                    {
                        _notify.ContextMenu.Items.RemoveAt(j); // 非表示
                    }
                    // old_menuName holds the text of the item just below the current one, because
                    // the loop moves upward.
                    old_menuName = menuName;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Callback from the service. A message titled "サービスからの通知" with text "クライアント生存確認" is a
        /// client liveness check and is ignored; anything else appears as a balloon tip for 1000 ms
        /// and is logged.
        /// </summary>
        public void SendData(string title, string msg)
        {
            try
            { 
                if (title == "サービスからの通知" && msg == "クライアント生存確認")
                {
                    // クライアント生存確認の通知時は何もせず
                }
                else
                {
                    _notify.ShowBalloonTip(1000, title, msg, NotifyIcon.ToolTipIconEx.Info);

                    logger.Debug("SCSコールバック（着信記録メッセージ）: title=" + title + ", msg=" + msg);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Callback for an incoming call. It loads the command rules on each call and runs every
        /// enabled rule whose called and calling numbers both match, so several rules can fire for
        /// one call. Each rule's command is filled with the call's values and run through the
        /// interpreter named by ComSpec with /c, hidden and not waited for.
        /// </summary>
        public void Notify_CommandCall(string tyakusin_nichiji, string from, string to, long kokyaku_id, string kokyaku_name, string tantou_name, string syubetsu)
        {
            try
            { 
                logger.Debug(string.Format("SCSコールバック（着信時コマンド呼出の通知）: tyakusin_nichiji={0}, from={1}, to={2}, kokyaku_id={3}, kokyaku_name={4}, tantou_name={5}, syubetsu={6}",
                    tyakusin_nichiji, from, to, kokyaku_id, kokyaku_name, tantou_name, syubetsu));

                着信時コマンド呼出一覧 tbl_comm = new 着信時コマンド呼出一覧();

                foreach (着信時コマンド呼出 _item in tbl_comm.d_着信時コマンド呼出)
                {
                    // 有効 is compared as text, so only the exact string "True" enables a rule.
                    if (_item.有効 == "True")
                    {
                        // ハイフンやスペースを取る等して比較しやすいようにしておく
                        string _from = (from ?? "").Replace("-", "").Replace(" ", "").Trim();
                        // Hyphens and spaces are removed so that "03-1234 5678" and "0312345678"
                        // compare equal.
                        string _to = (to ?? "").Replace("-", "").Replace(" ", "").Trim();

                        // "{{全て}}" matches any number. Otherwise the rule value with hyphens and
                        // spaces removed is compared exactly, and if that differs the raw rule
                        // value is tried as a regular expression against the normalized number.
                        // Rule "^090" matches "09012345678" by regex, while "03-1234" fails
                        // against "0312345678" because the pattern keeps its hyphen. An empty rule
                        // value matches every number; an invalid pattern throws and ends the loop.
                        if ((_item.着信TEL ?? "").Trim() != "{{全て}}")
                        {
                            // 非正規表現時
                            if ((_item.着信TEL ?? "").Replace("-", "").Replace(" ", "").Trim() != _to)
                            {
                                // 正規表現
                                if (!Regex.IsMatch(_to, _item.着信TEL ?? ""))
                                {
                                    // continue skips only this rule; the remaining rules are still
                                    // checked.
                                    continue;
                                }
                            }
                        }

                        if ((_item.相手TEL ?? "").Trim() != "{{全て}}")
                        {
                            // 非正規表現時
                            if ((_item.相手TEL ?? "").Replace("-", "").Replace(" ", "").Trim() != _from)
                            {
                                // 正規表現
                                if (!Regex.IsMatch(_from, _item.相手TEL ?? ""))
                                {
                                    continue;
                                }
                            }
                        }

                        // 結果項目の変数を置換する（コマンドの特殊文字は取り除く）
                        var cmd = _item.呼出コマンド ?? "";
                        // Each placeholder is replaced with the call value after
                        // sanitize_cmd_value strips interpreter special characters. The phone
                        // numbers inserted are the normalized ones, and kokyaku_id, a long, is
                        // inserted as its digits.
                        cmd = cmd.Replace("{{着信日時}}", sanitize_cmd_value(tyakusin_nichiji));
                        cmd = cmd.Replace("{{相手TEL}}", sanitize_cmd_value(_from));
                        cmd = cmd.Replace("{{着信TEL}}", sanitize_cmd_value(_to));
                        cmd = cmd.Replace("{{顧客ID}}", kokyaku_id.ToString());
                        cmd = cmd.Replace("{{会社名}}", sanitize_cmd_value(kokyaku_name));
                        cmd = cmd.Replace("{{担当者名}}", sanitize_cmd_value(tantou_name));
                        cmd = cmd.Replace("{{種別}}", sanitize_cmd_value(syubetsu));

                        logger.Debug("SCSコールバック（着信時コマンド呼出の通知）: " + cmd);

                        // An empty template gives an empty command, which is skipped.
                        if (string.IsNullOrEmpty(cmd) == false)
                        { 
                            using Process _proc = new Process();
                            // ComSpec names the system command interpreter; UseShellExecute must
                            // be false for CreateNoWindow to take effect.
                            _proc.StartInfo.FileName = System.Environment.GetEnvironmentVariable("ComSpec");
                            _proc.StartInfo.UseShellExecute = false;
                            _proc.StartInfo.CreateNoWindow = true;
                            // "/c" runs the whole filled template as one command line and then
                            // ends the interpreter.
                            _proc.StartInfo.Arguments = "/c " + cmd;
                            // The using declaration disposes the Process object at the end of this
                            // block, which releases its handle without stopping the started
                            // command.
                            _proc.Start();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }

        }

        // コマンドに埋め込む値から、コマンドプロンプトの特殊文字を取り除く
        private static string sanitize_cmd_value(string value)
        {
            // Returns "" for null or empty input. Otherwise it deletes &, |, <, >, ^, double
            // quote, %, ! and CR/LF: "A&B <株>" becomes "AB 株".
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            return Regex.Replace(value, "[&|<>^\"%!\\r\\n]", "");
        }

        // URLに埋め込む値をURLエンコードする
        private static string escape_url_value(string value)
        {
            // Percent-encodes the value with Uri.EscapeDataString: "A&B" becomes "A%26B" and a
            // space becomes %20. Null or empty input gives "".
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            return Uri.EscapeDataString(value);
        }

        /// <summary>
        /// Uses the same number matching as Notify_CommandCall, but against the URL rules. Each
        /// matching enabled rule's URL has its placeholders replaced with URL-encoded values and is
        /// passed to Process.Start, so several pages can open for one call. Only the placeholder
        /// values are encoded; the rest of the template is used as written.
        /// </summary>
        public void Notify_URLCall(string tyakusin_nichiji, string from, string to, long kokyaku_id, string kokyaku_name, string tantou_name, string syubetsu)
        {
            try
            {
                logger.Debug(string.Format("SCSコールバック（着信時URL呼出の通知）: tyakusin_nichiji={0}, from={1}, to={2}, kokyaku_id={3}, kokyaku_name={4}, tantou_name={5}, syubetsu={6}",
                    tyakusin_nichiji, from, to, kokyaku_id, kokyaku_name, tantou_name, syubetsu));

                着信時URL呼出一覧 tbl_url = new 着信時URL呼出一覧();

                foreach (着信時URL呼出 _item in tbl_url.d_着信時URL呼出)
                {
                    if (_item.有効 == "True")
                    {
                        // ハイフンやスペースを取る等して比較しやすいようにしておく
                        string _from = (from ?? "").Replace("-", "").Replace(" ", "").Trim();
                        string _to = (to ?? "").Replace("-", "").Replace(" ", "").Trim();

                        if ((_item.着信TEL ?? "").Trim() != "{{全て}}")
                        {
                            // 非正規表現時
                            if ((_item.着信TEL ?? "").Replace("-", "").Replace(" ", "").Trim() != _to)
                            {
                                // 正規表現
                                if (!Regex.IsMatch(_to, _item.着信TEL ?? ""))
                                {
                                    continue;
                                }
                            }
                        }

                        if ((_item.相手TEL ?? "").Trim() != "{{全て}}")
                        {
                            // 非正規表現時
                            if ((_item.相手TEL ?? "").Replace("-", "").Replace(" ", "").Trim() != _from)
                            {
                                // 正規表現
                                if (!Regex.IsMatch(_from, _item.相手TEL ?? ""))
                                {
                                    continue;
                                }
                            }
                        }

                        // 結果項目の変数を置換する（値はURLエンコードする）
                        var url = _item.呼出URL ?? "";
                        url = url.Replace("{{着信日時}}", escape_url_value(tyakusin_nichiji));
                        url = url.Replace("{{相手TEL}}", escape_url_value(_from));
                        url = url.Replace("{{着信TEL}}", escape_url_value(_to));
                        // kokyaku_id needs no encoding because a long's text contains only digits
                        // and possibly a minus sign.
                        url = url.Replace("{{顧客ID}}", kokyaku_id.ToString());
                        url = url.Replace("{{会社名}}", escape_url_value(kokyaku_name));
                        url = url.Replace("{{担当者名}}", escape_url_value(tantou_name));
                        url = url.Replace("{{種別}}", escape_url_value(syubetsu));

                        logger.Debug("SCSコールバック（着信時URL呼出の通知）: " + url);

                        if (string.IsNullOrEmpty(url) == false)
                        {
                            // A failure to start the URL throws into the catch below, which also
                            // skips the rules after it.
                            Process.Start(url);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
    }
}
