// Replacement for the synchronous Thrift C# library: the binary protocol, encoded by ApacheThrift's.
extern alias ApacheThrift;
using Thrift.Transport;

namespace Thrift.Protocol
{
    public class TBinaryProtocol : TProtocol
    {
        public TBinaryProtocol(TTransport trans) : base(new ApacheThrift::Thrift.Protocol.TBinaryProtocol(trans.inner))
        {
        }
    }
}
