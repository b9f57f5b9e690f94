/*
 * Carries a five-field Thrift notice record and moves it to and from any TProtocol. Each property
 * setter raises a flag in __isset. Read assigns fields through those setters by numeric ID (1 to
 * 5) and skips any other ID. Write sends only flagged fields, in ascending ID order, and ends with
 * a Stop marker. ToString builds a single-line text dump for inspection.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DNotice : TBase
  {
    private string _id_I;
    private int _type;
    private string _playerNickName;
    private string _content;
    private long _timeStamp;

    /// <summary>
    /// Flags start false and are raised by every setter call, including one that assigns null or 0.
    /// The class never lowers them, so a reused object keeps every flag that any earlier Read or
    /// assignment set.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool type;
      public bool playerNickName;
      public bool content;
      public bool timeStamp;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public int Type { get { return _type; } set { __isset.type = true; _type = value; } }
    public string PlayerNickName { get { return _playerNickName; } set { __isset.playerNickName = true; _playerNickName = value; } }
    public string Content { get { return _content; } set { __isset.content = true; _content = value; } }
    public long TimeStamp { get { return _timeStamp; } set { __isset.timeStamp = true; _timeStamp = value; } }

    /// <summary>
    /// Reads headers until Stop. A field is taken only when both its ID and its wire type match: ID
    /// 2 must be I32 and ID 5 must be I64, for example. On a mismatch the value is skipped by its
    /// type, so the property keeps its old value and that field does not raise its flag.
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
            if (field.Type == TType.I32) Type = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) PlayerNickName = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) Content = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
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
      TStruct struc = new TStruct("DNotice");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Id_I, PlayerNickName and Content are sent only when flagged and non-null. Type and
      // TimeStamp need just the flag, so an assigned 0 goes out but an untouched one does not.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (__isset.type) {
        field.Name = "type"; field.Type = TType.I32; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      if (PlayerNickName != null && __isset.playerNickName) {
        field.Name = "playerNickName"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PlayerNickName);
        oprot.WriteFieldEnd();
      }
      if (Content != null && __isset.content) {
        field.Name = "content"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Content);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeStamp) {
        field.Name = "timeStamp"; field.Type = TType.I64; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(TimeStamp);
        oprot.WriteFieldEnd();
      }
      // WriteFieldStop terminates the field list; Read's loop only ends when it meets this marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Null strings append nothing and unset numbers print as 0. The text therefore cannot tell an
    /// unset field from an empty or zero one; use __isset for that.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DNotice(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Type: ").Append(Type);
      __sb.Append(",PlayerNickName: ").Append(PlayerNickName);
      __sb.Append(",Content: ").Append(Content);
      __sb.Append(",TimeStamp: ").Append(TimeStamp);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
