/*
 * Holds a message with an id, an operation type, bag and city ids, six nested result structs and
 * an extension map, and converts it to and from the Thrift wire format. Each property setter
 * records in the __isset flags that it was assigned. Read fills properties from a TProtocol by
 * field ID, which sets those flags, and Write emits only fields whose flag is set and, for
 * reference types, whose value is non-null. Field IDs 1 to 4 carry the scalars, 101 to 106 the
 * nested structs, whose own Read and Write run inline, and 1000 the map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  /// <summary>
  /// Instances are plain mutable objects; Read overwrites only the fields present in the input, so
  /// reusing one instance can mix values from earlier messages.
  /// </summary>
  [Serializable]
  public class MChipOperation : TBase
  {
    /// <summary>
    /// Backing fields start at null, or 0 for _opType; Write and ToString reach them only through
    /// the properties.
    /// </summary>
    private string _id;
    private int _opType;
    private string _bagId;
    private string _cityId;
    private com.model.thrift.game.DChip _resChip;
    private com.model.thrift.game.DEquip _resEquip;
    private com.model.thrift.game.DHero _resHero;
    private com.model.thrift.game.DBag _bagProfile;
    private com.model.thrift.game.DCity _resCity;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    /// <summary>
    /// The setter stores the caller's dictionary reference, so later changes the caller makes to it
    /// show up in the next Write.
    /// </summary>
    private Dictionary<string, byte[]> _extension;

    public string Id
    {
      get
      {
        return _id;
      }
      set
      {
        // Every setter raises its flag before storing, even for null; Write still skips a null
        // reference, so a set flag with a null value sends nothing.
        __isset.id = true;
        this._id = value;
      }
    }

    public int OpType
    {
      get
      {
        return _opType;
      }
      set
      {
        // An int cannot be null, so this flag alone decides whether field 2 is written; assigning
        // 0 still sends 0.
        __isset.opType = true;
        this._opType = value;
      }
    }

    public string BagId
    {
      get
      {
        return _bagId;
      }
      set
      {
        __isset.bagId = true;
        this._bagId = value;
      }
    }

    public string CityId
    {
      get
      {
        return _cityId;
      }
      set
      {
        __isset.cityId = true;
        this._cityId = value;
      }
    }

    public com.model.thrift.game.DChip ResChip
    {
      get
      {
        return _resChip;
      }
      set
      {
        __isset.resChip = true;
        this._resChip = value;
      }
    }

    public com.model.thrift.game.DEquip ResEquip
    {
      get
      {
        return _resEquip;
      }
      set
      {
        __isset.resEquip = true;
        this._resEquip = value;
      }
    }

    public com.model.thrift.game.DHero ResHero
    {
      get
      {
        return _resHero;
      }
      set
      {
        __isset.resHero = true;
        this._resHero = value;
      }
    }

    public com.model.thrift.game.DBag BagProfile
    {
      get
      {
        return _bagProfile;
      }
      set
      {
        __isset.bagProfile = true;
        this._bagProfile = value;
      }
    }

    public com.model.thrift.game.DCity ResCity
    {
      get
      {
        return _resCity;
      }
      set
      {
        __isset.resCity = true;
        this._resCity = value;
      }
    }

    public com.model.thrift.game.DPlayerProfile ResPlayerProfile
    {
      get
      {
        return _resPlayerProfile;
      }
      set
      {
        __isset.resPlayerProfile = true;
        this._resPlayerProfile = value;
      }
    }

    public Dictionary<string, byte[]> Extension
    {
      get
      {
        return _extension;
      }
      set
      {
        __isset.extension = true;
        this._extension = value;
      }
    }


    /// <summary>
    /// Being public, a flag can be cleared by callers to drop a field from Write without changing
    /// its value; no code in this class clears one.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool opType;
      public bool bagId;
      public bool cityId;
      public bool resChip;
      public bool resEquip;
      public bool resHero;
      public bool bagProfile;
      public bool resCity;
      public bool resPlayerProfile;
      public bool extension;
    }

    /// <summary>
    /// A new instance has every flag false, so Write on it emits only the struct begin, the Stop
    /// marker and the struct end.
    /// </summary>
    public MChipOperation() {
    }

    /// <summary>
    /// Reads fields in any order until the Stop marker; each known ID with the expected type is
    /// stored through its property, and any other ID or type is skipped. Fields missing from the
    /// input keep their current values and flags. Example: field 2 arriving as a string is skipped,
    /// leaving OpType and __isset.opType unchanged.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        TField field = iprot.ReadFieldBegin();
        // A Stop field has no payload, so the loop ends here without calling ReadFieldEnd.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Id = iprot.ReadString();
            } else { 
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
              BagId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              CityId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // The struct is assigned first, which sets its flag, and then reads its own fields
              // from the current protocol position.
              ResChip = new com.model.thrift.game.DChip();
              ResChip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResEquip = new com.model.thrift.game.DEquip();
              ResEquip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              ResHero = new com.model.thrift.game.DHero();
              ResHero.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.Struct) {
              BagProfile = new com.model.thrift.game.DBag();
              BagProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.Struct) {
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                // A fresh dictionary replaces any earlier one, so entries are never merged across
                // reads; an empty map on the wire yields an empty, non-null Extension.
                Extension = new Dictionary<string, byte[]>();
                TMap _map162 = iprot.ReadMapBegin();
                for( int _i163 = 0; _i163 < _map162.Count; ++_i163)
                {
                  string _key164;
                  byte[] _val165;
                  _key164 = iprot.ReadString();
                  _val165 = iprot.ReadBinary();
                  // Indexer assignment keeps the last value for a repeated key instead of throwing
                  // as Add would.
                  Extension[_key164] = _val165;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // IDs this class does not define are skipped so the rest of the struct still parses.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes set fields in ascending ID order, then the Stop marker that Read's loop waits for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MChipOperation");
      oprot.WriteStructBegin(struc);
      // One TField is reused; each block overwrites name, type and ID before WriteFieldBegin, so
      // all three must be assigned in every block.
      TField field = new TField();
      if (Id != null && __isset.id) {
        field.Name = "id";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (BagId != null && __isset.bagId) {
        field.Name = "bagId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagId);
        oprot.WriteFieldEnd();
      }
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      if (ResChip != null && __isset.resChip) {
        field.Name = "resChip";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResChip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResEquip != null && __isset.resEquip) {
        field.Name = "resEquip";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResEquip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHero != null && __isset.resHero) {
        field.Name = "resHero";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResHero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (BagProfile != null && __isset.bagProfile) {
        field.Name = "bagProfile";
        field.Type = TType.Struct;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        BagProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResCity != null && __isset.resCity) {
        field.Name = "resCity";
        field.Type = TType.Struct;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        ResCity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // Values are binary but declared with the string type, which is how Thrift encodes
          // binary; the count must equal the pairs written below, so Extension must not change
          // during this loop.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter166 in Extension.Keys)
          {
            oprot.WriteString(_iter166);
            oprot.WriteBinary(Extension[_iter166]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field regardless of __isset, so an unset OpType shows as 0 and unset strings as
    /// nothing.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MChipOperation(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",BagId: ");
      __sb.Append(BagId);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",ResChip: ");
      __sb.Append(ResChip== null ? "<null>" : ResChip.ToString());
      __sb.Append(",ResEquip: ");
      __sb.Append(ResEquip== null ? "<null>" : ResEquip.ToString());
      __sb.Append(",ResHero: ");
      __sb.Append(ResHero== null ? "<null>" : ResHero.ToString());
      __sb.Append(",BagProfile: ");
      __sb.Append(BagProfile== null ? "<null>" : BagProfile.ToString());
      __sb.Append(",ResCity: ");
      __sb.Append(ResCity== null ? "<null>" : ResCity.ToString());
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",Extension: ");
      // Dictionary does not override ToString, so this prints the type name rather than the
      // entries.
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
