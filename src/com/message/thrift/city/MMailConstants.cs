/*
 * Holds eight named integer codes, one through eight, with no gaps or duplicates.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city {
  /// <summary>
  /// These are static fields rather than const, so any code can reassign them and switch case
  /// labels cannot use them.
  /// </summary>
  public static class MMailConstants {

    public static int GET_MAIL_LIST = 1;

    public static int SEND_MAIL = 2;

    public static int DELETE_MAIL = 3;

    public static int CHANGE_MAIL_STATE = 4;

    public static int GAIN_MAIL_RES = 5;

    public static int ACCEPT_FRIEND = 6;

    public static int GAIN_All_RES = 7;

    public static int OPEN_BED = 8;

  }
}
