/*
 * Declares nine integer codes, numbered 1 through 9, naming city operations such as update, slot
 * opening, state and info requests, and gifts.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  public static class MCityOperationConstants
  {
    public static int UPDATE = 1;
    public static int OPEN_SLOT = 2;
    public static int GET_STATE = 3;
    public static int UPDATE_POWER = 4;
    public static int FULL_POWER = 5;
    public static int GIVE_MONEY = 6;
    public static int GIVE_DIAMONDS = 7;
    public static int GIVE_FRIEND = 8;
    public static int GET_INFO = 9;
  }
}
