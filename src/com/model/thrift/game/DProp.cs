/*
 * Holds four values (two strings, a 64-bit integer and a 32-bit integer) and moves them to and
 * from a Thrift protocol stream by numbered field. Each property setter records in __isset that
 * its value was assigned. Read assigns through those setters, and Write emits only flagged fields,
 * so a read followed by a write reproduces the fields that were present in the input. ToString
 * gives a one-line text dump of all four values.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DProp : TBase
  {
    private string _id_I;
    private long _mark;
    private string _refId;
    private int _propNum;

    /// <summary>
    /// There is one flag per field. A flag turns true on any assignment through the property, even
    /// an assignment of null or zero, and nothing in this class sets it back to false.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool refId;
      public bool propNum;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string RefId { get { return _refId; } set { __isset.refId = true; _refId = value; } }
    public int PropNum { get { return _propNum; } set { __isset.propNum = true; _propNum = value; } }

    /// <summary>
    /// Fields are read until the Stop marker. A field whose ID is unknown, or whose wire type does
    /// not match the expected one, is skipped, so the property keeps its earlier value and flag.
    /// Fields absent from the stream are not cleared.
    /// </summary>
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
            if (field.Type == TType.String) Id_I = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.I64) Mark = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) RefId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) PropNum = iprot.ReadI32();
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
      TStruct struc = new TStruct("DProp");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A string is written only when it is both flagged and non-null. Setting Id_I to null flags
      // it, but the field is still left out.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (__isset.mark) {
        field.Name = "mark"; field.Type = TType.I64; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Mark);
        oprot.WriteFieldEnd();
      }
      if (RefId != null && __isset.refId) {
        field.Name = "refId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RefId);
        oprot.WriteFieldEnd();
      }
      if (__isset.propNum) {
        field.Name = "propNum"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PropNum);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DProp(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",RefId: ").Append(RefId);
      __sb.Append(",PropNum: ").Append(PropNum);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
