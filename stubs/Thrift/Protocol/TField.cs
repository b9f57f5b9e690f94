// Replacement for the synchronous Thrift C# library: a field header.
namespace Thrift.Protocol
{
    public struct TField
    {
        public string Name;
        public TType Type;
        public short ID;
    }
}
