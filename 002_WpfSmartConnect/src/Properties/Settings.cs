/*
 * The client's user settings (what Visual Studio's settings designer writes): the server address,
 * the login's restrictions, the theme, and each window's saved bounds. Defaults are also in
 * app.config.
 */
using System.Configuration;

namespace WpfSmartConnect.Properties
{
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One instance is shared by the whole program, and Synchronized wraps it so that each read
        /// or write from different threads is serialised. Changed values stay in memory until Save
        /// is called, as SaveWindowBounds does.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// UserScopedSetting makes this value writable at run time and stores it per user.
        /// Btn_Regist_Click reads it each time it builds the service endpoint, so a change takes
        /// effect on the next register click.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("localhost")]
        public string SvrAddr
        {
            // The string key must match the property name exactly: the indexer looks settings up
            // by that name, so renaming one without the other breaks the lookup.
            get { return (string)this["SvrAddr"]; }
            set { this["SvrAddr"] = value; }
        }

        /// <summary>
        /// Free text that is searched rather than parsed: Frm_電話番号検索サイト disables its register
        /// button when this contains "詳細設定" anywhere, and the empty default leaves the button
        /// enabled.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string 登録NG
        {
            get { return (string)this["登録NG"]; }
            set { this["登録NG"] = value; }
        }

        /// <summary>
        /// Stored as an int; the default text "300" is converted to that type when the value is
        /// first read.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("300")]
        public int 着信記録_最大表示件数
        {
            // The cast must name the declared type, because the stored object is a boxed int and
            // unboxing it as any other numeric type throws.
            get { return (int)this["着信記録_最大表示件数"]; }
            set { this["着信記録_最大表示件数"] = value; }
        }

        /// <summary>
        /// The default looks like a bool but this is a string: the getter returns the literal text
        /// "false", so any comparison has to be on text.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public string LightDark
        {
            get { return (string)this["LightDark"]; }
            set { this["LightDark"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PrimaryColor
        {
            get { return (string)this["PrimaryColor"]; }
            set { this["PrimaryColor"] = value; }
        }

        /// <summary>
        /// A bool whose default text "False" is converted when first read; the conversion ignores
        /// case, so "False" here and "false" elsewhere give the same value.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsUpgrated
        {
            get { return (bool)this["IsUpgrated"]; }
            set { this["IsUpgrated"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SCSサービスインストール
        {
            get { return (string)this["SCSサービスインストール"]; }
            set { this["SCSサービスインストール"] = value; }
        }

        /// <summary>
        /// Each window keeps five settings like these: Left, Top, Width, Height and a Maximized
        /// flag. Each double defaults to -1, which RecoverWindowBounds treats as not yet saved for
        /// its own group, and which also fails its &gt;= 0 and &gt; 0 checks.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double CSVデータ出力_WindowLeft
        {
            // The default text "-1" is parsed as a double, so the value read before any save is
            // -1.0.
            get { return (double)this["CSVデータ出力_WindowLeft"]; }
            set { this["CSVデータ出力_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double CSVデータ出力_WindowTop
        {
            get { return (double)this["CSVデータ出力_WindowTop"]; }
            set { this["CSVデータ出力_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double CSVデータ出力_WindowWidth
        {
            get { return (double)this["CSVデータ出力_WindowWidth"]; }
            set { this["CSVデータ出力_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double CSVデータ出力_WindowHeight
        {
            get { return (double)this["CSVデータ出力_WindowHeight"]; }
            set { this["CSVデータ出力_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CSVデータ出力_WindowMaximized
        {
            get { return (bool)this["CSVデータ出力_WindowMaximized"]; }
            set { this["CSVデータ出力_WindowMaximized"] = value; }
        }

        /// <summary>
        /// The EXCELデータ出力 prefix repeats the CSV group's layout. Only the prefix tells the groups
        /// apart, so two windows given the same prefix would overwrite each other's bounds.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double EXCELデータ出力_WindowLeft
        {
            get { return (double)this["EXCELデータ出力_WindowLeft"]; }
            set { this["EXCELデータ出力_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double EXCELデータ出力_WindowTop
        {
            get { return (double)this["EXCELデータ出力_WindowTop"]; }
            set { this["EXCELデータ出力_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double EXCELデータ出力_WindowWidth
        {
            get { return (double)this["EXCELデータ出力_WindowWidth"]; }
            set { this["EXCELデータ出力_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double EXCELデータ出力_WindowHeight
        {
            get { return (double)this["EXCELデータ出力_WindowHeight"]; }
            set { this["EXCELデータ出力_WindowHeight"] = value; }
        }

        /// <summary>
        /// The bool settings default to "False". In the RecoverWindowBounds pattern, a true value
        /// is applied after the sizes, so the stored sizes become the restore bounds.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool EXCELデータ出力_WindowMaximized
        {
            get { return (bool)this["EXCELデータ出力_WindowMaximized"]; }
            set { this["EXCELデータ出力_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for the SIPサーバー接続設定 prefix. They are doubles because WPF window coordinates are
        /// device-independent doubles; storing them as int would round fractional positions.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double SIPサーバー接続設定_WindowLeft
        {
            get { return (double)this["SIPサーバー接続設定_WindowLeft"]; }
            set { this["SIPサーバー接続設定_WindowLeft"] = value; }
        }

        /// <summary>
        /// Top is tested like Left in RecoverWindowBounds: Top 200 with Height 600 on a 1080-high
        /// virtual screen gives 800 &lt; 1080, so the value is used.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double SIPサーバー接続設定_WindowTop
        {
            get { return (double)this["SIPサーバー接続設定_WindowTop"]; }
            set { this["SIPサーバー接続設定_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double SIPサーバー接続設定_WindowWidth
        {
            get { return (double)this["SIPサーバー接続設定_WindowWidth"]; }
            set { this["SIPサーバー接続設定_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double SIPサーバー接続設定_WindowHeight
        {
            get { return (double)this["SIPサーバー接続設定_WindowHeight"]; }
            set { this["SIPサーバー接続設定_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SIPサーバー接続設定_WindowMaximized
        {
            get { return (bool)this["SIPサーバー接続設定_WindowMaximized"]; }
            set { this["SIPサーバー接続設定_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for the オンラインアクティベーション prefix. Like every setting here they are user-scoped, so
        /// each Windows user keeps separate positions.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double オンラインアクティベーション_WindowLeft
        {
            get { return (double)this["オンラインアクティベーション_WindowLeft"]; }
            set { this["オンラインアクティベーション_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double オンラインアクティベーション_WindowTop
        {
            get { return (double)this["オンラインアクティベーション_WindowTop"]; }
            set { this["オンラインアクティベーション_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double オンラインアクティベーション_WindowWidth
        {
            // A width of -1 or 0 fails the > 0 test and leaves the XAML width, and so does any
            // width larger than the primary work area.
            get { return (double)this["オンラインアクティベーション_WindowWidth"]; }
            set { this["オンラインアクティベーション_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double オンラインアクティベーション_WindowHeight
        {
            get { return (double)this["オンラインアクティベーション_WindowHeight"]; }
            set { this["オンラインアクティベーション_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool オンラインアクティベーション_WindowMaximized
        {
            get { return (bool)this["オンラインアクティベーション_WindowMaximized"]; }
            set { this["オンラインアクティベーション_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for the バージョン情報 prefix. These keys are looked up as strings at run time, so a
        /// typo in a key compiles and fails only when the property is first used.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double バージョン情報_WindowLeft
        {
            get { return (double)this["バージョン情報_WindowLeft"]; }
            set { this["バージョン情報_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double バージョン情報_WindowTop
        {
            get { return (double)this["バージョン情報_WindowTop"]; }
            set { this["バージョン情報_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double バージョン情報_WindowWidth
        {
            get { return (double)this["バージョン情報_WindowWidth"]; }
            set { this["バージョン情報_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double バージョン情報_WindowHeight
        {
            get { return (double)this["バージョン情報_WindowHeight"]; }
            set { this["バージョン情報_WindowHeight"] = value; }
        }

        /// <summary>
        /// Maximized alone does not trigger centring: RecoverWindowBounds centres the window only
        /// when this is false and all four doubles are still -1.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool バージョン情報_WindowMaximized
        {
            get { return (bool)this["バージョン情報_WindowMaximized"]; }
            set { this["バージョン情報_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for メッセージ定義LINE用, one of three メッセージ定義 groups that differ only in their suffix.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義LINE用_WindowLeft
        {
            get { return (double)this["メッセージ定義LINE用_WindowLeft"]; }
            set { this["メッセージ定義LINE用_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義LINE用_WindowTop
        {
            get { return (double)this["メッセージ定義LINE用_WindowTop"]; }
            set { this["メッセージ定義LINE用_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義LINE用_WindowWidth
        {
            get { return (double)this["メッセージ定義LINE用_WindowWidth"]; }
            set { this["メッセージ定義LINE用_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義LINE用_WindowHeight
        {
            // Height is bounded by the primary work area just as width is; for example, a saved
            // height of 1200 on a 1040-high work area is ignored.
            get { return (double)this["メッセージ定義LINE用_WindowHeight"]; }
            set { this["メッセージ定義LINE用_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool メッセージ定義LINE用_WindowMaximized
        {
            get { return (bool)this["メッセージ定義LINE用_WindowMaximized"]; }
            set { this["メッセージ定義LINE用_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for the メッセージ定義トースト用 prefix. As with every group here, a value written through
        /// the setter stays in memory until Save is called on Settings.Default.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義トースト用_WindowLeft
        {
            get { return (double)this["メッセージ定義トースト用_WindowLeft"]; }
            set { this["メッセージ定義トースト用_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義トースト用_WindowTop
        {
            get { return (double)this["メッセージ定義トースト用_WindowTop"]; }
            set { this["メッセージ定義トースト用_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義トースト用_WindowWidth
        {
            get { return (double)this["メッセージ定義トースト用_WindowWidth"]; }
            set { this["メッセージ定義トースト用_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義トースト用_WindowHeight
        {
            get { return (double)this["メッセージ定義トースト用_WindowHeight"]; }
            set { this["メッセージ定義トースト用_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool メッセージ定義トースト用_WindowMaximized
        {
            get { return (bool)this["メッセージ定義トースト用_WindowMaximized"]; }
            set { this["メッセージ定義トースト用_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for メッセージ定義メール用. The setter stores a boxed double, and the getter unboxes it as
        /// double, matching the declared type.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義メール用_WindowLeft
        {
            get { return (double)this["メッセージ定義メール用_WindowLeft"]; }
            set { this["メッセージ定義メール用_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義メール用_WindowTop
        {
            get { return (double)this["メッセージ定義メール用_WindowTop"]; }
            set { this["メッセージ定義メール用_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義メール用_WindowWidth
        {
            get { return (double)this["メッセージ定義メール用_WindowWidth"]; }
            set { this["メッセージ定義メール用_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メッセージ定義メール用_WindowHeight
        {
            get { return (double)this["メッセージ定義メール用_WindowHeight"]; }
            set { this["メッセージ定義メール用_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool メッセージ定義メール用_WindowMaximized
        {
            get { return (bool)this["メッセージ定義メール用_WindowMaximized"]; }
            set { this["メッセージ定義メール用_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for メールアカウント, laid out like the other groups: four doubles defaulting to -1 and
        /// one bool defaulting to False.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メールアカウント_WindowLeft
        {
            get { return (double)this["メールアカウント_WindowLeft"]; }
            set { this["メールアカウント_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メールアカウント_WindowTop
        {
            get { return (double)this["メールアカウント_WindowTop"]; }
            set { this["メールアカウント_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メールアカウント_WindowWidth
        {
            get { return (double)this["メールアカウント_WindowWidth"]; }
            set { this["メールアカウント_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double メールアカウント_WindowHeight
        {
            get { return (double)this["メールアカウント_WindowHeight"]; }
            set { this["メールアカウント_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool メールアカウント_WindowMaximized
        {
            get { return (bool)this["メールアカウント_WindowMaximized"]; }
            set { this["メールアカウント_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for the ユーザー管理 prefix. Because Default is Synchronized, one window saving its
        /// group while another reads its own group cannot interleave within a single access.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double ユーザー管理_WindowLeft
        {
            get { return (double)this["ユーザー管理_WindowLeft"]; }
            set { this["ユーザー管理_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double ユーザー管理_WindowTop
        {
            get { return (double)this["ユーザー管理_WindowTop"]; }
            set { this["ユーザー管理_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double ユーザー管理_WindowWidth
        {
            get { return (double)this["ユーザー管理_WindowWidth"]; }
            set { this["ユーザー管理_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double ユーザー管理_WindowHeight
        {
            get { return (double)this["ユーザー管理_WindowHeight"]; }
            set { this["ユーザー管理_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ユーザー管理_WindowMaximized
        {
            get { return (bool)this["ユーザー管理_WindowMaximized"]; }
            set { this["ユーザー管理_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 対応履歴. If only some of the five values differ from their defaults,
        /// RecoverWindowBounds skips centring and applies just the values that pass its checks.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 対応履歴_WindowLeft
        {
            get { return (double)this["対応履歴_WindowLeft"]; }
            set { this["対応履歴_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 対応履歴_WindowTop
        {
            get { return (double)this["対応履歴_WindowTop"]; }
            set { this["対応履歴_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 対応履歴_WindowWidth
        {
            get { return (double)this["対応履歴_WindowWidth"]; }
            set { this["対応履歴_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 対応履歴_WindowHeight
        {
            get { return (double)this["対応履歴_WindowHeight"]; }
            set { this["対応履歴_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 対応履歴_WindowMaximized
        {
            get { return (bool)this["対応履歴_WindowMaximized"]; }
            set { this["対応履歴_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 接続中クライアント. Left is applied only if Left plus Width stays inside the virtual
        /// screen, so the two values are checked together rather than one at a time.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 接続中クライアント_WindowLeft
        {
            get { return (double)this["接続中クライアント_WindowLeft"]; }
            set { this["接続中クライアント_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 接続中クライアント_WindowTop
        {
            get { return (double)this["接続中クライアント_WindowTop"]; }
            set { this["接続中クライアント_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 接続中クライアント_WindowWidth
        {
            get { return (double)this["接続中クライアント_WindowWidth"]; }
            set { this["接続中クライアント_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 接続中クライアント_WindowHeight
        {
            get { return (double)this["接続中クライアント_WindowHeight"]; }
            set { this["接続中クライアント_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 接続中クライアント_WindowMaximized
        {
            get { return (bool)this["接続中クライアント_WindowMaximized"]; }
            set { this["接続中クライアント_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 着信時URL呼出. A negative Left, as on a monitor placed to the left of the primary
        /// one, fails the &gt;= 0 test, and the saved position is dropped.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信時URL呼出_WindowLeft
        {
            get { return (double)this["着信時URL呼出_WindowLeft"]; }
            set { this["着信時URL呼出_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信時URL呼出_WindowTop
        {
            get { return (double)this["着信時URL呼出_WindowTop"]; }
            set { this["着信時URL呼出_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信時URL呼出_WindowWidth
        {
            get { return (double)this["着信時URL呼出_WindowWidth"]; }
            set { this["着信時URL呼出_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信時URL呼出_WindowHeight
        {
            get { return (double)this["着信時URL呼出_WindowHeight"]; }
            set { this["着信時URL呼出_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 着信時URL呼出_WindowMaximized
        {
            get { return (bool)this["着信時URL呼出_WindowMaximized"]; }
            set { this["着信時URL呼出_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 着信記録. This group is separate from 着信記録_最大表示件数 above, an int setting that
        /// shares the prefix but holds no window geometry.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信記録_WindowLeft
        {
            get { return (double)this["着信記録_WindowLeft"]; }
            set { this["着信記録_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信記録_WindowTop
        {
            get { return (double)this["着信記録_WindowTop"]; }
            set { this["着信記録_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信記録_WindowWidth
        {
            get { return (double)this["着信記録_WindowWidth"]; }
            set { this["着信記録_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信記録_WindowHeight
        {
            get { return (double)this["着信記録_WindowHeight"]; }
            set { this["着信記録_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 着信記録_WindowMaximized
        {
            get { return (bool)this["着信記録_WindowMaximized"]; }
            set { this["着信記録_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for the 色テーマ prefix. The setters accept any double; range checks happen only
        /// where the values are applied, as in RecoverWindowBounds.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 色テーマ_WindowLeft
        {
            get { return (double)this["色テーマ_WindowLeft"]; }
            set { this["色テーマ_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 色テーマ_WindowTop
        {
            get { return (double)this["色テーマ_WindowTop"]; }
            set { this["色テーマ_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 色テーマ_WindowWidth
        {
            get { return (double)this["色テーマ_WindowWidth"]; }
            set { this["色テーマ_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 色テーマ_WindowHeight
        {
            get { return (double)this["色テーマ_WindowHeight"]; }
            set { this["色テーマ_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 色テーマ_WindowMaximized
        {
            get { return (bool)this["色テーマ_WindowMaximized"]; }
            set { this["色テーマ_WindowMaximized"] = value; }
        }

        /// <summary>
        /// The group that Frm_電話番号検索サイト reads in RecoverWindowBounds and writes in
        /// SaveWindowBounds. Renaming any of these five properties means changing both methods and
        /// the matching key string.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 電話番号検索サイト_WindowLeft
        {
            get { return (double)this["電話番号検索サイト_WindowLeft"]; }
            set { this["電話番号検索サイト_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 電話番号検索サイト_WindowTop
        {
            get { return (double)this["電話番号検索サイト_WindowTop"]; }
            set { this["電話番号検索サイト_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 電話番号検索サイト_WindowWidth
        {
            get { return (double)this["電話番号検索サイト_WindowWidth"]; }
            set { this["電話番号検索サイト_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 電話番号検索サイト_WindowHeight
        {
            get { return (double)this["電話番号検索サイト_WindowHeight"]; }
            set { this["電話番号検索サイト_WindowHeight"] = value; }
        }

        /// <summary>
        /// Saved as WindowState == Maximized, so a window closed while minimized is stored as not
        /// maximized.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 電話番号検索サイト_WindowMaximized
        {
            get { return (bool)this["電話番号検索サイト_WindowMaximized"]; }
            set { this["電話番号検索サイト_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 顧客アドレス帳. The DefaultSettingValue text applies only to users with no saved
        /// value; changing it does not alter values a user has already saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 顧客アドレス帳_WindowLeft
        {
            get { return (double)this["顧客アドレス帳_WindowLeft"]; }
            set { this["顧客アドレス帳_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 顧客アドレス帳_WindowTop
        {
            get { return (double)this["顧客アドレス帳_WindowTop"]; }
            set { this["顧客アドレス帳_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 顧客アドレス帳_WindowWidth
        {
            get { return (double)this["顧客アドレス帳_WindowWidth"]; }
            set { this["顧客アドレス帳_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 顧客アドレス帳_WindowHeight
        {
            get { return (double)this["顧客アドレス帳_WindowHeight"]; }
            set { this["顧客アドレス帳_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 顧客アドレス帳_WindowMaximized
        {
            get { return (bool)this["顧客アドレス帳_WindowMaximized"]; }
            set { this["顧客アドレス帳_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for データバックアップ. The -1 default cannot be mistaken for a saved width or height,
        /// since RecoverWindowBounds applies sizes only when they are above zero.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double データバックアップ_WindowLeft
        {
            get { return (double)this["データバックアップ_WindowLeft"]; }
            set { this["データバックアップ_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double データバックアップ_WindowTop
        {
            get { return (double)this["データバックアップ_WindowTop"]; }
            set { this["データバックアップ_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double データバックアップ_WindowWidth
        {
            get { return (double)this["データバックアップ_WindowWidth"]; }
            set { this["データバックアップ_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double データバックアップ_WindowHeight
        {
            get { return (double)this["データバックアップ_WindowHeight"]; }
            set { this["データバックアップ_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool データバックアップ_WindowMaximized
        {
            get { return (bool)this["データバックアップ_WindowMaximized"]; }
            set { this["データバックアップ_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 着信時コマンド呼出. Both the property name and the indexer key repeat the prefix, so
        /// they have to change together.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信時コマンド呼出_WindowLeft
        {
            get { return (double)this["着信時コマンド呼出_WindowLeft"]; }
            set { this["着信時コマンド呼出_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信時コマンド呼出_WindowTop
        {
            get { return (double)this["着信時コマンド呼出_WindowTop"]; }
            set { this["着信時コマンド呼出_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信時コマンド呼出_WindowWidth
        {
            get { return (double)this["着信時コマンド呼出_WindowWidth"]; }
            set { this["着信時コマンド呼出_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 着信時コマンド呼出_WindowHeight
        {
            get { return (double)this["着信時コマンド呼出_WindowHeight"]; }
            set { this["着信時コマンド呼出_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 着信時コマンド呼出_WindowMaximized
        {
            get { return (bool)this["着信時コマンド呼出_WindowMaximized"]; }
            set { this["着信時コマンド呼出_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 顧客カード編集. Top is tested against the virtual screen height and Height against
        /// the work-area height, so a tall window near the bottom can keep its height but lose its
        /// saved top.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 顧客カード編集_WindowLeft
        {
            get { return (double)this["顧客カード編集_WindowLeft"]; }
            set { this["顧客カード編集_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 顧客カード編集_WindowTop
        {
            get { return (double)this["顧客カード編集_WindowTop"]; }
            set { this["顧客カード編集_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 顧客カード編集_WindowWidth
        {
            get { return (double)this["顧客カード編集_WindowWidth"]; }
            set { this["顧客カード編集_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 顧客カード編集_WindowHeight
        {
            get { return (double)this["顧客カード編集_WindowHeight"]; }
            set { this["顧客カード編集_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 顧客カード編集_WindowMaximized
        {
            get { return (bool)this["顧客カード編集_WindowMaximized"]; }
            set { this["顧客カード編集_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 収容回線, with the same five keys, types and defaults as the other groups.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 収容回線_WindowLeft
        {
            get { return (double)this["収容回線_WindowLeft"]; }
            set { this["収容回線_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 収容回線_WindowTop
        {
            get { return (double)this["収容回線_WindowTop"]; }
            set { this["収容回線_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 収容回線_WindowWidth
        {
            get { return (double)this["収容回線_WindowWidth"]; }
            set { this["収容回線_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 収容回線_WindowHeight
        {
            get { return (double)this["収容回線_WindowHeight"]; }
            set { this["収容回線_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 収容回線_WindowMaximized
        {
            get { return (bool)this["収容回線_WindowMaximized"]; }
            set { this["収容回線_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 通知先メールアドレス. Like the other bools, Maximized defaults to not maximized.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 通知先メールアドレス_WindowLeft
        {
            get { return (double)this["通知先メールアドレス_WindowLeft"]; }
            set { this["通知先メールアドレス_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 通知先メールアドレス_WindowTop
        {
            get { return (double)this["通知先メールアドレス_WindowTop"]; }
            set { this["通知先メールアドレス_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 通知先メールアドレス_WindowWidth
        {
            get { return (double)this["通知先メールアドレス_WindowWidth"]; }
            set { this["通知先メールアドレス_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 通知先メールアドレス_WindowHeight
        {
            get { return (double)this["通知先メールアドレス_WindowHeight"]; }
            set { this["通知先メールアドレス_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 通知先メールアドレス_WindowMaximized
        {
            get { return (bool)this["通知先メールアドレス_WindowMaximized"]; }
            set { this["通知先メールアドレス_WindowMaximized"] = value; }
        }

        /// <summary>
        /// Bounds for 通知先LINEアクセストークン, the last group. Adding a window means adding a new group
        /// whose prefix appears in both the property names and the keys.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 通知先LINEアクセストークン_WindowLeft
        {
            get { return (double)this["通知先LINEアクセストークン_WindowLeft"]; }
            set { this["通知先LINEアクセストークン_WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 通知先LINEアクセストークン_WindowTop
        {
            get { return (double)this["通知先LINEアクセストークン_WindowTop"]; }
            set { this["通知先LINEアクセストークン_WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 通知先LINEアクセストークン_WindowWidth
        {
            get { return (double)this["通知先LINEアクセストークン_WindowWidth"]; }
            set { this["通知先LINEアクセストークン_WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double 通知先LINEアクセストークン_WindowHeight
        {
            get { return (double)this["通知先LINEアクセストークン_WindowHeight"]; }
            set { this["通知先LINEアクセストークン_WindowHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool 通知先LINEアクセストークン_WindowMaximized
        {
            get { return (bool)this["通知先LINEアクセストークン_WindowMaximized"]; }
            set { this["通知先LINEアクセストークン_WindowMaximized"] = value; }
        }
    }
}
