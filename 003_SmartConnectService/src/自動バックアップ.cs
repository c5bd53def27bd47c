/*
 * Automatic backup: while the service runs, the データバックアップ row in mode 自動 copies
 * cti_scs.db into its folder on the weekdays and at the time the backup screen saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

namespace SmartConnectService
{
    public static class 自動バックアップ
    {
        static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Indexed by DayOfWeek, which runs from Sunday (0, 日) to Saturday (6, 土).
        /// </summary>
        const string 曜日文字 = "日月火水木金土";
        static string 最終実行 = "";

        /// <summary>自動モードで、今日の曜日が含まれ、今がバックアップ開始時刻の分か</summary>
        public static bool 実行時刻(データバックアップ 設定, DateTime now)
        {
            // Only the hour and minute of the parsed start time count. With 曜日 "月水金" and time
            // "9:30", a Wednesday at 9:30 gives true and 9:31 gives false.
            return 設定 != null
                && 設定.バックアップモード == "自動"
                && (設定.バックアップ曜日 ?? "").Contains(曜日文字[(int)now.DayOfWeek])
                && DateTime.TryParse(設定.バックアップ開始時刻, out var 開始)
                && 開始.Hour == now.Hour && 開始.Minute == now.Minute;
        }

        /// <summary>定期的に呼ばれ、時刻になったら1分に1回だけコピーする。</summary>
        public static void 確認()
        {
            try
            {
                var now = DateTime.Now;
                データバックアップ 設定;
                using (var db = Service.OpenDatabase())
                {
                    設定 = db.データバックアップ.AsNoTracking().OrderBy(x => x.ID).FirstOrDefault();
                }
                var 分 = now.ToString("yyyyMMddHHmm");
                // 確認 may run several times within one minute; 最終実行 holds the minute already done,
                // so the copy happens only once. It is kept in memory, so it starts empty after a
                // restart.
                if (!実行時刻(設定, now) || 最終実行 == 分)
                {
                    return;
                }
                最終実行 = 分;
                Directory.CreateDirectory(設定.自動バックアップ先フォルダパス);
                var 先 = Path.Combine(設定.自動バックアップ先フォルダパス, "cti_scs_" + now.ToString("yyyyMMdd_HHmm") + ".db");
                File.Copy(Service.DataFolder + @"\cti_scs.db", 先, true);
                logger.Info("自動バックアップ: " + 先);
            }
            catch (Exception ex)
            {
                logger.Error("自動バックアップ: " + ex.Message);
            }
        }
    }
}
