/*
 * Plain data holder pairing a long ID with a title and message string.
 */
using System.ComponentModel.DataAnnotations;

namespace SmartConnectService
{
    public class メッセージ定義_トースト用
    {
        public long ID { get; set; }

        [StringLength(int.MaxValue)]
        public string タイトル { get; set; }

        [StringLength(int.MaxValue)]
        public string メッセージ { get; set; }
    }
}
