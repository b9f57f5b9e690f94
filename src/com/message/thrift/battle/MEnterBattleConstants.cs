/*
 * Two public static, writable int values: 1 and 2.
 */
namespace com.message.thrift.battle
{
  public static class MEnterBattleConstants
  {
    public static int ENTER_BATTLE_WORLD = 1;
    public static int ENTER_BATTLE_KING = 2;
  }
}
