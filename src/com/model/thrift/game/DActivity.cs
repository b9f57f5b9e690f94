/*
 * Carries an empty Thrift struct. Write emits only the struct frame and a stop marker. Read
 * consumes whatever fields arrive and skips each one through the default case, so a message from a
 * peer that sends extra fields still parses.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DActivity : TBase
  {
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
      TStruct struc = new TStruct("DActivity");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DActivity(");
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
