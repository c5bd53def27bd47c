/*
 * Shows the currently connected clients in a read-only grid. The grid's data object is rebuilt in
 * three places: when the window opens, on every tick of a one-minute timer, and when the refresh
 * button is pressed. The timer is a DispatcherTimer, so its handler runs on the UI thread and can
 * replace the DataContext directly. Closing stops the timer first and then saves the window bounds
 * under this window's own settings keys, using the same -1 "never saved" scheme that the restore
 * step checks.
 */
using log4net;
using System;
using System.Reflection;
using System.Windows.Threading;

namespace WpfSmartConnect
{
    public partial class Frm_接続中クライアント : MahApps.Metro.Controls.MetroWindow
    {
        // ロガー取得
        ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This is created in the constructor and cleared in OnClosing. It stays null if
        /// construction fails before the timer is created.
        /// </summary>
        private DispatcherTimer _timer = null;

        // ------------------------
        // 接続中クライアント画面構築処理
        // ------------------------
        public Frm_接続中クライアント()
        {
            try
            {
                this.InitializeComponent();
                this.RecoverWindowBounds();

                // 接続中クライアント情報格納先参照関連付け
                this.dg_ichiran.DataContext = new 接続中クライアント一覧();

                // 定周期データ抽出設定
                _timer = new DispatcherTimer();
                // An interval of 60000 milliseconds gives one refresh per minute.
                _timer.Interval = TimeSpan.FromMilliseconds(60000);
                _timer.Tick += (s, e) =>
                {
                    // A failed refresh is shown and the timer keeps running, so the next tick
                    // tries again and shows another box each minute the failure lasts.
                    try
                    {
                        // 接続中クライアント情報格納先参照関連付け
                        this.dg_ichiran.DataContext = new 接続中クライアント一覧();
                    }
                    catch (Exception ex)
                    {
                        Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                };
                // The timer starts only after the first load, so the first tick comes one minute
                // after the window opens.
                _timer.Start();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // -----------------------
        // 終了ボタン押下処理
        // -----------------------
        private void Btn_Cancel_Click(object sender, System.Windows.RoutedEventArgs e) => this.Close();

        // -----------------------
        // 再表示ボタン押下処理
        // -----------------------
        private void Btn_DispUpdate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // This refreshes at once without restarting the timer, so the next automatic refresh
            // keeps the timer's own schedule.
            try
            {
                // 接続中クライアント情報格納先参照関連付け
                this.dg_ichiran.DataContext = new 接続中クライアント一覧();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // ---------------------------------------
        // DataGrid加工処理
        // ---------------------------------------
        private void Dg_ichiran_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            // Only the ID property is hidden, and every other public property of the row type
            // becomes a column.
            try
            {
                // 列を加工する
                switch (e.PropertyName)
                {
                    // DB構造体に存在する項目のうち対象リスト以外の列を非表示とする
                    case "ID":
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // --------------------------
        // フォームクローズ時
        // --------------------------
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                logger.Debug("フォームクローズ時");
                // The timer is stopped before the window closes so no Tick fires against a closed
                // window. It is set to null only when it was running; it is null when the first
                // load failed before it was made.
                if (_timer != null && _timer.IsEnabled)
                {
                    _timer.Stop();
                    _timer = null;
                    logger.Debug("_timer.Stop() 完了");
                }

                // フォーム位置情報退避
                this.SaveWindowBounds();
                // Saving comes before base.OnClosing, so the bounds are written even if a Closing
                // handler cancels the close.
                base.OnClosing(e);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // フォームの位置情報をuser.configに退避
        private void SaveWindowBounds()
        {
            try
            {
                var st = WpfSmartConnect.Properties.Settings.Default;
                // The values are stored under keys with the 接続中クライアント_ prefix, which keeps this
                // window's bounds separate from those of other windows.
                st.接続中クライアント_WindowMaximized = this.WindowState == System.Windows.WindowState.Maximized;
                st.接続中クライアント_WindowLeft = Left;
                st.接続中クライアント_WindowTop = Top;
                st.接続中クライアント_WindowWidth = Width;
                st.接続中クライアント_WindowHeight = Height;
                st.Save();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        // user.config内の位置情報に基づいてフォームを表示
        private void RecoverWindowBounds()
        {
            try
            {
                var st = WpfSmartConnect.Properties.Settings.Default;
                // All four numbers at -1 with the window not maximized means nothing has been
                // saved yet, so the window is centered.
                if (st.接続中クライアント_WindowMaximized == false &&
                    st.接続中クライアント_WindowLeft == -1 &&
                    st.接続中クライアント_WindowTop == -1 &&
                    st.接続中クライアント_WindowWidth == -1 &&
                    st.接続中クライアント_WindowHeight == -1)
                {
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
                if (st.接続中クライアント_WindowLeft >= 0)
                {   // ディスプレイ外を表示しない様に、補正後の位置が画面内チェック
                    // A saved position is restored only when the far edge stays inside the virtual
                    // screen. A negative Left or Top is never restored.
                    if ((st.接続中クライアント_WindowLeft + st.接続中クライアント_WindowWidth) < System.Windows.SystemParameters.VirtualScreenWidth)
                    {
                        this.Left = st.接続中クライアント_WindowLeft;
                    }
                }
                if (st.接続中クライアント_WindowTop >= 0)
                {
                    if ((st.接続中クライアント_WindowTop + st.接続中クライアント_WindowHeight) < System.Windows.SystemParameters.VirtualScreenHeight)
                    {
                        this.Top = st.接続中クライアント_WindowTop;
                    }
                }
                // A size is applied only when it is positive and no larger than the primary work
                // area, so the -1 marker is skipped.
                if (st.接続中クライアント_WindowWidth > 0 && st.接続中クライアント_WindowWidth <= System.Windows.SystemParameters.WorkArea.Width)
                {
                    this.Width = st.接続中クライアント_WindowWidth;
                }
                if (st.接続中クライアント_WindowHeight > 0 && st.接続中クライアント_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
                {
                    this.Height = st.接続中クライアント_WindowHeight;
                }
                // Maximize comes last, so the normal bounds set above are what the window returns
                // to when restored.
                if (st.接続中クライアント_WindowMaximized)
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
