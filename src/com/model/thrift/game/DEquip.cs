/*
 * Holds one equipment record and moves it to and from a Thrift protocol stream: id, owner and hero
 * strings, a 64-bit mark, and four integer attributes. Every property setter marks its field in
 * __isset. Read stores incoming fields through those setters, and Write emits only fields whose
 * flag is set, using the same ids Read expects. The same field id and wire type must be used on
 * both sides, or Read skips the value silently.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DEquip : TBase
  {
    private string _id_I;
    private long _mark;
    private string _refId;
    private string _ownerId_K;
    private string _heroId;
    private int _equipType;
    private int _quality;
    private int _level;
    private int _star;

    /// <summary>
    /// Presence flags, one per field, in the same order as the field ids. They start false, so a
    /// fresh DEquip writes nothing but the stop marker.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool refId;
      public bool ownerId_K;
      public bool heroId;
      public bool equipType;
      public bool quality;
      public bool level;
      public bool star;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string RefId { get { return _refId; } set { __isset.refId = true; _refId = value; } }
    public string OwnerId_K { get { return _ownerId_K; } set { __isset.ownerId_K = true; _ownerId_K = value; } }
    public string HeroId { get { return _heroId; } set { __isset.heroId = true; _heroId = value; } }
    public int EquipType { get { return _equipType; } set { __isset.equipType = true; _equipType = value; } }
    public int Quality { get { return _quality; } set { __isset.quality = true; _quality = value; } }
    public int Level { get { return _level; } set { __isset.level = true; _level = value; } }
    public int Star { get { return _star; } set { __isset.star = true; _star = value; } }

    /// <summary>
    /// Reads fields until the Stop marker. Each of ids 1 to 9 is stored only when its wire type
    /// matches, and any other id is skipped whole. Nothing is cleared first, so a field absent from
    /// the input keeps this object's earlier value and flag.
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
            // Mark must arrive as I64. If it is sent as I32, it is skipped and Mark stays at its
            // earlier value with its flag unchanged.
            if (field.Type == TType.I64) Mark = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) RefId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) OwnerId_K = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.String) HeroId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.I32) EquipType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I32) Quality = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.I32) Level = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I32) Star = iprot.ReadI32();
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

    /// <summary>
    /// Writes present fields in ascending id order (1 to 9), reusing one TField. It ends with the
    /// stop marker, which a reader's field loop needs in order to finish.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DEquip");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // String fields need a set flag and a non-null value. OwnerId_K = null marks the field set
      // but still omits it, and the reader then keeps its own value.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      // Numeric fields check only the flag. Level = 0 set explicitly is sent as 0, while a Level
      // never set is omitted, which lets the receiver tell the two apart.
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
      if (OwnerId_K != null && __isset.ownerId_K) {
        field.Name = "ownerId_K"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(OwnerId_K);
        oprot.WriteFieldEnd();
      }
      if (HeroId != null && __isset.heroId) {
        field.Name = "heroId"; field.Type = TType.String; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HeroId);
        oprot.WriteFieldEnd();
      }
      if (__isset.equipType) {
        field.Name = "equipType"; field.Type = TType.I32; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EquipType);
        oprot.WriteFieldEnd();
      }
      if (__isset.quality) {
        field.Name = "quality"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quality);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level"; field.Type = TType.I32; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.star) {
        field.Name = "star"; field.Type = TType.I32; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Star);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      // Prints every field whether set or not. A null string appends nothing, giving for example
      // "Id_I: ,Mark: 0", and unset numbers show 0, so this text cannot show presence.
      StringBuilder __sb = new StringBuilder("DEquip(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",RefId: ").Append(RefId);
      __sb.Append(",OwnerId_K: ").Append(OwnerId_K);
      __sb.Append(",HeroId: ").Append(HeroId);
      __sb.Append(",EquipType: ").Append(EquipType);
      __sb.Append(",Quality: ").Append(Quality);
      __sb.Append(",Level: ").Append(Level);
      __sb.Append(",Star: ").Append(Star);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
