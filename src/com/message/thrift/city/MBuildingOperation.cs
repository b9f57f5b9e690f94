/*
 * Holds one building operation message as a Thrift struct and converts it to and from a Thrift
 * protocol stream. Each property setter stores its value and raises a matching flag in __isset.
 * Write consults those flags to decide which fields to emit, and Read assigns through the
 * properties, so every field it decodes comes back flagged. Fields 1 to 8 are integers, strings
 * and a bool, 101 to 107 are nested structs and lists of structs, and 1000 is a string-to-bytes
 * map. ToString renders every property for logging, whatever its flag.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  /// <summary>
  /// Serializable lets .NET serialization carry the __isset flags along with the values, since
  /// Isset is marked the same way; TBase is the Thrift contract that Read and Write fulfil.
  /// </summary>
  [Serializable]
  public class MBuildingOperation : TBase
  {
    /// <summary>
    /// Backing fields are private, so the properties are the only way to change a value from
    /// outside, and each such assignment marks the field present even when the value is null, zero
    /// or false.
    /// </summary>
    private string _buildingRefId;
    private int _opType;
    private string _cityId;
    private string _buildingId;
    private int _choice;
    private bool _useDiamond;
    private int _bedId;
    private int _pos;
    /// <summary>
    /// The nested-struct and list fields, IDs 101 to 107, start null on a fresh instance and are
    /// filled only by a caller or by Read.
    /// </summary>
    private com.model.thrift.game.DBuilding _resBuilding;
    private com.model.thrift.game.DCity _resCity;
    private List<com.model.thrift.game.DHero> _heroBagList;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private com.model.thrift.game.DBag _resBag;
    private List<com.model.thrift.game.DProp> _resPropList;
    private List<com.model.thrift.game.DProp> _resRemovePropList;
    /// <summary>
    /// Map of string keys to raw byte values carried under field ID 1000; this class passes its
    /// entries through without looking at them.
    /// </summary>
    private Dictionary<string, byte[]> _extension;

    public string BuildingRefId
    {
      get
      {
        return _buildingRefId;
      }
      set
      {
        // Assigning null here still raises the flag, but Write also checks for null, so a null
        // BuildingRefId is left out of the output.
        __isset.buildingRefId = true;
        this._buildingRefId = value;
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
        __isset.opType = true;
        this._opType = value;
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

    public string BuildingId
    {
      get
      {
        return _buildingId;
      }
      set
      {
        __isset.buildingId = true;
        this._buildingId = value;
      }
    }

    public int Choice
    {
      get
      {
        return _choice;
      }
      set
      {
        __isset.choice = true;
        this._choice = value;
      }
    }

    public bool UseDiamond
    {
      get
      {
        return _useDiamond;
      }
      set
      {
        __isset.useDiamond = true;
        this._useDiamond = value;
      }
    }

    public int BedId
    {
      get
      {
        return _bedId;
      }
      set
      {
        __isset.bedId = true;
        this._bedId = value;
      }
    }

    public int Pos
    {
      get
      {
        return _pos;
      }
      set
      {
        __isset.pos = true;
        this._pos = value;
      }
    }

    public com.model.thrift.game.DBuilding ResBuilding
    {
      get
      {
        return _resBuilding;
      }
      set
      {
        __isset.resBuilding = true;
        this._resBuilding = value;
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

    public List<com.model.thrift.game.DHero> HeroBagList
    {
      get
      {
        return _heroBagList;
      }
      set
      {
        __isset.heroBagList = true;
        this._heroBagList = value;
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

    public com.model.thrift.game.DBag ResBag
    {
      get
      {
        return _resBag;
      }
      set
      {
        __isset.resBag = true;
        this._resBag = value;
      }
    }

    public List<com.model.thrift.game.DProp> ResPropList
    {
      get
      {
        return _resPropList;
      }
      set
      {
        __isset.resPropList = true;
        this._resPropList = value;
      }
    }

    public List<com.model.thrift.game.DProp> ResRemovePropList
    {
      get
      {
        return _resRemovePropList;
      }
      set
      {
        __isset.resRemovePropList = true;
        this._resRemovePropList = value;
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
        __isset.@extension = true;
        this._extension = value;
      }
    }


    /// <summary>
    /// Presence flags, one per field, all false on a new instance. The field is public, so a caller
    /// can clear a flag to keep a set value out of Write, or raise one without going through the
    /// setter.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool buildingRefId;
      public bool opType;
      public bool cityId;
      public bool buildingId;
      public bool choice;
      public bool useDiamond;
      public bool bedId;
      public bool pos;
      public bool resBuilding;
      public bool resCity;
      public bool heroBagList;
      public bool resPlayerProfile;
      public bool resBag;
      public bool resPropList;
      public bool resRemovePropList;
      public bool @extension;
    }

    /// <summary>
    /// Decodes fields from iprot until the stop marker, matching each by numeric ID and expected
    /// wire type; unknown IDs and type mismatches are skipped by consuming their bytes, which
    /// leaves the stream at the next field. Fields absent from the stream keep whatever value and
    /// flag the instance already had, so reusing an instance across reads can mix old and new data.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Only the stop marker ends the loop, since the struct carries no field count to go by.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The type check means that, for instance, an I32 sent under ID 1 is skipped, and
            // BuildingRefId and its flag stay as they were.
            if (field.Type == TType.String) {
              BuildingRefId = iprot.ReadString();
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
              CityId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              BuildingId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              Choice = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              UseDiamond = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              BedId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              Pos = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // A new DBuilding is created and filled from the stream, replacing any object held
              // before rather than merging into it.
              ResBuilding = new com.model.thrift.game.DBuilding();
              ResBuilding.Read (iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read (iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.List) {
              {
                // The list is replaced by a fresh one before elements are added, so a second read
                // of field 103 drops the earlier entries; ReadListBegin supplies the count, so a
                // count of 3 runs the loop three times, each reading one DHero.
                HeroBagList = new List<com.model.thrift.game.DHero>();
                TList _list49 = iprot.ReadListBegin();
                for( int _i50 = 0; _i50 < _list49.Count; ++_i50)
                {
                  com.model.thrift.game.DHero _elem51;
                  _elem51 = new com.model.thrift.game.DHero();
                  _elem51.Read(iprot);
                  HeroBagList.Add(_elem51);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read (iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.Struct) {
              ResBag = new com.model.thrift.game.DBag();
              ResBag.Read (iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.List) {
              {
                ResPropList = new List<com.model.thrift.game.DProp>();
                TList _list52 = iprot.ReadListBegin();
                for( int _i53 = 0; _i53 < _list52.Count; ++_i53)
                {
                  com.model.thrift.game.DProp _elem54;
                  _elem54 = new com.model.thrift.game.DProp();
                  _elem54.Read(iprot);
                  ResPropList.Add(_elem54);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.List) {
              {
                ResRemovePropList = new List<com.model.thrift.game.DProp>();
                TList _list55 = iprot.ReadListBegin();
                for( int _i56 = 0; _i56 < _list55.Count; ++_i56)
                {
                  com.model.thrift.game.DProp _elem57;
                  _elem57 = new com.model.thrift.game.DProp();
                  _elem57.Read(iprot);
                  ResRemovePropList.Add(_elem57);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                Extension = new Dictionary<string, byte[]>();
                TMap _map58 = iprot.ReadMapBegin();
                for( int _i59 = 0; _i59 < _map58.Count; ++_i59)
                {
                  string _key60;
                  byte[] _val61;
                  _key60 = iprot.ReadString();
                  _val61 = iprot.ReadBinary();
                  // Indexer assignment means a key repeated in the stream overwrites its earlier
                  // value instead of throwing, so the last occurrence wins.
                  Extension[_key60] = _val61;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs without a case, such as 9 or 200, are consumed and dropped, and no property keeps
          // any trace of them.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Each ReadFieldBegin is paired with ReadFieldEnd, including after a skip, to keep the
        // protocol's state in step.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Encodes the struct in ascending ID order, emitting a field only when its flag is raised and,
    /// for reference types, its value is non-null; opType, choice, useDiamond, bedId and pos are
    /// written on their flag alone. A fresh instance therefore writes just struct begin, the stop
    /// marker and struct end.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MBuildingOperation");
      oprot.WriteStructBegin(struc);
      // A single field descriptor is overwritten for each field before WriteFieldBegin, so name,
      // type and ID are all set again every time.
      TField field = new TField();
      if (BuildingRefId != null && __isset.buildingRefId) {
        field.Name = "buildingRefId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BuildingRefId);
        oprot.WriteFieldEnd();
      }
      // An int always has a value, so the flag alone decides: OpType never assigned means field 2
      // is absent, while OpType = 0 assigned explicitly is written as 0.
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
      if (BuildingId != null && __isset.buildingId) {
        field.Name = "buildingId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BuildingId);
        oprot.WriteFieldEnd();
      }
      if (__isset.choice) {
        field.Name = "choice";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Choice);
        oprot.WriteFieldEnd();
      }
      if (__isset.useDiamond) {
        field.Name = "useDiamond";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(UseDiamond);
        oprot.WriteFieldEnd();
      }
      if (__isset.bedId) {
        field.Name = "bedId";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BedId);
        oprot.WriteFieldEnd();
      }
      if (__isset.pos) {
        field.Name = "pos";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Pos);
        oprot.WriteFieldEnd();
      }
      if (ResBuilding != null && __isset.resBuilding) {
        field.Name = "resBuilding";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResBuilding.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResCity != null && __isset.resCity) {
        field.Name = "resCity";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResCity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (HeroBagList != null && __isset.heroBagList) {
        field.Name = "heroBagList";
        field.Type = TType.List;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        {
          // The count is taken from HeroBagList.Count and each element's own Write is called, so
          // every entry must be non-null; an empty list still writes field 103 with count 0.
          oprot.WriteListBegin(new TList(TType.Struct, HeroBagList.Count));
          foreach (com.model.thrift.game.DHero _iter62 in HeroBagList)
          {
            _iter62.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResBag != null && __isset.resBag) {
        field.Name = "resBag";
        field.Type = TType.Struct;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        ResBag.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPropList != null && __isset.resPropList) {
        field.Name = "resPropList";
        field.Type = TType.List;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResPropList.Count));
          foreach (com.model.thrift.game.DProp _iter63 in ResPropList)
          {
            _iter63.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResRemovePropList != null && __isset.resRemovePropList) {
        field.Name = "resRemovePropList";
        field.Type = TType.List;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResRemovePropList.Count));
          foreach (com.model.thrift.game.DProp _iter64 in ResRemovePropList)
          {
            _iter64.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.@extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // The map header declares String for both key and value; values go out through
          // WriteBinary, which Thrift encodes under the string type, and Read mirrors this with
          // ReadString and ReadBinary.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter65 in Extension.Keys)
          {
            oprot.WriteString(_iter65);
            oprot.WriteBinary(Extension[_iter65]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker is what Read's loop waits for; without it a reader would run past the end
      // of this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line description of every property regardless of __isset, so unset values show
    /// their defaults, for example OpType: 0 and UseDiamond: False.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MBuildingOperation(");
      __sb.Append("BuildingRefId: ");
      // Appending a null string adds nothing, so an unset BuildingRefId shows as an empty slot
      // after its label.
      __sb.Append(BuildingRefId);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",BuildingId: ");
      __sb.Append(BuildingId);
      __sb.Append(",Choice: ");
      __sb.Append(Choice);
      __sb.Append(",UseDiamond: ");
      __sb.Append(UseDiamond);
      __sb.Append(",BedId: ");
      __sb.Append(BedId);
      __sb.Append(",Pos: ");
      __sb.Append(Pos);
      __sb.Append(",ResBuilding: ");
      // Nested structs print as <null> when missing, and otherwise through their own ToString.
      __sb.Append(ResBuilding== null ? "<null>" : ResBuilding.ToString());
      __sb.Append(",ResCity: ");
      __sb.Append(ResCity== null ? "<null>" : ResCity.ToString());
      __sb.Append(",HeroBagList: ");
      // Lists and the map are appended as objects, which yields their default type-name text
      // rather than their elements.
      __sb.Append(HeroBagList);
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",ResBag: ");
      __sb.Append(ResBag== null ? "<null>" : ResBag.ToString());
      __sb.Append(",ResPropList: ");
      __sb.Append(ResPropList);
      __sb.Append(",ResRemovePropList: ");
      __sb.Append(ResRemovePropList);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
