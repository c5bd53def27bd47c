/*
 * Plain data holder with a long ID and five text settings.
 */
using System.ComponentModel.DataAnnotations;

namespace SmartConnectService
{
    public class データバックアップ
    {
        public long ID { get; set; }
        [StringLength(int.MaxValue)]
        public string バックアップモード { get; set; }

        [StringLength(int.MaxValue)]
        public string 手動バックアップ先パス { get; set; }


        [StringLength(int.MaxValue)]
        public string 自動バックアップ先フォルダパス { get; set; }


        [StringLength(int.MaxValue)]
        public string バックアップ曜日 { get; set; }


        /// <summary>
        /// The start time is stored as a string, so no time format is enforced here.
        /// </summary>
        [StringLength(int.MaxValue)]
        public string バックアップ開始時刻 { get; set; }

    }
}
