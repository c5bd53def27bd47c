/*
 * Logs a dialog message through log4net at a level chosen from the dialog icon, then closes any
 * open window titled with the communication-error caption, then shows a Windows Forms message box
 * and returns the button pressed. Show reads the calling method and its class from the stack and
 * flattens the text to one log line. The list classes call it from their catch blocks, so a new
 * error dialog replaces an earlier communication-error one instead of stacking on it.
 */
using System;
using System.Windows;
using log4net;
using System.Reflection;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace WpfSmartConnect
{
    /// <summary>
    /// メッセージボックスクラスです。
    /// </summary>
    class Logs_MessageBox
    {
        // *********************************************************************************************************
        // このクラスはログの出力とメッセージボックス出力の機能を提供します。（警告ダイアログ対応）
        // *********************************************************************************************************

        private const int WM_CLOSE = 0x0010;
        /// <summary>
        /// FindWindow returns the first top-level window whose title matches exactly; a null class
        /// name matches any window class, and IntPtr.Zero means none was found.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
        /// <summary>
        /// SendMessage is synchronous, returning only after the target window has handled the
        /// message, so the old dialog is gone before the new one opens.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// ログの出力とメッセージボックスを出力します。
        /// </summary>
        public static System.Windows.Forms.DialogResult Show(string text, string caption, System.Windows.Forms.MessageBoxButtons mbutton, System.Windows.Forms.MessageBoxIcon mbicon)
        {
            // *********************************************************************************************************
            // 機能：ログの出力とメッセージボックスを出力します。（警告ダイアログ対応）
            // 補足：logs_messagebox.Show() は、Windows.Forms.MessageBox.Show() と同様の使い方で利用することが出来ます。
            //  ・text      → ダイアログのメッセージ内容
            //  ・caption   → ダイアログのタイトル名
            //  ・mbutton   → ダイアログのボタン仕様（OK、YESNO等）
            //  ・mbicon    → ダイアログのアイコン仕様（info、Error等）
            // *********************************************************************************************************
            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            // ログの出力（メッセージ、呼出元のメソッド名、名前空間を取得）
            // Frame 1 is the method that called Show, not Show itself; from a list class
            // constructor the log reads Method Name is .ctor() and Class Name is
            // WpfSmartConnect.顧客アドレス帳一覧, for example.
            StackFrame frame = new StackFrame(1);
            string calledMethodName = frame.GetMethod().Name;
            string callerClassName = frame.GetMethod().ReflectedType.FullName; // 名前空間を取得

            // ログレベル（info、warn、error、debug）
            // Infoログレベル
            text = exchange_japanese(text);
            // Information and Asterisk share one enum value, as do Error, Hand and Stop, and also
            // Warning and Exclamation; Question and None fall through to Debug.
            if (mbicon == System.Windows.Forms.MessageBoxIcon.Information || mbicon == System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                // Carriage returns and line feeds are removed with no space inserted, so the
                // multi-line timeout text logs as one line with its sentences joined.
                log.Info(text.Replace("\r", "").Replace("\n", "") + "　>>>> 呼出元：Method Name is " + calledMethodName + "()、Class Name is " + callerClassName);
            }
            else if (mbicon == System.Windows.Forms.MessageBoxIcon.Error || mbicon == System.Windows.Forms.MessageBoxIcon.Hand || mbicon == System.Windows.Forms.MessageBoxIcon.Stop)
            {
                log.Error(text.Replace("\r", "").Replace("\n", "") + "　>>>> 呼出元：Method Name is " + calledMethodName + "()、Class Name is " + callerClassName);
            }
            // Warnログレベル
            else if (mbicon == System.Windows.Forms.MessageBoxIcon.Warning || mbicon == System.Windows.Forms.MessageBoxIcon.Exclamation)
            {
                log.Warn(text.Replace("\r", "").Replace("\n", "") + "　>>>> 呼出元：Method Name is " + calledMethodName + "()、Class Name is " + callerClassName);
            }
            // Debugログレベル
            else
            {
                log.Debug(text.Replace("\r", "").Replace("\n", "") + "　>>>> 呼出元：Method Name is " + calledMethodName + "()、Class Name is " + callerClassName);
            }

            // 1つ前のメッセージボックスを閉じます。
            IntPtr w = FindWindow(null, "光CTI-SCS通信障害");
            // Only one matching window is closed per call; a dialog with any other caption, such
            // as エラー, stays open.
            if (w != IntPtr.Zero)
            {
                SendMessage(w, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }

            // メッセージボックスを表示
            return System.Windows.Forms.MessageBox.Show(text, caption, mbutton, mbicon);
        }

        /// <summary>
        /// ログ中の日本語を変換します。
        /// </summary>
        private static string exchange_japanese(string text)
        {
            string text_exchange = "";
            text_exchange = text;

            return text_exchange;
        }


    }
}
