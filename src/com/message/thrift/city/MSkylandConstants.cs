/*
 * Two named integer codes, 1 and 2, exposed as public static fields.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  public static class MSkylandConstants
  {
    public static int OPEN_SKYLEVEL = 1;

    public static int FINISH_BATTLE = 2;

  }
}
