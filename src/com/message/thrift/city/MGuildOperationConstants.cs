/*
 * Ten guild operation codes, numbered 1 through 10, declared as assignable static int fields
 * rather than const.
 */
namespace com.message.thrift.city
{
  public static class MGuildOperationConstants
  {
    public static int CREATE_GUILD = 1;
    public static int FIND_GUILD = 2;
    public static int RAND_GUILD = 3;
    public static int GET_MEMBER_LIST = 4;
    public static int GET_APPLICANT_LIST = 5;
    public static int ACCEPT_APPLY = 6;
    public static int REFUSE_APPLY = 7;
    public static int DELETE_MEMBER = 8;
    public static int QUIT_GUILD = 9;
    public static int CHANGE_RANK = 10;
  }
}
