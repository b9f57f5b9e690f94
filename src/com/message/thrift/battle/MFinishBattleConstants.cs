/*
 * Two public static, writable int values, numbered 1 and 2.
 */
namespace com.message.thrift.battle
{
  public static class MFinishBattleConstants
  {
    public static int COMBAT_SUCCESSED = 1;
    public static int COMBAT_FAILED = 2;
  }
}
