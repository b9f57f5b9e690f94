// Replacement for the synchronous Thrift C# library: a map header.
namespace Thrift.Protocol
{
    public struct TMap
    {
        public TType KeyType;
        public TType ValueType;
        public int Count;

        public TMap(TType keyType, TType valueType, int count)
        {
            KeyType = keyType;
            ValueType = valueType;
            Count = count;
        }
    }
}
