/*
 * Carries a guild member entry (two strings and two ints) and moves it to and from a Thrift
 * protocol stream. Setters mark fields in __isset, and Read decodes fields 1-4 by ID and type
 * through those setters until a stop marker. Write emits marked fields in the same ID order.
 * Strings are also dropped when null, while Level and Rank are sent whenever marked, even when
 * zero.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DGuildMember : TBase
  {
    private string _id_I;
    private string _nickName;
    private int _level;
    private int _rank;

    /// <summary>
    /// A flag is true once its setter has run, whether from caller code or from Read; nothing here
    /// resets it.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool nickName;
      public bool level;
      public bool rank;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public string NickName { get { return _nickName; } set { __isset.nickName = true; _nickName = value; } }
    public int Level { get { return _level; } set { __isset.level = true; _level = value; } }
    public int Rank { get { return _rank; } set { __isset.rank = true; _rank = value; } }

    /// <summary>
    /// Because the object is not cleared first, reading into a used instance merges: a stream
    /// carrying only Rank leaves NickName and Level as they were.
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
            if (field.Type == TType.String) NickName = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            // Level is taken only when the wire type is I32; an I64 under ID 3, for example, is
            // skipped and Level stays unchanged.
            if (field.Type == TType.I32) Level = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) Rank = iprot.ReadI32();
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
      TStruct struc = new TStruct("DGuildMember");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (NickName != null && __isset.nickName) {
        field.Name = "nickName"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NickName);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level"; field.Type = TType.I32; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      // An unmarked Rank is omitted, so a reader sees field 4 as absent rather than as 0.
      if (__isset.rank) {
        field.Name = "rank"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rank);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DGuildMember(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",NickName: ").Append(NickName);
      __sb.Append(",Level: ").Append(Level);
      __sb.Append(",Rank: ").Append(Rank);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
