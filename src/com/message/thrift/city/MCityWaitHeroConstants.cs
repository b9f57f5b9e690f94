/*
 * Defines two named int codes, 1 and 2, as static fields.
 */
namespace com.message.thrift.city
{
  public static class MCityWaitHeroConstants
  {
    public static int GET_WAIT_HERO = 1;
    public static int GET_ASSIST_HERO = 2;
  }
}
