/*
 * Defines a single named int code, 1, as a static field.
 */
namespace com.message.thrift.city
{
  public static class MDevourHeroOperationConstants
  {
    public static int DEVOUR_HERO_REGIST = 1;
  }
}
