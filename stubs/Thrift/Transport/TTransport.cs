// Replacement for the synchronous Thrift C# library: a transport, carried by one of ApacheThrift's.
extern alias ApacheThrift;

namespace Thrift.Transport
{
    public abstract class TTransport
    {
        internal readonly ApacheThrift::Thrift.Transport.TTransport inner;

        internal TTransport(ApacheThrift::Thrift.Transport.TTransport inner)
        {
            this.inner = inner;
        }
    }
}
