/*
 * Defines three integer codes in MBagOperationConstants and a message class converted to and from
 * the Thrift wire format. IDs 1 to 7 carry strings and ints, 101 to 107 carry a DBag, a 64-bit
 * number and profile, gem, medica, equip and prop structs, and 1000 carries an extension map.
 * Setters raise flags in __isset, Write sends only flagged fields (and, for references, only
 * non-null ones), and Read fills fields through the setters until the stop marker, skipping
 * unknown IDs and mismatched types. ToString renders every value on one line.
 */
namespace com.message.thrift.city {
  using System;
  using System.Collections.Generic;
  using System.Text;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  /// <summary>
  /// The codes are static fields rather than const, so callers read them at run time instead of
  /// having the values copied into their own code at build time.
  /// </summary>
  public static class MBagOperationConstants {
    public static int ADD_BAG_NUM = 1;
    //2 购买装备
    public static int NEWEQUIP_IN_BAG = 2;
    //3 购买开栏
    public static int SLOT = 3;
  }

  /// <summary>
  /// Serializable, like its nested Isset struct, so presence flags are copied along with the
  /// values.
  /// </summary>
  [Serializable]
  public class MBagOperation : TBase
  {
    private string _bagRefId;
    private int _opType;
    private string _cityId;
    private string _objId;
    private int _objType;
    private string _bagId;
    private string _slotAwardId;
    private com.model.thrift.game.DBag _resBag;
    private long _cityGod;
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private com.model.thrift.game.DGem _gem;
    private com.model.thrift.game.DMedica _medica;
    private com.model.thrift.game.DEquip _equip;
    private com.model.thrift.game.DProp _prop;
    private Dictionary<string, byte[]> _extension;
    /// <summary>
    /// One flag per field, all false at construction; only the setters raise them, and nothing here
    /// lowers them again.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool bagRefId;
      public bool opType;
      public bool cityId;
      public bool objId;
      public bool objType;
      public bool bagId;
      public bool slotAwardId;
      public bool resBag;
      public bool cityGod;
      public bool playerProfile;
      public bool gem;
      public bool medica;
      public bool equip;
      public bool prop;
      public bool extension;
    }

    /// <summary>
    /// Leaves every field at 0 or null and every flag false, so Write on a fresh instance emits
    /// just the stop marker.
    /// </summary>
    public MBagOperation() {
    }

    public string BagRefId {
      get {
        return _bagRefId;
      }
      set {
        __isset.bagRefId = true;
        this._bagRefId = value;
      }
    }

    public int OpType {
      get {
        return _opType;
      }
      // The flag rises even for 0; for example OpType = 0 makes Write emit ID 2 with value 0,
      // while an unassigned OpType emits nothing.
      set {
        __isset.opType = true;
        this._opType = value;
      }
    }

    public string CityId {
      get {
        return _cityId;
      }
      set {
        __isset.cityId = true;
        this._cityId = value;
      }
    }

    public string ObjId {
      get {
        return _objId;
      }
      // Assigning null still raises the flag, but Write skips a null reference field.
      set {
        __isset.objId = true;
        this._objId = value;
      }
    }

    public int ObjType {
      get {
        return _objType;
      }
      set {
        __isset.objType = true;
        this._objType = value;
      }
    }

    public string BagId {
      get {
        return _bagId;
      }
      set {
        __isset.bagId = true;
        this._bagId = value;
      }
    }

    public string SlotAwardId {
      get {
        return _slotAwardId;
      }
      set {
        __isset.slotAwardId = true;
        this._slotAwardId = value;
      }
    }

    public com.model.thrift.game.DBag ResBag {
      get {
        return _resBag;
      }
      set {
        __isset.resBag = true;
        this._resBag = value;
      }
    }

    public long CityGod {
      get {
        return _cityGod;
      }
      // A 64-bit value written under ID 102; like the int fields it has no null state, so a
      // flagged 0 is still written.
      set {
        __isset.cityGod = true;
        this._cityGod = value;
      }
    }

    public com.model.thrift.game.DPlayerProfile PlayerProfile {
      get {
        return _playerProfile;
      }
      set {
        __isset.playerProfile = true;
        this._playerProfile = value;
      }
    }

    public com.model.thrift.game.DGem Gem {
      get {
        return _gem;
      }
      set {
        __isset.gem = true;
        this._gem = value;
      }
    }

    public com.model.thrift.game.DMedica Medica {
      get {
        return _medica;
      }
      set {
        __isset.medica = true;
        this._medica = value;
      }
    }

    public com.model.thrift.game.DEquip Equip {
      get {
        return _equip;
      }
      set {
        __isset.equip = true;
        this._equip = value;
      }
    }

    public com.model.thrift.game.DProp Prop {
      get {
        return _prop;
      }
      set {
        __isset.prop = true;
        this._prop = value;
      }
    }

    public Dictionary<string, byte[]> Extension {
      get {
        return _extension;
      }
      set {
        __isset.extension = true;
        this._extension = value;
      }
    }

    /// <summary>
    /// Reads one struct until the stop marker, routing each recognised field through its setter so
    /// its flag rises. Anything missing from the input keeps the value and flag this instance
    /// already had, so a reused object can end up mixing old and new data.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker is the only exit from the loop and pairs with WriteFieldStop in Write.
        if (field.Type == TType.Stop) { 
          break;
        }
        // IDs jump from 7 to 101 and then to 1000; any ID in the gaps falls to default and is
        // skipped.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              BagRefId = iprot.ReadString();
            } else { 
              // A recognised ID with the wrong wire type is skipped, leaving the previous value
              // and flag as they were.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              OpType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              CityId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              ObjId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              ObjType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              BagId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              SlotAwardId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // A fresh DBag is created and read from the stream, replacing any object held before
              // rather than updating it.
              ResBag = new com.model.thrift.game.DBag();
              ResBag.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            // The value must arrive as I64; a 32-bit value under ID 102 fails this check and is
            // skipped, not widened.
            if (field.Type == TType.I64) {
              CityGod = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              PlayerProfile = new com.model.thrift.game.DPlayerProfile();
              PlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.Struct) {
              Gem = new com.model.thrift.game.DGem();
              Gem.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.Struct) {
              Medica = new com.model.thrift.game.DMedica();
              Medica.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.Struct) {
              Equip = new com.model.thrift.game.DEquip();
              Equip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.Struct) {
              Prop = new com.model.thrift.game.DProp();
              Prop.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                // A new dictionary replaces any existing one, so entries from an earlier read do
                // not carry over.
                Extension = new Dictionary<string, byte[]>();
                TMap _map17 = iprot.ReadMapBegin();
                for( int _i18 = 0; _i18 < _map17.Count; ++_i18)
                {
                  string _key19;
                  byte[] _val20;
                  _key19 = iprot.ReadString();
                  _val20 = iprot.ReadBinary();
                  // A repeated key overwrites the earlier entry, so the last value in the stream
                  // wins.
                  Extension[_key19] = _val20;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so input that carries additional fields still reads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Every field header is closed before the next one is read, including skipped fields.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes flagged fields in ascending ID order (1 to 7, 101 to 107, then 1000), followed by the
    /// stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MBagOperation");
      oprot.WriteStructBegin(struc);
      // A single TField is reused, with Name, Type and ID reassigned before each WriteFieldBegin.
      TField field = new TField();
      // String and struct fields need both the flag and a non-null value; BagRefId = null raises
      // the flag but writes nothing for ID 1.
      if (BagRefId != null && __isset.bagRefId) {
        field.Name = "bagRefId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagRefId);
        oprot.WriteFieldEnd();
      }
      // Int and long fields depend on the flag alone, since they cannot be null.
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      if (ObjId != null && __isset.objId) {
        field.Name = "objId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ObjId);
        oprot.WriteFieldEnd();
      }
      if (__isset.objType) {
        field.Name = "objType";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ObjType);
        oprot.WriteFieldEnd();
      }
      if (BagId != null && __isset.bagId) {
        field.Name = "bagId";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagId);
        oprot.WriteFieldEnd();
      }
      if (SlotAwardId != null && __isset.slotAwardId) {
        field.Name = "slotAwardId";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SlotAwardId);
        oprot.WriteFieldEnd();
      }
      if (ResBag != null && __isset.resBag) {
        field.Name = "resBag";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResBag.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.cityGod) {
        field.Name = "cityGod";
        field.Type = TType.I64;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(CityGod);
        oprot.WriteFieldEnd();
      }
      if (PlayerProfile != null && __isset.playerProfile) {
        field.Name = "playerProfile";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        PlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Gem != null && __isset.gem) {
        field.Name = "gem";
        field.Type = TType.Struct;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        Gem.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Medica != null && __isset.medica) {
        field.Name = "medica";
        field.Type = TType.Struct;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        Medica.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Equip != null && __isset.equip) {
        field.Name = "equip";
        field.Type = TType.Struct;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        Equip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Prop != null && __isset.prop) {
        field.Name = "prop";
        field.Type = TType.Struct;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        Prop.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // Values are declared as the string wire type yet written with WriteBinary; Thrift
          // carries binary under that type, and Read uses ReadBinary to match.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          // Keys follow dictionary enumeration order, and each value is fetched by looking its key
          // up again.
          foreach (string _iter21 in Extension.Keys)
          {
            oprot.WriteString(_iter21);
            oprot.WriteBinary(Extension[_iter21]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Closes the field list; Read's loop ends only on this marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Renders every field on one line whatever its flag, so unset numbers appear as 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MBagOperation(");
      __sb.Append("BagRefId: ");
      __sb.Append(BagRefId);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",ObjId: ");
      __sb.Append(ObjId);
      __sb.Append(",ObjType: ");
      __sb.Append(ObjType);
      __sb.Append(",BagId: ");
      __sb.Append(BagId);
      __sb.Append(",SlotAwardId: ");
      __sb.Append(SlotAwardId);
      __sb.Append(",ResBag: ");
      // Nested structs use their own ToString, and an absent one shows as <null>.
      __sb.Append(ResBag == null ? "<null>" : ResBag.ToString());
      __sb.Append(",CityGod: ");
      __sb.Append(CityGod);
      __sb.Append(",PlayerProfile: ");
      __sb.Append(PlayerProfile == null ? "<null>" : PlayerProfile.ToString());
      __sb.Append(",Gem: ");
      __sb.Append(Gem == null ? "<null>" : Gem.ToString());
      __sb.Append(",Medica: ");
      __sb.Append(Medica == null ? "<null>" : Medica.ToString());
      __sb.Append(",Equip: ");
      __sb.Append(Equip == null ? "<null>" : Equip.ToString());
      __sb.Append(",Prop: ");
      __sb.Append(Prop == null ? "<null>" : Prop.ToString());
      __sb.Append(",Extension: ");
      // The map is appended as an object, so the text is the dictionary's own ToString, not its
      // entries; a null map or string appends nothing.
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
