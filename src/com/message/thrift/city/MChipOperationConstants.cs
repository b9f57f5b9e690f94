/*
 * Defines four integer codes, 1 to 4, as reassignable static fields; nothing in this file reads or
 * validates them.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  /// <summary>
  /// 碎片合成类型
  /// </summary>
  public static class MChipOperationConstants {
    public static int EQUIP_CHIP = 1;
    public static int HERO_CHIP = 2;
    public static int GEM_CHIP = 3;
    public static int MEDICA_CHIP = 4;
  }
}
