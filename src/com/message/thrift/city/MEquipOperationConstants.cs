/*
 * Defines the static int codes 1 through 4 for equipment operations.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  public static class MEquipOperationConstants {

    public static int EQUIP_UP = 1;

    public static int EQUIP_QUALITY_UP = 2;

    public static int EQUIP_STAR_UP = 3;

    public static int EQUIP_UP_FOR_ONEPRESSS = 4;

  }
}
