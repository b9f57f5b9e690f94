/*
 * Holds one announcement (Id_I, title, content and an integer priority) and moves it through a
 * Thrift protocol. Each property setter also raises that field's flag in __isset, and Write emits
 * only flagged fields. Read walks field headers until the stop marker and assigns through the same
 * setters, so a decoded object has flags set for exactly the fields it received.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.global
{
  [Serializable]
  public class DAnnouncement : TBase
  {
    private string _id_I;
    private string _title;
    private string _content;
    private int _priority;

    /// <summary>
    /// Records which fields were assigned. It is a struct held in a field, so it is changed in
    /// place, and clearing a flag directly drops that field from the next Write without touching
    /// its value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool title;
      public bool content;
      public bool priority;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public string Title { get { return _title; } set { __isset.title = true; _title = value; } }
    public string Content { get { return _content; } set { __isset.content = true; _content = value; } }
    public int Priority { get { return _priority; } set { __isset.priority = true; _priority = value; } }

    /// <summary>
    /// Read never clears earlier values, so reading into a reused instance keeps any field the
    /// input lacks, and a repeated field ID leaves the last value read.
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
            // A known ID with an unexpected wire type is skipped rather than failing, which leaves
            // that property and its flag unchanged.
            if (field.Type == TType.String) Id_I = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) Title = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) Content = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) Priority = iprot.ReadI32();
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
      TStruct struc = new TStruct("DAnnouncement");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Strings need both the flag and a non-null value, so after Id_I = null the flag is set but
      // the field is still omitted.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (Title != null && __isset.title) {
        field.Name = "title"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      if (Content != null && __isset.content) {
        field.Name = "content"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Content);
        oprot.WriteFieldEnd();
      }
      // An int has no null, so the flag alone decides. Priority = 0, once assigned, is written as
      // 0; if it was never assigned it is omitted, and a reader sees 0 with its flag false.
      if (__isset.priority) {
        field.Name = "priority"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Priority);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the reader's field loop in Read.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DAnnouncement(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Title: ").Append(Title);
      __sb.Append(",Content: ").Append(Content);
      __sb.Append(",Priority: ").Append(Priority);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
