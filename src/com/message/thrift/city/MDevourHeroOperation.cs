/*
 * Carries one Thrift struct of twelve optional fields: an int, three strings and an int under IDs
 * 1 to 5, five nested structs and a hero list under IDs 101 to 106, and a string-to-bytes map
 * under ID 1000. Property setters store a value and raise its __isset flag. Read fills the object
 * from a protocol through those setters, and nested structs and list elements decode themselves in
 * place. Write emits only flagged, non-null fields in ID order and ends with a stop marker.
 * ToString prints all fields regardless of flags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.city
{
  /// <summary>
  /// Implementing TBase lets this message be passed to any Thrift code that reads or writes structs
  /// generically.
  /// </summary>
  [Serializable]
  public class MDevourHeroOperation : TBase
  {
    private int _opType;
    private string _cityId;
    private string _heroId_1;
    private string _heroId_2;
    private int _pos;
    private com.model.thrift.game.DCity _resCity;
    private com.model.thrift.game.DBag _bagProfile;
    private com.model.thrift.game.DBuilding _resBuilding;
    private com.model.thrift.game.DHero _resHero;
    private List<com.model.thrift.game.DHero> _resHeroList;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// These flags are set only by the property setters, which Read also uses. Write skips any
    /// field whose flag is false, so resetting a flag directly withholds that field.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool cityId;
      public bool heroId_1;
      public bool heroId_2;
      public bool pos;
      public bool resCity;
      public bool bagProfile;
      public bool resBuilding;
      public bool resHero;
      public bool resHeroList;
      public bool resPlayerProfile;
      public bool extension;
    }

    /// <summary>
    /// Assigning null still raises the flag, and Write's null check then drops the field. For
    /// OpType and Pos, the flag alone separates an explicit 0 from a field never assigned.
    /// </summary>
    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    public string CityId { get { return _cityId; } set { __isset.cityId = true; _cityId = value; } }
    public string HeroId_1 { get { return _heroId_1; } set { __isset.heroId_1 = true; _heroId_1 = value; } }
    public string HeroId_2 { get { return _heroId_2; } set { __isset.heroId_2 = true; _heroId_2 = value; } }
    public int Pos { get { return _pos; } set { __isset.pos = true; _pos = value; } }
    public com.model.thrift.game.DCity ResCity { get { return _resCity; } set { __isset.resCity = true; _resCity = value; } }
    public com.model.thrift.game.DBag BagProfile { get { return _bagProfile; } set { __isset.bagProfile = true; _bagProfile = value; } }
    public com.model.thrift.game.DBuilding ResBuilding { get { return _resBuilding; } set { __isset.resBuilding = true; _resBuilding = value; } }
    public com.model.thrift.game.DHero ResHero { get { return _resHero; } set { __isset.resHero = true; _resHero = value; } }
    public List<com.model.thrift.game.DHero> ResHeroList { get { return _resHeroList; } set { __isset.resHeroList = true; _resHeroList = value; } }
    public com.model.thrift.game.DPlayerProfile ResPlayerProfile { get { return _resPlayerProfile; } set { __isset.resPlayerProfile = true; _resPlayerProfile = value; } }
    public Dictionary<string, byte[]> Extension { get { return _extension; } set { __isset.extension = true; _extension = value; } }

    /// <summary>
    /// Loops over field headers until Stop, matching each by ID and expected wire type. A match is
    /// decoded through its setter and so flagged. Mismatches and unknown IDs are skipped, and
    /// fields missing from the stream keep whatever the object already held.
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
            // A field with the right ID but the wrong wire type is skipped, so OpType and its flag
            // stay as they were.
            if (field.Type == TType.I32) OpType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) CityId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) HeroId_1 = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) HeroId_2 = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) Pos = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // Each occurrence builds a new DCity, so a duplicated ID 101 leaves only the last
              // decoded copy.
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.Struct) {
              BagProfile = new com.model.thrift.game.DBag();
              BagProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 103:
            if (field.Type == TType.Struct) {
              ResBuilding = new com.model.thrift.game.DBuilding();
              ResBuilding.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 104:
            if (field.Type == TType.Struct) {
              ResHero = new com.model.thrift.game.DHero();
              ResHero.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 105:
            if (field.Type == TType.List) {
              // A new list replaces any earlier one; the header's count fixes how many DHero
              // structs are read, for example two reads exactly two.
              ResHeroList = new List<com.model.thrift.game.DHero>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                com.model.thrift.game.DHero _elem2;
                _elem2 = new com.model.thrift.game.DHero();
                _elem2.Read(iprot);
                ResHeroList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 106:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 1000:
            if (field.Type == TType.Map) {
              // Keys are read before values for each entry, and a key seen twice ends up holding
              // the later byte array.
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
            // Whole unknown fields are skipped, which lets this reader accept messages that carry
            // extra IDs.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes every field, skipped or decoded, so the next ReadFieldBegin starts at a field
        // boundary.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Output order follows ID, not the order the setters ran. Example: setting HeroId_2 and then
    /// HeroId_1 still writes field 3 before field 4, each as a String, followed by the stop marker.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MDevourHeroOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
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
      if (HeroId_1 != null && __isset.heroId_1) {
        field.Name = "heroId_1"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HeroId_1);
        oprot.WriteFieldEnd();
      }
      if (HeroId_2 != null && __isset.heroId_2) {
        field.Name = "heroId_2"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HeroId_2);
        oprot.WriteFieldEnd();
      }
      // Pos is an int, so only its flag decides whether it is written; an explicitly set 0 goes
      // out as field 5.
      if (__isset.pos) {
        field.Name = "pos"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Pos);
        oprot.WriteFieldEnd();
      }
      if (ResCity != null && __isset.resCity) {
        field.Name = "resCity"; field.Type = TType.Struct; field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResCity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (BagProfile != null && __isset.bagProfile) {
        field.Name = "bagProfile"; field.Type = TType.Struct; field.ID = 102;
        oprot.WriteFieldBegin(field);
        BagProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResBuilding != null && __isset.resBuilding) {
        field.Name = "resBuilding"; field.Type = TType.Struct; field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResBuilding.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHero != null && __isset.resHero) {
        field.Name = "resHero"; field.Type = TType.Struct; field.ID = 104;
        oprot.WriteFieldBegin(field);
        ResHero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHeroList != null && __isset.resHeroList) {
        field.Name = "resHeroList"; field.Type = TType.List; field.ID = 105;
        oprot.WriteFieldBegin(field);
        // The count is taken before iterating, so the list must keep that length while its
        // elements are written.
        oprot.WriteListBegin(new TList(TType.Struct, ResHeroList.Count));
        foreach (com.model.thrift.game.DHero _iter7 in ResHeroList)
        {
          _iter7.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile"; field.Type = TType.Struct; field.ID = 106;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension"; field.Type = TType.Map; field.ID = 1000;
        oprot.WriteFieldBegin(field);
        // Binary values are declared under the String wire type, as Thrift encodes binary, and the
        // reader decodes them with ReadBinary.
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
        foreach (string _iter8 in Extension.Keys)
        {
          oprot.WriteString(_iter8);
          oprot.WriteBinary(Extension[_iter8]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // Terminates the field sequence; Read on the other side stops at this marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints all fields, flagged or not; null references add nothing, and the list and dictionary
    /// show type names instead of elements.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MDevourHeroOperation(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",CityId: ").Append(CityId);
      __sb.Append(",HeroId_1: ").Append(HeroId_1);
      __sb.Append(",HeroId_2: ").Append(HeroId_2);
      __sb.Append(",Pos: ").Append(Pos);
      __sb.Append(",ResCity: ").Append(ResCity);
      __sb.Append(",BagProfile: ").Append(BagProfile);
      __sb.Append(",ResBuilding: ").Append(ResBuilding);
      __sb.Append(",ResHero: ").Append(ResHero);
      __sb.Append(",ResHeroList: ").Append(ResHeroList);
      __sb.Append(",ResPlayerProfile: ").Append(ResPlayerProfile);
      __sb.Append(",Extension: ").Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
