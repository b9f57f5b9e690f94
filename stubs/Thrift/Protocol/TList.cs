// Replacement for the synchronous Thrift C# library: a list header.
namespace Thrift.Protocol
{
    public struct TList
    {
        public TType ElementType;
        public int Count;

        public TList(TType elementType, int count)
        {
            ElementType = elementType;
            Count = count;
        }
    }
}
