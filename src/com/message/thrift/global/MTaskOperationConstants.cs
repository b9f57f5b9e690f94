/*
 * Holds four named integer operation codes for task operations, numbered one through four.
 */
using Thrift.Protocol;
using com.model.thrift.game;

namespace com.message.thrift.global
{
  public static class MTaskOperationConstants
  {
    public static int UPDATE = 1;
    public static int ACCEPT = 2;
    public static int COLLECT = 3;
    public static int ACCEPT_DUNGEON_TASK = 4;
  }

}
