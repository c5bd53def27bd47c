/*
 * PJ_SUCCESS and PJ_FALSE share the value 0, so 0 maps to two names.
 */
namespace pjsua2xamarin.pjsua2 {

public enum pj_constants_ {
  PJ_SUCCESS = 0,
  PJ_TRUE = 1,
  PJ_FALSE = 0
}

}
