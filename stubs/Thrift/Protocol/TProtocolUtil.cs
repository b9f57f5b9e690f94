// Replacement for the synchronous Thrift C# library: skipping a value of a field that a struct doesn't know.
extern alias ApacheThrift;

namespace Thrift.Protocol
{
    public static class TProtocolUtil
    {
        public static void Skip(TProtocol prot, TType type)
        {
            TProtocol.Run(ApacheThrift::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(prot.inner, (ApacheThrift::Thrift.Protocol.Entities.TType)type, default));
        }
    }
}
