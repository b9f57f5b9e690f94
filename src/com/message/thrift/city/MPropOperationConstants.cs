/*
 * Holds four integer operation codes for prop actions, numbered 1 through 4, as static fields
 * only.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  /// <summary>
  /// 道具操作
  /// </summary>
  public static class MPropOperationConstants {
    public static int USE_BOX = 1;
    public static int USE_POWER_MEDICA = 2;
    public static int USE_EXP_MEDICA = 3;
    public static int OPEN_BOX = 4;
  }

}
