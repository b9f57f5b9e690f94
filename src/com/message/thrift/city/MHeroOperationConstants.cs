/*
 * Eleven hero operation codes, numbered 1 through 11; like the other code tables, they are
 * assignable static ints, not compile-time constants.
 */
namespace com.message.thrift.city
{
  public static class MHeroOperationConstants
  {
    public static int HEROTOBUILDING = 1;
    public static int EXPEL = 2;
    public static int EXCHANGE_EQUIP = 3;
    public static int HEROSKILLUPGRADE = 4;
    public static int HERO_BREAK = 5;
    public static int HERO_STAR_UP_CHIP = 6;
    public static int HERO_STAR_UP_STONE = 7;
    public static int HERO_STAR_UP_DONE = 8;
    public static int HERO_SMELT = 9;
    public static int HERO_REBRITH = 10;
    public static int REVIVE_HERO = 11;
  }
}
