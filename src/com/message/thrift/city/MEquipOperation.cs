/*
 * Carries one equipment operation as a Thrift struct: request data (ids and an operation type)
 * sits at field IDs 1–5, result objects at 102 and 104–110, and a free-form byte map at 1000. Each
 * property setter raises its flag in __isset, and Write checks those flags so only assigned fields
 * reach the wire. Read assigns through the same setters, so every field it receives is marked as
 * set. Nested game objects and list elements encode and decode themselves through their own Read
 * and Write, which this class calls in field order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  /// <summary>
  /// A plain mutable message object with no checks on assignment: nothing ties OpType to which of
  /// the other fields are filled. Serializable lets the whole object, flags included, pass through
  /// .NET serialization as well.
  /// </summary>
  [Serializable]
  public class MEquipOperation : TBase
  {
    /// <summary>
    /// These backing fields hold values only. Whether each one counts as present is tracked
    /// separately in __isset, since an int such as _opType has no null to mark absence.
    /// </summary>
    private string _id;
    private int _opType;
    private string _bagId;
    private string _cityId;
    private string _heroId;
    private com.model.thrift.game.DEquip _resEquip;
    private com.model.thrift.game.DBag _bagProfile;
    private com.model.thrift.game.DCity _resCity;
    private com.model.thrift.game.DGem _resGem;
    /// <summary>
    /// The two lists and the extension map are held by reference: the setter stores the caller's
    /// instance, so later changes to that collection show up in the next Write.
    /// </summary>
    private List<com.model.thrift.game.DGem> _resGemList;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private com.model.thrift.game.DHero _resHero;
    private List<com.model.thrift.game.DProp> _resPropList;
    private Dictionary<string, byte[]> _extension;

    public string Id
    {
      get
      {
        return _id;
      }
      set
      {
        // The flag is raised before the value is stored and stays raised even when the value is
        // null. Write still leaves a null field out because it also checks for null.
        __isset.id = true;
        this._id = value;
      }
    }

    /// <summary>
    /// 道具操作类型
    /// </summary>
    public int OpType
    {
      get
      {
        return _opType;
      }
      set
      {
        // For this int field the flag alone decides whether Write sends it. Assigning 0 still puts
        // opType on the wire, while a never-assigned OpType, which also reads 0, is left out.
        __isset.opType = true;
        this._opType = value;
      }
    }

    /// <summary>
    /// 背包唯一标识, response不填
    /// </summary>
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

    /// <summary>
    /// 城市Id
    /// </summary>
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

    /// <summary>
    /// 英雄Id
    /// </summary>
    public string HeroId
    {
      get
      {
        return _heroId;
      }
      set
      {
        __isset.heroId = true;
        this._heroId = value;
      }
    }

    /// <summary>
    /// 穿戴装备返回
    /// </summary>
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

    /// <summary>
    /// 背包属性
    /// </summary>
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

    /// <summary>
    /// 城市属性
    /// </summary>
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

    /// <summary>
    /// 宝石返回
    /// </summary>
    public com.model.thrift.game.DGem ResGem
    {
      get
      {
        return _resGem;
      }
      set
      {
        __isset.resGem = true;
        this._resGem = value;
      }
    }

    /// <summary>
    /// 宝石列表
    /// </summary>
    public List<com.model.thrift.game.DGem> ResGemList
    {
      get
      {
        return _resGemList;
      }
      set
      {
        __isset.resGemList = true;
        this._resGemList = value;
      }
    }

    /// <summary>
    /// 用户属性
    /// </summary>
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

    /// <summary>
    /// 英雄信息返回
    /// </summary>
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

    /// <summary>
    /// 掉落的道具
    /// </summary>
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

    /// <summary>
    /// 用来存储更多对象的Map, 如果需要预定参数请使用http
    /// </summary>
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
    /// Public presence flags, one per field. Code may clear a flag to drop that field from the next
    /// Write without touching its value, or set one directly, which bypasses the setter.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool opType;
      public bool bagId;
      public bool cityId;
      public bool heroId;
      public bool resEquip;
      public bool bagProfile;
      public bool resCity;
      public bool resGem;
      public bool resGemList;
      public bool resPlayerProfile;
      public bool resHero;
      public bool resPropList;
      public bool extension;
    }

    /// <summary>
    /// A fresh instance has every flag false, so writing it at once produces an empty struct
    /// holding only the stop marker.
    /// </summary>
    public MEquipOperation() {
    }

    /// <summary>
    /// Decodes one struct from iprot into this instance, replacing only the fields present in the
    /// input. Fields absent from it keep whatever this object already held, so use a fresh instance
    /// per message if earlier values must not leak through.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Loops over fields in whatever order the sender used until the stop marker. Each iteration
      // pairs ReadFieldBegin with ReadFieldEnd so the protocol stays aligned.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch is by numeric field ID, not by name, so these numbers must match the peer's
        // Write: 1–5 for request data, 102 and 104–110 for results, and 1000 for the extension
        // map.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Id = iprot.ReadString();
            } else { 
              // A known ID carrying an unexpected wire type is skipped rather than misread,
              // leaving that property and its flag as they were.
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
          case 5:
            if (field.Type == TType.String) {
              HeroId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              // A new object is created and assigned first, which sets the flag, and is then
              // filled from the stream. If the nested Read throws, the property already points at
              // the partly filled object.
              ResEquip = new com.model.thrift.game.DEquip();
              ResEquip.Read(iprot);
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
              ResGem = new com.model.thrift.game.DGem();
              ResGem.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.List) {
              {
                // The list is replaced, not appended to. A list header with count 0 leaves an
                // empty list rather than null, so Write would send it back as an empty list.
                ResGemList = new List<com.model.thrift.game.DGem>();
                TList _list52 = iprot.ReadListBegin();
                // Exactly Count elements are read, each as a full nested struct. For example, a
                // header of 3 runs the body three times, and then ReadListEnd closes the
                // container.
                for( int _i53 = 0; _i53 < _list52.Count; ++_i53)
                {
                  com.model.thrift.game.DGem _elem54;
                  _elem54 = new com.model.thrift.game.DGem();
                  _elem54.Read(iprot);
                  ResGemList.Add(_elem54);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 108:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 109:
            if (field.Type == TType.Struct) {
              ResHero = new com.model.thrift.game.DHero();
              ResHero.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 110:
            if (field.Type == TType.List) {
              {
                ResPropList = new List<com.model.thrift.game.DProp>();
                TList _list55 = iprot.ReadListBegin();
                for( int _i56 = 0; _i56 < _list55.Count; ++_i56)
                {
                  com.model.thrift.game.DProp _elem57;
                  _elem57 = new com.model.thrift.game.DProp();
                  _elem57.Read(iprot);
                  ResPropList.Add(_elem57);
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
                // Extension is rebuilt from scratch, and each entry is read as a string key
                // followed by a byte array value.
                Extension = new Dictionary<string, byte[]>();
                TMap _map58 = iprot.ReadMapBegin();
                for( int _i59 = 0; _i59 < _map58.Count; ++_i59)
                {
                  string _key60;
                  byte[] _val61;
                  _key60 = iprot.ReadString();
                  _val61 = iprot.ReadBinary();
                  // The indexer overwrites instead of throwing. If a key repeats in the input, the
                  // last value wins and Count ends lower than the header's count.
                  Extension[_key60] = _val61;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unrecognised IDs are consumed and dropped, which keeps the stream position correct for
          // the fields that follow.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Encodes the set fields in ascending ID order and ends with a stop marker, which Read relies
    /// on to leave its loop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MEquipOperation");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; its name, type and ID are all overwritten before
      // each WriteFieldBegin.
      TField field = new TField();
      // Reference-typed fields need both a raised flag and a non-null value to be written; if
      // either is missing, the field is dropped silently.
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
      if (HeroId != null && __isset.heroId) {
        field.Name = "heroId";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HeroId);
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
      if (ResGem != null && __isset.resGem) {
        field.Name = "resGem";
        field.Type = TType.Struct;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        ResGem.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResGemList != null && __isset.resGemList) {
        field.Name = "resGemList";
        field.Type = TType.List;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        {
          // The list header records struct as the element type and the current Count, so the list
          // must not change between this call and the loop. Every element must be non-null, since
          // each is asked to write itself.
          oprot.WriteListBegin(new TList(TType.Struct, ResGemList.Count));
          foreach (com.model.thrift.game.DGem _iter62 in ResGemList)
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
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHero != null && __isset.resHero) {
        field.Name = "resHero";
        field.Type = TType.Struct;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        ResHero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPropList != null && __isset.resPropList) {
        field.Name = "resPropList";
        field.Type = TType.List;
        field.ID = 110;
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
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // Map values are declared with the string wire type, which is how Thrift encodes binary,
          // so a reader calling ReadBinary, as Read does, gets the bytes back.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          // Entries go out in the dictionary's enumeration order. Read rebuilds a dictionary, so
          // that order does not matter to it.
          foreach (string _iter64 in Extension.Keys)
          {
            oprot.WriteString(_iter64);
            oprot.WriteBinary(Extension[_iter64]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Without this stop marker, a reader would treat the following bytes as further fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line debug string of every property regardless of its flag. Unset values show
    /// as their defaults, for example OpType: 0, and a null string shows as nothing after its
    /// label.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MEquipOperation(");
      __sb.Append("Id: ");
      __sb.Append(Id);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",BagId: ");
      __sb.Append(BagId);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",HeroId: ");
      __sb.Append(HeroId);
      __sb.Append(",ResEquip: ");
      // Nested objects are null-checked here so a missing one prints <null> instead of throwing.
      __sb.Append(ResEquip== null ? "<null>" : ResEquip.ToString());
      __sb.Append(",BagProfile: ");
      __sb.Append(BagProfile== null ? "<null>" : BagProfile.ToString());
      __sb.Append(",ResCity: ");
      __sb.Append(ResCity== null ? "<null>" : ResCity.ToString());
      __sb.Append(",ResGem: ");
      __sb.Append(ResGem== null ? "<null>" : ResGem.ToString());
      __sb.Append(",ResGemList: ");
      // Lists and the map are appended as objects, which prints their type name rather than their
      // items.
      __sb.Append(ResGemList);
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",ResHero: ");
      __sb.Append(ResHero== null ? "<null>" : ResHero.ToString());
      __sb.Append(",ResPropList: ");
      __sb.Append(ResPropList);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
