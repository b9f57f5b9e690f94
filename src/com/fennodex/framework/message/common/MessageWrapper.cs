/*
 * Carries one message as a type name and a raw byte body, which it reads and writes as fields 1
 * and 2 of a Thrift struct; CommonThriftContainer holds lists of these. Setters raise __isset
 * flags, and Write sends only flagged, non-null fields.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.fennodex.framework.message.common
{
  [Serializable]
  public class MessageWrapper : TBase
  {
    private string _msgTypeName;
    private byte[] _msgBody;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool msgTypeName;
      public bool msgBody;
    }

    public string MsgTypeName { get { return _msgTypeName; } set { __isset.msgTypeName = true; _msgTypeName = value; } }
    public byte[] MsgBody { get { return _msgBody; } set { __isset.msgBody = true; _msgBody = value; } }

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
            if (field.Type == TType.String) MsgTypeName = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            // Thrift has no separate binary wire type, so the body arrives tagged TType.String and
            // is read with ReadBinary. The bytes pass through without any text decoding.
            if (field.Type == TType.String) MsgBody = iprot.ReadBinary();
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
      TStruct struc = new TStruct("MessageWrapper");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (MsgTypeName != null && __isset.msgTypeName) {
        field.Name = "msgTypeName"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MsgTypeName);
        oprot.WriteFieldEnd();
      }
      if (MsgBody != null && __isset.msgBody) {
        // The type stays TType.String so that Read's check on ID 2 accepts it, and WriteBinary
        // pairs with ReadBinary there.
        field.Name = "msgBody"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(MsgBody);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MessageWrapper(");
      __sb.Append("MsgTypeName: ").Append(MsgTypeName);
      // MsgBody is a byte array, so it prints as its type name rather than its bytes.
      __sb.Append(",MsgBody: ").Append(MsgBody);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
