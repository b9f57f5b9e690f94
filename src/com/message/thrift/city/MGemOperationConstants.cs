/*
 * Holds the operation code for gem upgrade requests as a reassignable static int.
 */
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  public static class MGemOperationConstants {

    /// <summary>
    /// 请求的操作类型
    /// </summary>
    public static int UPGRADE_GEM = 1;

  }
}
