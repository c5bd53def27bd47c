/*
 * Same shape as CSVデータ出力: a long ID and one uncapped string.
 */
using System.ComponentModel.DataAnnotations;

namespace SmartConnectService
{
    public class EXCELデータ出力
    {
        public long ID { get; set; }
        [StringLength(int.MaxValue)]
        public string すべてにチェックを付ける { get; set; }

    }
}
