/*
 * File open flags; PJ_O_RDWR is the bitwise OR of the read-only and write-only values.
 */
namespace pjsua2xamarin.pjsua2 {

public enum pj_file_access {
  PJ_O_RDONLY = 0x1101,
  PJ_O_WRONLY = 0x1102,
  /// <summary>
  /// 0x1102 | 0x1101 gives 0x1103, so 0x1103 &amp; PJ_O_RDONLY still equals PJ_O_RDONLY.
  /// </summary>
  PJ_O_RDWR = PJ_O_WRONLY | PJ_O_RDONLY,
  PJ_O_APPEND = 0x1108
}

}
