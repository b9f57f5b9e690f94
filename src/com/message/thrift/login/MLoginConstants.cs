/*
 * Two login operation codes, 1 and 2, declared as assignable static ints.
 */
namespace com.message.thrift.login
{
  public static class MLoginConstants
  {
    public static int LOGIN = 1;
    public static int REGISTER_LOGIN = 2;
  }
}
