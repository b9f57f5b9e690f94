/*
 * Carries a guild record of three strings (Id_I, Name_K, Announcement) and moves it to and from a
 * Thrift protocol stream. Setters mark each field in __isset, and Read assigns through those
 * setters. Write sends a field only when it is both marked and non-null, in ID order, then a stop
 * marker.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DGuild : TBase
  {
    private string _id_I;
    private string _name_K;
    private string _announcement;

    /// <summary>
    /// Set only by the property setters and never cleared here; a marked field whose value is null
    /// is still left out by Write.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool name_K;
      public bool announcement;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public string Name_K { get { return _name_K; } set { __isset.name_K = true; _name_K = value; } }
    public string Announcement { get { return _announcement; } set { __isset.announcement = true; _announcement = value; } }

    /// <summary>
    /// Each field read is stored through its setter, so it becomes marked. Anything with an unknown
    /// ID or an unexpected type is skipped, and fields not present keep their prior values.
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
            if (field.Type == TType.String) Name_K = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) Announcement = iprot.ReadString();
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
      TStruct struc = new TStruct("DGuild");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (Name_K != null && __isset.name_K) {
        field.Name = "name_K"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name_K);
        oprot.WriteFieldEnd();
      }
      // With all three strings null, Write produces only the struct begin, a stop marker and the
      // struct end.
      if (Announcement != null && __isset.announcement) {
        field.Name = "announcement"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Announcement);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// A null string appends nothing, so an unset Announcement prints as "Announcement: " with no
    /// value.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DGuild(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Name_K: ").Append(Name_K);
      __sb.Append(",Announcement: ").Append(Announcement);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
