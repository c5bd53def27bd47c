/*
 * Plain data holder: a long ID plus one string setting.
 */
using System.ComponentModel.DataAnnotations;

namespace SmartConnectService
{
    public class CSVデータ出力
    {
        public long ID { get; set; }
        [StringLength(int.MaxValue)]
        public string すべてにチェックを付ける { get; set; }
    }
}
