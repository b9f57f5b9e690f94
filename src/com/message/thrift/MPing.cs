/*
 * Carries one 64-bit timestamp to and from a Thrift protocol. The TimeStamp setter raises
 * __isset.timeStamp, Read assigns through that setter, and Write emits field 1 only when the flag
 * is on. A value that was read in, or set by hand, is therefore written back out, while a fresh
 * object writes an empty struct.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift
{
  [Serializable]
  public class MPing : TBase
  {
    private long _timeStamp;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool timeStamp;
    }

    public long TimeStamp { get { return _timeStamp; } set { __isset.timeStamp = true; _timeStamp = value; } }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // A Stop field is the only way out of this loop.
        if (field.Type == TType.Stop) {
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Field 1 with a wire type other than I64 is skipped, so TimeStamp and its flag stay
            // as they were.
            if (field.Type == TType.I64) TimeStamp = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MPing");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.timeStamp) {
        field.Name = "timeStamp"; field.Type = TType.I64; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(TimeStamp);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MPing(");
      __sb.Append("TimeStamp: ").Append(TimeStamp);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
