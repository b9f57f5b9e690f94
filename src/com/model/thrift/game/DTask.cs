/*
 * Holds four values (three strings and a 32-bit state) and moves them through a Thrift protocol
 * under field IDs 1–4. Property setters flag assignments in __isset. Read fills the object through
 * those setters until the Stop marker, and Write emits the flagged fields in ID order.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DTask : TBase
  {
    private string _id_I;
    private string _refId;
    private int _state;
    private string _progress;

    /// <summary>
    /// A flag means only that the property was assigned, not that it holds a non-null or non-zero
    /// value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool refId;
      public bool state;
      public bool progress;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public string RefId { get { return _refId; } set { __isset.refId = true; _refId = value; } }
    public int State { get { return _state; } set { __isset.state = true; _state = value; } }
    public string Progress { get { return _progress; } set { __isset.progress = true; _progress = value; } }

    /// <summary>
    /// Fields may arrive in any order, since dispatch is by ID. Mismatched types and unknown IDs
    /// are skipped, and properties absent from the stream keep their current values and flags.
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
            if (field.Type == TType.String) RefId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.I32) State = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) Progress = iprot.ReadString();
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
      TStruct struc = new TStruct("DTask");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Id_I, RefId and Progress are written only when flagged and non-null. State is a value type
      // and needs only its flag.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (RefId != null && __isset.refId) {
        field.Name = "refId"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RefId);
        oprot.WriteFieldEnd();
      }
      if (__isset.state) {
        field.Name = "state"; field.Type = TType.I32; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(State);
        oprot.WriteFieldEnd();
      }
      if (Progress != null && __isset.progress) {
        field.Name = "progress"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Progress);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Null strings append nothing after their label. For example, a task with only State set to 2
    /// prints DTask(Id_I: ,RefId: ,State: 2,Progress: ).
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DTask(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",RefId: ").Append(RefId);
      __sb.Append(",State: ").Append(State);
      __sb.Append(",Progress: ").Append(Progress);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
