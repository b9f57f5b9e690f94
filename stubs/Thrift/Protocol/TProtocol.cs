// Replacement for the synchronous Thrift C# library: a protocol whose calls run ApacheThrift's async protocol to the end.
extern alias ApacheThrift;
using System.Threading.Tasks;
using A = ApacheThrift::Thrift.Protocol.Entities;

namespace Thrift.Protocol
{
    public abstract class TProtocol
    {
        internal readonly ApacheThrift::Thrift.Protocol.TProtocol inner;

        /// <summary>
        /// Unlike the library's TProtocol, whose protected constructor takes a TTransport that its
        /// Transport property returns, this one can only be built inside this assembly around an
        /// ApacheThrift protocol, and it has no Transport.
        /// </summary>
        internal TProtocol(ApacheThrift::Thrift.Protocol.TProtocol inner)
        {
            this.inner = inner;
        }

        internal static void Run(Task t) => t.GetAwaiter().GetResult();

        static T Run<T>(ValueTask<T> t) => t.AsTask().GetAwaiter().GetResult();

        /// <summary>
        /// Only these struct, field, list, map, bool, i32, i64, double, string and binary calls
        /// exist; the library's TProtocol also has message, set, byte and i16 calls.
        /// </summary>
        public void WriteStructBegin(TStruct s) => Run(inner.WriteStructBeginAsync(new A.TStruct(s.Name)));
        public void WriteStructEnd() => Run(inner.WriteStructEndAsync());
        public void WriteFieldBegin(TField f) => Run(inner.WriteFieldBeginAsync(new A.TField(f.Name, (A.TType)f.Type, f.ID)));
        public void WriteFieldEnd() => Run(inner.WriteFieldEndAsync());
        public void WriteFieldStop() => Run(inner.WriteFieldStopAsync());
        public void WriteListBegin(TList l) => Run(inner.WriteListBeginAsync(new A.TList((A.TType)l.ElementType, l.Count)));
        public void WriteListEnd() => Run(inner.WriteListEndAsync());
        public void WriteMapBegin(TMap m) => Run(inner.WriteMapBeginAsync(new A.TMap((A.TType)m.KeyType, (A.TType)m.ValueType, m.Count)));
        public void WriteMapEnd() => Run(inner.WriteMapEndAsync());
        public void WriteBool(bool b) => Run(inner.WriteBoolAsync(b));
        public void WriteI32(int i) => Run(inner.WriteI32Async(i));
        public void WriteI64(long i) => Run(inner.WriteI64Async(i));
        public void WriteDouble(double d) => Run(inner.WriteDoubleAsync(d));
        public void WriteString(string s) => Run(inner.WriteStringAsync(s));
        public void WriteBinary(byte[] b) => Run(inner.WriteBinaryAsync(b));

        public void ReadStructBegin() => Run(inner.ReadStructBeginAsync());
        public void ReadStructEnd() => Run(inner.ReadStructEndAsync());

        public TField ReadFieldBegin()
        {
            A.TField f = Run(inner.ReadFieldBeginAsync());
            return new TField { Name = f.Name, Type = (TType)f.Type, ID = f.ID };
        }

        public void ReadFieldEnd() => Run(inner.ReadFieldEndAsync());

        public TList ReadListBegin()
        {
            A.TList l = Run(inner.ReadListBeginAsync());
            return new TList((TType)l.ElementType, l.Count);
        }

        public void ReadListEnd() => Run(inner.ReadListEndAsync());

        public TMap ReadMapBegin()
        {
            A.TMap m = Run(inner.ReadMapBeginAsync());
            return new TMap((TType)m.KeyType, (TType)m.ValueType, m.Count);
        }

        public void ReadMapEnd() => Run(inner.ReadMapEndAsync());
        public bool ReadBool() => Run(inner.ReadBoolAsync());
        public int ReadI32() => Run(inner.ReadI32Async());
        public long ReadI64() => Run(inner.ReadI64Async());
        public double ReadDouble() => Run(inner.ReadDoubleAsync());
        public string ReadString() => Run(inner.ReadStringAsync());
        public byte[] ReadBinary() => Run(inner.ReadBinaryAsync());
    }
}
