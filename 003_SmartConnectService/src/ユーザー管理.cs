/*
 * Plain data holder: a long ID and five string fields for one user record.
 */
using System.ComponentModel.DataAnnotations;

namespace SmartConnectService
{
    public class ユーザー管理
    {
        public long ID { get; set; }

        [StringLength(int.MaxValue)]
        public string ユーザー名 { get; set; }
        
        [StringLength(int.MaxValue)]
        public string パスワード { get; set;}

        [StringLength(int.MaxValue)]
        public string 属性 { get; set; }

        /// <summary>
        /// Flags are stored as strings; these attributes enforce no format.
        /// </summary>
        [StringLength(int.MaxValue)]
        public string 画面表示NG { get; set; }

        [StringLength(int.MaxValue)]
        public string 登録NG { get; set; }
    }
}
