// Replacement for the synchronous Thrift C# library: an in-memory transport (ApacheThrift's TMemoryBufferTransport).
extern alias ApacheThrift;
using System;
using ApacheThrift::Thrift;
using ApacheThrift::Thrift.Transport.Client;

namespace Thrift.Transport
{
    public class TMemoryBuffer : TTransport, IDisposable
    {
        public TMemoryBuffer() : base(new TMemoryBufferTransport(new TConfiguration()))
        {
        }

        public TMemoryBuffer(byte[] buf) : base(new TMemoryBufferTransport(buf, new TConfiguration()))
        {
        }

        /// <summary>The bytes written so far.</summary>
        public byte[] GetBuffer() => ((TMemoryBufferTransport)inner).GetBuffer();

        public void Dispose() => inner.Dispose();
    }
}
