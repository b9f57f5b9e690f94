/*
 * Carries one mail record of twelve optional fields, one of them a list of strings, and moves it
 * to and from a Thrift protocol stream. The property setters raise flags in __isset. Read assigns
 * through those setters field by field. Write sends a field only when its flag is set and, for
 * strings and the list, when the value is also not null. ToString dumps all fields without
 * checking the flags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DMail : TBase
  {
    private string _id_I;
    private string _ownerId_K;
    private string _nickName_K;
    private string _getMailPlayerId;
    private int _type;
    private string _mailContent;
    private string _time;
    private string _face;
    private bool _haveRead;
    private List<string> _materials;
    private string _buildingId;
    private string _bedId;

    /// <summary>
    /// One flag per field, raised by the property setters. Write reads these flags directly, so
    /// changing one by hand includes or drops that field on the next Write.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool ownerId_K;
      public bool nickName_K;
      public bool getMailPlayerId;
      public bool type;
      public bool mailContent;
      public bool time;
      public bool face;
      public bool haveRead;
      public bool materials;
      public bool buildingId;
      public bool bedId;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public string OwnerId_K { get { return _ownerId_K; } set { __isset.ownerId_K = true; _ownerId_K = value; } }
    public string NickName_K { get { return _nickName_K; } set { __isset.nickName_K = true; _nickName_K = value; } }
    public string GetMailPlayerId { get { return _getMailPlayerId; } set { __isset.getMailPlayerId = true; _getMailPlayerId = value; } }
    public int Type { get { return _type; } set { __isset.type = true; _type = value; } }
    public string MailContent { get { return _mailContent; } set { __isset.mailContent = true; _mailContent = value; } }
    public string Time { get { return _time; } set { __isset.time = true; _time = value; } }
    public string Face { get { return _face; } set { __isset.face = true; _face = value; } }
    public bool HaveRead { get { return _haveRead; } set { __isset.haveRead = true; _haveRead = value; } }
    /// <summary>
    /// The setter stores the caller's list reference, not a copy, so later edits to that list
    /// appear in the next Write. Assigning null raises the flag, but Write then omits the field.
    /// </summary>
    public List<string> Materials { get { return _materials; } set { __isset.materials = true; _materials = value; } }
    public string BuildingId { get { return _buildingId; } set { __isset.buildingId = true; _buildingId = value; } }
    public string BedId { get { return _bedId; } set { __isset.bedId = true; _bedId = value; } }

    /// <summary>
    /// Loops until the stop marker, storing each field only if its wire type matches and skipping
    /// it otherwise. Skipped or absent fields keep whatever value and flag the instance already
    /// had, so a reused object can mix old and newly read data.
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
            if (field.Type == TType.String) OwnerId_K = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) NickName_K = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) GetMailPlayerId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) Type = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.String) MailContent = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.String) Time = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.String) Face = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.Bool) HaveRead = iprot.ReadBool();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 10:
            // A new list replaces any earlier one, so a duplicate field 10 or a second Read does
            // not append to old contents. The element count comes from the list header, and each
            // element is read as a string. A count of zero leaves an empty, non-null list, which
            // Write will send back as an empty list.
            if (field.Type == TType.List) {
              Materials = new List<string>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                string _elem2;
                _elem2 = iprot.ReadString();
                Materials.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 11:
            if (field.Type == TType.String) BuildingId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 12:
            if (field.Type == TType.String) BedId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unrecognised field IDs are skipped by type, so extra fields from a wider schema do not
          // break reading.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits fields in ascending ID order and finishes with the stop marker Read depends on. One
    /// TField object is reused, and each block resets its name, type and ID before writing.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DMail");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // String fields need both the flag and a non-null value. A flagged null is dropped, so the
      // reader sees no field at all.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (OwnerId_K != null && __isset.ownerId_K) {
        field.Name = "ownerId_K"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(OwnerId_K);
        oprot.WriteFieldEnd();
      }
      if (NickName_K != null && __isset.nickName_K) {
        field.Name = "nickName_K"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NickName_K);
        oprot.WriteFieldEnd();
      }
      if (GetMailPlayerId != null && __isset.getMailPlayerId) {
        field.Name = "getMailPlayerId"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GetMailPlayerId);
        oprot.WriteFieldEnd();
      }
      // Only the flag is checked for value types, so an explicitly assigned Type of 0 is still
      // sent.
      if (__isset.type) {
        field.Name = "type"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      if (MailContent != null && __isset.mailContent) {
        field.Name = "mailContent"; field.Type = TType.String; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MailContent);
        oprot.WriteFieldEnd();
      }
      if (Time != null && __isset.time) {
        field.Name = "time"; field.Type = TType.String; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Time);
        oprot.WriteFieldEnd();
      }
      if (Face != null && __isset.face) {
        field.Name = "face"; field.Type = TType.String; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Face);
        oprot.WriteFieldEnd();
      }
      // HaveRead = false is written when assigned, since only the flag matters. A reader can
      // therefore tell "explicitly unread" from "not sent".
      if (__isset.haveRead) {
        field.Name = "haveRead"; field.Type = TType.Bool; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(HaveRead);
        oprot.WriteFieldEnd();
      }
      if (Materials != null && __isset.materials) {
        field.Name = "materials"; field.Type = TType.List; field.ID = 10;
        oprot.WriteFieldBegin(field);
        // The header records element type and count before the elements. Read trusts that count to
        // know how many strings follow, so it must match the elements written by the loop below.
        oprot.WriteListBegin(new TList(TType.String, Materials.Count));
        foreach (string _iter3 in Materials)
        {
          oprot.WriteString(_iter3);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (BuildingId != null && __isset.buildingId) {
        field.Name = "buildingId"; field.Type = TType.String; field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BuildingId);
        oprot.WriteFieldEnd();
      }
      if (BedId != null && __isset.bedId) {
        field.Name = "bedId"; field.Type = TType.String; field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BedId);
        oprot.WriteFieldEnd();
      }
      // Ends the field list; Read's loop has no other way to stop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Flags are ignored, so unset fields show defaults. Materials goes through Append(object),
    /// which calls List&lt;string&gt;.ToString and prints the list's type name rather than its
    /// elements.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DMail(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",OwnerId_K: ").Append(OwnerId_K);
      __sb.Append(",NickName_K: ").Append(NickName_K);
      __sb.Append(",GetMailPlayerId: ").Append(GetMailPlayerId);
      __sb.Append(",Type: ").Append(Type);
      __sb.Append(",MailContent: ").Append(MailContent);
      __sb.Append(",Time: ").Append(Time);
      __sb.Append(",Face: ").Append(Face);
      __sb.Append(",HaveRead: ").Append(HaveRead);
      __sb.Append(",Materials: ").Append(Materials);
      __sb.Append(",BuildingId: ").Append(BuildingId);
      __sb.Append(",BedId: ").Append(BedId);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
