/*
 * Declares a single static integer code, ADJUST_STATE, equal to 1.
 */
namespace com.message.thrift.city {
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  public static class MTimeRecruitOperationConstants {

    public static int ADJUST_STATE = 1;

  }

}
