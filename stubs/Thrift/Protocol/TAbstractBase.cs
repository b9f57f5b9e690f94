// Replacement for the synchronous Thrift C# library: the writing side of a generated struct.
namespace Thrift.Protocol
{
    public interface TAbstractBase
    {
        void Write(TProtocol oprot);
    }
}
