/*
 * A Material Design window that lets the user choose light or dark mode and a primary color, and
 * remembers its own position and size. Every choice is written to Properties.Settings.Default and
 * saved at once. The light/dark toggle applies its change through PaletteHelper, while each color
 * button passes a lowercase color key to ThemeManagerHelper.ChangeColor. The constructor reads the
 * stored toggle value and the saved window bounds, and OnClosing writes the bounds back, so the
 * window reopens where it was closed. Each handler catches its own exceptions and reports them
 * through Logs_MessageBox.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;

namespace WpfSmartConnect
{
    public partial class Frm_色テーマ : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Builds the window, restores its saved bounds, and sets the toggle from the stored
        /// LightDark string. Exceptions are shown to the user rather than rethrown, so the window
        /// object is still created even if this fails.
        /// </summary>
        public Frm_色テーマ()
        {
            try
            {
                InitializeComponent();

                // LightDark is kept as the text "true" or "false", which the toggle handlers
                // write, not as a bool.
                var set = Properties.Settings.Default;
                #region ウィンドウの位置・サイズを復元する
                // This runs in the constructor, before the window is shown, because
                // WindowStartupLocation only has an effect on the first show.
                RecoverWindowBounds();
                #endregion

                // Any other stored value, such as an empty or unset string, matches neither branch
                // and leaves IsChecked untouched.
                if (set.LightDark == "true")
                {
                    this.Tgl_LightDark.IsChecked = true;
                }
                else if (set.LightDark == "false")
                {
                    this.Tgl_LightDark.IsChecked = false;
                }
                else { }
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #region ウィンドウボタン
        /// <summary>
        /// Closing here still passes through OnClosing below, so the current bounds are saved even
        /// when the user cancels.
        /// </summary>
        private void Btn_Cancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region トグルボタン
        /// <summary>
        /// Switches the application to the dark base theme and records "true" for the next start.
        /// </summary>
        private void Tgl_LightDark_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                var paletttehelper = new PaletteHelper();
                #region ライト/ダークテーマ設定→ダーク
                // The current theme is read and changed in place, so only the base theme changes
                // and the other colors already set in it are kept.
                var theme = paletttehelper.GetTheme();
                theme.SetBaseTheme(Theme.Dark);
                paletttehelper.SetTheme(theme);
                #endregion

                // The setting is saved only after SetTheme succeeds; if applying the theme throws,
                // the stored value is left as it was.
                var set = Properties.Settings.Default;
                set.LightDark = "true";
                set.Save();
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This mirrors the Checked handler: it applies the light base theme and stores "false",
        /// which the constructor reads back as an unchecked toggle.
        /// </summary>
        private void Tgl_LightDark_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var paletttehelper = new PaletteHelper();
                #region ライト/ダークテーマ設定→ライト
                var theme = paletttehelper.GetTheme();
                theme.SetBaseTheme(Theme.Light);
                paletttehelper.SetTheme(theme);
                #endregion

                // The setting is saved after the theme is applied, so a failure in SetTheme leaves
                // the old stored value in place.
                var set = Properties.Settings.Default;
                set.LightDark = "false";
                set.Save();
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ボタン
        /// <summary>
        /// Each color handler stores a lowercase key in PrimaryColor, saves it, and then applies
        /// it. Because the save comes first, the choice is kept even if ChangeColor throws.
        /// </summary>
        private void Btn_yellow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "yellow";
                set.Save();
                // The value passed on is read back from settings, so the applied color is always
                // the one that was just saved.
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "amber" in the same order as the other color buttons: save first,
        /// then apply.
        /// </summary>
        private void Btn_amber_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "amber";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "deeporange"; the key is written in one word, matching the lowercase
        /// keys the other buttons use.
        /// </summary>
        private void Btn_deeporange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "deeporange";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "lightblue" in the same order.
        /// </summary>
        private void Btn_lightblue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "lightblue";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "teal". Any error in saving or applying is shown in a message box and
        /// nothing is rethrown.
        /// </summary>
        private void Btn_teal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "teal";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "cyan" in the same order.
        /// </summary>
        private void Btn_cyan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "cyan";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "pink" in the same order.
        /// </summary>
        private void Btn_pink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "pink";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "green" in the same order.
        /// </summary>
        private void Btn_green_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "green";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "deeppurple", written in one word.
        /// </summary>
        private void Btn_deeppurple_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "deeppurple";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "indigo" in the same order.
        /// </summary>
        private void Btn_indigo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "indigo";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "lightgreen", written in one word.
        /// </summary>
        private void Btn_lightgreen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "lightgreen";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "blue" in the same order.
        /// </summary>
        private void Btn_blue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "blue";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "lime" in the same order.
        /// </summary>
        private void Btn_lime_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "lime";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "red" in the same order.
        /// </summary>
        private void Btn_red_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "red";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "orange" in the same order.
        /// </summary>
        private void Btn_orange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "orange";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "purple" in the same order.
        /// </summary>
        private void Btn_purple_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "purple";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "bluegrey", written in one word.
        /// </summary>
        private void Btn_bluegrey_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "bluegrey";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "grey" in the same order.
        /// </summary>
        private void Btn_grey_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "grey";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores and applies "brown", the last of the color buttons.
        /// </summary>
        private void Btn_brown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var set = Properties.Settings.Default;
                set.PrimaryColor = "brown";
                set.Save();
                ThemeManagerHelper.ChangeColor(set.PrimaryColor);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ウィンドウ
        /// <summary>
        /// This is where the window bounds are saved each time the window closes. Both Cancel and
        /// the title-bar close reach it.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                #region ウィンドウの位置・サイズを保存
                // The bounds are saved before base.OnClosing, so they are written even if a
                // Closing handler later cancels the close.
                SaveWindowBounds();
                #endregion

                // SaveWindowBounds catches its own exceptions, so a failed save does not stop this
                // call from running.
                base.OnClosing(e);
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ウィンドウの位置・サイズを保存
        /// <summary>
        /// ウィンドウの位置・サイズを保存する
        /// </summary>
        private void SaveWindowBounds()
        {
            // Writes the maximized flag and the four bounds into the 色テーマ_ settings that
            // RecoverWindowBounds reads on the next open.
            try
            {
                var set = Properties.Settings.Default;
                // The flag is saved separately so the restore step can maximize again after it has
                // applied the plain bounds.
                set.色テーマ_WindowMaximized = (this.WindowState == WindowState.Maximized); //最大化有無
                set.色テーマ_WindowLeft = this.Left;
                set.色テーマ_WindowTop = this.Top;
                set.色テーマ_WindowWidth = this.Width;
                set.色テーマ_WindowHeight = this.Height;
                // A single Save call persists all five values together.
                set.Save();
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ウィンドウの位置・サイズを復元する
        /// <summary>
        /// ウィンドウの位置・サイズを復元する
        /// </summary>
        private void RecoverWindowBounds()
        {
            // Each saved value is applied only if it fits the current screen. A value that fails
            // its check leaves that property at the window's default.
            try
            {
                var set = Properties.Settings.Default;

                // 値が保存されていなかったら画面中央に表示する
                if (!(set.色テーマ_WindowMaximized) &&
                    set.色テーマ_WindowLeft == -1 &&
                    set.色テーマ_WindowTop == -1 &&
                    set.色テーマ_WindowWidth == -1 &&
                    set.色テーマ_WindowHeight == -1)
                {
                    // All four bounds equal to -1 mark values that were never saved. In that case,
                    // and only if the window is not maximized, the window opens centered.
                    WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                //// 画面からウィンドウがはみ出していたら、はみ出さなくする
                if (set.色テーマ_WindowLeft >= 0 &&
                    set.色テーマ_WindowLeft + set.色テーマ_WindowWidth < SystemParameters.VirtualScreenWidth)
                {
                    // Left is used only if the whole window fits across the virtual screen. For
                    // example, Left 100 with Width 800 gives 900, which is below 1920 and is
                    // accepted, while Left 1500 gives 2300 and is skipped. The check uses the
                    // saved width even when that width itself is rejected below.
                    this.Left = set.色テーマ_WindowLeft;
                }
                if (set.色テーマ_WindowTop >= 0 &&
                    set.色テーマ_WindowTop + set.色テーマ_WindowHeight < SystemParameters.VirtualScreenHeight)
                {
                    // Top follows the same rule against the virtual screen height, so -1 or a
                    // window that would run past the bottom edge is ignored.
                    this.Top = set.色テーマ_WindowTop;
                }
                // Width must be positive and no wider than the work area. This rejects the -1
                // marker and sizes saved on a larger monitor.
                if (set.色テーマ_WindowWidth > 0 &&
                    set.色テーマ_WindowWidth <= SystemParameters.WorkArea.Width)
                {
                    this.Width = set.色テーマ_WindowWidth;
                }
                // Height is checked the same way against the work area height.
                if (set.色テーマ_WindowHeight > 0 &&
                    set.色テーマ_WindowHeight <= SystemParameters.WorkArea.Height)
                {
                    this.Height = set.色テーマ_WindowHeight;
                }

                // 最大化ならば、最大化する
                if (set.色テーマ_WindowMaximized)
                {
                    // The window is maximized last, after the bounds are set, so those bounds are
                    // the size it returns to when it is restored from maximized.
                    this.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception err)
            {
                //エラーメッセージ
                Logs_MessageBox.Show(err.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
