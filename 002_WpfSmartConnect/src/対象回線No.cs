/*
 * Holds one choice as six settable properties with no behaviour; nothing here validates or links
 * them.
 */
namespace WpfSmartConnect
{
    /// <summary>
    /// 対象回線No の選択肢 (通知先LINEアクセストークン一覧.d_対象回線No の要素)
    /// </summary>
    class 対象回線No
    {
        public char Code { get; set; }
        public string Description { get; set; }
        public string Food { get; set; }
        public bool IsSelected { get; set; }
        public string Name { get; set; }
        public double Numeric { get; set; }
    }
}
