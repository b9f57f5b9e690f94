// Replacement for the synchronous Thrift C# library: a struct header.
namespace Thrift.Protocol
{
    public struct TStruct
    {
        public string Name;

        public TStruct(string name)
        {
            Name = name;
        }
    }
}
