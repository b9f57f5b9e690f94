// Replacement for the synchronous Thrift C# library: the wire types (values as in the binary protocol).
namespace Thrift.Protocol
{
    public enum TType : byte
    {
        Stop = 0,
        Bool = 2,
        Double = 4,
        I32 = 8,
        I64 = 10,
        String = 11,
        Struct = 12,
        Map = 13,
        List = 15
    }
}
