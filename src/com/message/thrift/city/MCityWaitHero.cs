/*
 * Carries one Thrift struct with eleven optional fields: an int and two strings under IDs 1 to 3,
 * five nested structs, an int and a chip list under IDs 101 to 107, and a string-to-bytes map
 * under ID 1000. Each property setter stores its value and raises the matching flag in __isset, so
 * the flags record which fields were assigned. Read decodes a struct from a protocol through those
 * setters. Write encodes only flagged, non-null fields in ascending ID order, and ToString renders
 * every field for logging. Nested objects are decoded and encoded by their own Read and Write,
 * called inline at their field's position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.city
{
  /// <summary>
  /// Implementing TBase lets the Thrift runtime read and write this object wherever it expects a
  /// struct.
  /// </summary>
  [Serializable]
  public class MCityWaitHero : TBase
  {
    private int _opType;
    private string _cityId;
    private string _dungeonId;
    private com.model.thrift.game.DCity _resCity;
    private com.model.thrift.game.DBuilding _resBuilding;
    private com.model.thrift.game.DHero _resHero;
    private int _pos;
    private com.model.thrift.game.DBag _resBag;
    private List<com.model.thrift.game.DChip> _heroChipList;
    private com.model.thrift.game.DDungeon _resDungeon;
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// This field is public, so callers can read or reset individual flags. Write consults these
    /// flags, so clearing one by hand keeps that field off the wire even while its value is still
    /// held.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool cityId;
      public bool dungeonId;
      public bool resCity;
      public bool resBuilding;
      public bool resHero;
      public bool pos;
      public bool resBag;
      public bool heroChipList;
      public bool resDungeon;
      public bool extension;
    }

    /// <summary>
    /// Every setter raises its flag before storing, so assigning null still marks a reference field
    /// as set, and Write's null check then omits it. For the int fields the flag is the only way to
    /// tell an explicit 0 from one never assigned.
    /// </summary>
    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    public string CityId { get { return _cityId; } set { __isset.cityId = true; _cityId = value; } }
    public string DungeonId { get { return _dungeonId; } set { __isset.dungeonId = true; _dungeonId = value; } }
    public com.model.thrift.game.DCity ResCity { get { return _resCity; } set { __isset.resCity = true; _resCity = value; } }
    public com.model.thrift.game.DBuilding ResBuilding { get { return _resBuilding; } set { __isset.resBuilding = true; _resBuilding = value; } }
    public com.model.thrift.game.DHero ResHero { get { return _resHero; } set { __isset.resHero = true; _resHero = value; } }
    public int Pos { get { return _pos; } set { __isset.pos = true; _pos = value; } }
    public com.model.thrift.game.DBag ResBag { get { return _resBag; } set { __isset.resBag = true; _resBag = value; } }
    public List<com.model.thrift.game.DChip> HeroChipList { get { return _heroChipList; } set { __isset.heroChipList = true; _heroChipList = value; } }
    public com.model.thrift.game.DDungeon ResDungeon { get { return _resDungeon; } set { __isset.resDungeon = true; _resDungeon = value; } }
    public Dictionary<string, byte[]> Extension { get { return _extension; } set { __isset.extension = true; _extension = value; } }

    /// <summary>
    /// Reads field headers until the Stop marker and dispatches on the numeric ID. Known IDs whose
    /// wire type matches are decoded through the setters, so each decoded field also gets its flag.
    /// Fields absent from the stream keep their previous values and flags.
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
        // Matching uses the field ID alone, so renumbering a case breaks compatibility with peers
        // that still use the old IDs.
        switch (field.ID)
        {
          case 1:
            // A type mismatch, such as a string arriving under ID 1, is skipped rather than
            // converted, leaving the value and its flag untouched.
            if (field.Type == TType.I32) OpType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) CityId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) DungeonId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // A fresh object is created for each occurrence, so if the same ID appears twice the
              // later copy replaces the earlier one.
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResBuilding = new com.model.thrift.game.DBuilding();
              ResBuilding.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 103:
            if (field.Type == TType.Struct) {
              ResHero = new com.model.thrift.game.DHero();
              ResHero.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 104:
            if (field.Type == TType.I32) Pos = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 105:
            if (field.Type == TType.Struct) {
              ResBag = new com.model.thrift.game.DBag();
              ResBag.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 106:
            if (field.Type == TType.List) {
              // The list is rebuilt from scratch, and the count in the list header drives the
              // loop: a header count of 3 reads exactly three DChip structs in order.
              HeroChipList = new List<com.model.thrift.game.DChip>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                com.model.thrift.game.DChip _elem2;
                _elem2 = new com.model.thrift.game.DChip();
                _elem2.Read(iprot);
                HeroChipList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 107:
            if (field.Type == TType.Struct) {
              ResDungeon = new com.model.thrift.game.DDungeon();
              ResDungeon.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 1000:
            if (field.Type == TType.Map) {
              // Each entry is a string key followed by a binary value. Because it assigns through
              // the indexer, a repeated key keeps the last value read.
              Extension = new Dictionary<string, byte[]>();
              TMap _map3 = iprot.ReadMapBegin();
              for (int _i4 = 0; _i4 < _map3.Count; ++_i4)
              {
                string _key5;
                byte[] _val6;
                _key5 = iprot.ReadString();
                _val6 = iprot.ReadBinary();
                Extension[_key5] = _val6;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          default:
            // Unknown IDs are skipped whole, so peers that add fields do not break this reader.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs for every field, including skipped ones, to keep the protocol's field framing
        // balanced before the next header.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes fields in ascending ID order, each only when its flag is set and, for references, its
    /// value is non-null. Example: on a new object with only OpType = 1 and CityId set to a
    /// non-null string, the output is field 1 (I32), then field 2 (String), then the stop marker.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MCityWaitHero");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Value fields check only the flag, since an int cannot be null.
      if (__isset.opType) {
        field.Name = "opType"; field.Type = TType.I32; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      if (DungeonId != null && __isset.dungeonId) {
        field.Name = "dungeonId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DungeonId);
        oprot.WriteFieldEnd();
      }
      if (ResCity != null && __isset.resCity) {
        field.Name = "resCity"; field.Type = TType.Struct; field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResCity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResBuilding != null && __isset.resBuilding) {
        field.Name = "resBuilding"; field.Type = TType.Struct; field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResBuilding.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHero != null && __isset.resHero) {
        field.Name = "resHero"; field.Type = TType.Struct; field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResHero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.pos) {
        field.Name = "pos"; field.Type = TType.I32; field.ID = 104;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Pos);
        oprot.WriteFieldEnd();
      }
      if (ResBag != null && __isset.resBag) {
        field.Name = "resBag"; field.Type = TType.Struct; field.ID = 105;
        oprot.WriteFieldBegin(field);
        ResBag.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (HeroChipList != null && __isset.heroChipList) {
        field.Name = "heroChipList"; field.Type = TType.List; field.ID = 106;
        oprot.WriteFieldBegin(field);
        // The header announces element type Struct and the current count, so the list must not
        // change between this header and the end of the loop.
        oprot.WriteListBegin(new TList(TType.Struct, HeroChipList.Count));
        foreach (com.model.thrift.game.DChip _iter7 in HeroChipList)
        {
          _iter7.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ResDungeon != null && __isset.resDungeon) {
        field.Name = "resDungeon"; field.Type = TType.Struct; field.ID = 107;
        oprot.WriteFieldBegin(field);
        ResDungeon.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension"; field.Type = TType.Map; field.ID = 1000;
        oprot.WriteFieldBegin(field);
        // Values are declared with wire type String, which is how Thrift carries binary data; the
        // reader pairs this with ReadBinary.
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
        foreach (string _iter8 in Extension.Keys)
        {
          oprot.WriteString(_iter8);
          oprot.WriteBinary(Extension[_iter8]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // This stop marker is what ends Read's loop on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Renders every field whether or not it is flagged. Null references append nothing, and the
    /// list and dictionary print their type names rather than their contents.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MCityWaitHero(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",CityId: ").Append(CityId);
      __sb.Append(",DungeonId: ").Append(DungeonId);
      __sb.Append(",ResCity: ").Append(ResCity);
      __sb.Append(",ResBuilding: ").Append(ResBuilding);
      __sb.Append(",ResHero: ").Append(ResHero);
      __sb.Append(",Pos: ").Append(Pos);
      __sb.Append(",ResBag: ").Append(ResBag);
      __sb.Append(",HeroChipList: ").Append(HeroChipList);
      __sb.Append(",ResDungeon: ").Append(ResDungeon);
      __sb.Append(",Extension: ").Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
