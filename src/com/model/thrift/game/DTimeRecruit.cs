/*
 * Wraps a single 32-bit state in a Thrift struct under field ID 1. Setting State flags it in
 * __isset, and Write emits field 1 only when that flag is set. Read sets State only when field 1
 * arrives as I32 and skips anything else until the Stop marker.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DTimeRecruit : TBase
  {
    private int _state;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool state;
    }

    public int State { get { return _state; } set { __isset.state = true; _state = value; } }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) {
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) State = iprot.ReadI32();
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
      TStruct struc = new TStruct("DTimeRecruit");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An unflagged State produces an empty struct. Reading that struct leaves the target's State
      // and flag unchanged.
      if (__isset.state) {
        field.Name = "state"; field.Type = TType.I32; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(State);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DTimeRecruit(");
      __sb.Append("State: ").Append(State);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
