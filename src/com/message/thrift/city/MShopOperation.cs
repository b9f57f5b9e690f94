/*
 * Holds one Thrift message with eight scalar fields (IDs 1–8), twelve nested structs plus a string
 * list (IDs 101–113), and a string-to-bytes extension map (ID 1000). Every property setter records
 * presence in __isset, and Write consults those flags so that only fields which were assigned, and
 * are non-null for reference types, reach the wire. Read walks the incoming field stream,
 * dispatches on field ID and wire type, and assigns through the same setters, so a freshly decoded
 * instance has exactly the received fields flagged. Unknown IDs and mismatched types are skipped
 * rather than rejected.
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
  /// Marked [Serializable], which also needs the nested Isset struct to be serializable, as it is.
  /// </summary>
  [Serializable]
  public class MShopOperation : TBase
  {
    private string _cityId;
    private int _opType;
    private string _equipId;
    private string _awardId;
    private string _shopType;
    private string _summonType;
    private int _num;
    private int _awardNum;
    /// <summary>
    /// Nested values are held by reference and written through their own Write; none is created
    /// until assigned or decoded, so each starts null.
    /// </summary>
    private com.model.thrift.game.DEquip _resEquip;
    private com.model.thrift.game.DCity _resCity;
    private com.model.thrift.game.DBag _resBag;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private List<string> _awardIdList;
    private com.model.thrift.game.DProp _resProp;
    private com.model.thrift.game.DGem _resGem;
    private com.model.thrift.game.DMedica _reMedica;
    private com.model.thrift.game.DChip _resEquipChip;
    private com.model.thrift.game.DChip _resHeroChip;
    private com.model.thrift.game.DShop _resShop;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    private com.model.thrift.game.DVip _resVip;
    /// <summary>
    /// Raw byte payloads keyed by string; Read replaces the whole dictionary, and a repeated key in
    /// the stream keeps the last value.
    /// </summary>
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// Presence flags, one per field, all false on a new instance; the field is public, so a caller
    /// can clear a flag to stop Write emitting a field without nulling its value.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// Value-type struct, so copying __isset copies every flag at once.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool cityId;
      public bool opType;
      public bool equipId;
      public bool awardId;
      public bool shopType;
      public bool summonType;
      public bool num;
      public bool awardNum;
      public bool resEquip;
      public bool resCity;
      public bool resBag;
      public bool resPlayerProfile;
      public bool awardIdList;
      public bool resProp;
      public bool resGem;
      public bool reMedica;
      public bool resEquipChip;
      public bool resHeroChip;
      public bool resShop;
      public bool award;
      public bool resVip;
      public bool extension;
    }

    public string CityId
    {
      get
      {
        return _cityId;
      }
      // Every setter follows this pattern of raising the flag and then storing the value.
      // Assigning null still raises the flag, but Write also checks reference fields for null, so
      // a null value is simply omitted.
      set
      {
        __isset.cityId = true;
        this._cityId = value;
      }
    }

    public int OpType
    {
      get
      {
        return _opType;
      }
      // For int fields Write tests only the flag, so an explicitly set 0 is sent, while a
      // never-set field is omitted even though its getter also returns 0.
      set
      {
        __isset.opType = true;
        this._opType = value;
      }
    }

    public string EquipId
    {
      get
      {
        return _equipId;
      }
      set
      {
        __isset.equipId = true;
        this._equipId = value;
      }
    }

    public string AwardId
    {
      get
      {
        return _awardId;
      }
      set
      {
        __isset.awardId = true;
        this._awardId = value;
      }
    }

    public string ShopType
    {
      get
      {
        return _shopType;
      }
      set
      {
        __isset.shopType = true;
        this._shopType = value;
      }
    }

    public string SummonType
    {
      get
      {
        return _summonType;
      }
      set
      {
        __isset.summonType = true;
        this._summonType = value;
      }
    }

    public int Num
    {
      get
      {
        return _num;
      }
      set
      {
        __isset.num = true;
        this._num = value;
      }
    }

    public int AwardNum
    {
      get
      {
        return _awardNum;
      }
      set
      {
        __isset.awardNum = true;
        this._awardNum = value;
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
    /// The list is held by reference, so edits made through the getter after assignment show up in
    /// the next Write without touching the flag.
    /// </summary>
    public List<string> AwardIdList
    {
      get
      {
        return _awardIdList;
      }
      set
      {
        __isset.awardIdList = true;
        this._awardIdList = value;
      }
    }

    public com.model.thrift.game.DProp ResProp
    {
      get
      {
        return _resProp;
      }
      set
      {
        __isset.resProp = true;
        this._resProp = value;
      }
    }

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

    public com.model.thrift.game.DMedica ReMedica
    {
      get
      {
        return _reMedica;
      }
      set
      {
        __isset.reMedica = true;
        this._reMedica = value;
      }
    }

    public com.model.thrift.game.DChip ResEquipChip
    {
      get
      {
        return _resEquipChip;
      }
      set
      {
        __isset.resEquipChip = true;
        this._resEquipChip = value;
      }
    }

    public com.model.thrift.game.DChip ResHeroChip
    {
      get
      {
        return _resHeroChip;
      }
      set
      {
        __isset.resHeroChip = true;
        this._resHeroChip = value;
      }
    }

    public com.model.thrift.game.DShop ResShop
    {
      get
      {
        return _resShop;
      }
      set
      {
        __isset.resShop = true;
        this._resShop = value;
      }
    }

    public com.fennodex.framework.message.common.AwardWrapper Award
    {
      get
      {
        return _award;
      }
      set
      {
        __isset.award = true;
        this._award = value;
      }
    }

    public com.model.thrift.game.DVip ResVip
    {
      get
      {
        return _resVip;
      }
      set
      {
        __isset.resVip = true;
        this._resVip = value;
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
    /// Decodes one struct from iprot, consuming everything through its end marker. Fields absent
    /// from the stream keep their previous values and flags, so reusing an instance mixes old and
    /// new data; decode into a fresh object to get only what was received. If the protocol throws
    /// partway through, the fields read so far stay assigned.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // A Stop-typed field header marks the end of the struct; Write emits one as its last step,
        // so on well-formed input the loop always terminates.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Each case accepts only the wire type Write uses for that ID and skips any other; e.g. a
        // field 2 arriving as a string leaves OpType and its flag unchanged.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              CityId = iprot.ReadString();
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
              EquipId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              AwardId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              ShopType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              SummonType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              Num = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              AwardNum = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // Nested structs are always freshly allocated before decoding, replacing any earlier
              // object rather than merging into it; the setter raises the flag before the nested
              // Read runs.
              ResEquip = new com.model.thrift.game.DEquip();
              ResEquip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              ResBag = new com.model.thrift.game.DBag();
              ResBag.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.List) {
              {
                // A new list is created for each occurrence, so if ID 105 appears twice only the
                // second list survives. The element type in the list header is not checked; every
                // element is read as a string.
                AwardIdList = new List<string>();
                TList _list0 = iprot.ReadListBegin();
                // The count comes from the stream; a count of 0 yields an empty, non-null
                // AwardIdList with its flag set.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2;
                  _elem2 = iprot.ReadString();
                  AwardIdList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.Struct) {
              ResProp = new com.model.thrift.game.DProp();
              ResProp.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.Struct) {
              ResGem = new com.model.thrift.game.DGem();
              ResGem.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 108:
            if (field.Type == TType.Struct) {
              ReMedica = new com.model.thrift.game.DMedica();
              ReMedica.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 109:
            if (field.Type == TType.Struct) {
              ResEquipChip = new com.model.thrift.game.DChip();
              ResEquipChip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 110:
            if (field.Type == TType.Struct) {
              ResHeroChip = new com.model.thrift.game.DChip();
              ResHeroChip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 111:
            if (field.Type == TType.Struct) {
              ResShop = new com.model.thrift.game.DShop();
              ResShop.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 112:
            if (field.Type == TType.Struct) {
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 113:
            if (field.Type == TType.Struct) {
              ResVip = new com.model.thrift.game.DVip();
              ResVip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                // Key and value types in the map header are not checked; keys are read as strings
                // and values as raw bytes.
                Extension = new Dictionary<string, byte[]>();
                TMap _map7 = iprot.ReadMapBegin();
                for( int _i8 = 0; _i8 < _map7.Count; ++_i8)
                {
                  string _key9;
                  _key9 = iprot.ReadString();
                  byte[] _val10;
                  _val10 = iprot.ReadBinary();
                  // Indexer assignment rather than Add, so a duplicate key overwrites the earlier
                  // entry instead of throwing; e.g. keys a, a with values x, y leave the single
                  // entry a→y.
                  Extension[_key9] = _val10;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped whole, nested content included, through TProtocolUtil.Skip.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes every field, whether it was read or skipped, keeping the protocol framing in
        // step.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Encodes the struct in ascending field ID order, emitting a field only when its flag is set
    /// and, for reference types, its value is non-null, then ends with a Stop marker. No field is
    /// mandatory: an instance with nothing set writes only the struct header and the Stop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MShopOperation");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; each block overwrites Name, Type and ID before
      // WriteFieldBegin, so a new block must set all three.
      TField field = new TField();
      // Example: CityId set to null leaves __isset.cityId true but fails the null check, so field
      // 1 is left out.
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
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
      if (EquipId != null && __isset.equipId) {
        field.Name = "equipId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EquipId);
        oprot.WriteFieldEnd();
      }
      if (AwardId != null && __isset.awardId) {
        field.Name = "awardId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AwardId);
        oprot.WriteFieldEnd();
      }
      if (ShopType != null && __isset.shopType) {
        field.Name = "shopType";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ShopType);
        oprot.WriteFieldEnd();
      }
      if (SummonType != null && __isset.summonType) {
        field.Name = "summonType";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SummonType);
        oprot.WriteFieldEnd();
      }
      if (__isset.num) {
        field.Name = "num";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Num);
        oprot.WriteFieldEnd();
      }
      if (__isset.awardNum) {
        field.Name = "awardNum";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AwardNum);
        oprot.WriteFieldEnd();
      }
      if (ResEquip != null && __isset.resEquip) {
        field.Name = "resEquip";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResEquip.Write(oprot);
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
      if (ResBag != null && __isset.resBag) {
        field.Name = "resBag";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResBag.Write(oprot);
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
      // The count goes into the list header before the elements, matching how Read sizes its loop.
      if (AwardIdList != null && __isset.awardIdList) {
        field.Name = "awardIdList";
        field.Type = TType.List;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, AwardIdList.Count));
          foreach (string _iter11 in AwardIdList)
          {
            oprot.WriteString(_iter11);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResProp != null && __isset.resProp) {
        field.Name = "resProp";
        field.Type = TType.Struct;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        ResProp.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResGem != null && __isset.resGem) {
        field.Name = "resGem";
        field.Type = TType.Struct;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        ResGem.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ReMedica != null && __isset.reMedica) {
        field.Name = "reMedica";
        field.Type = TType.Struct;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        ReMedica.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResEquipChip != null && __isset.resEquipChip) {
        field.Name = "resEquipChip";
        field.Type = TType.Struct;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        ResEquipChip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHeroChip != null && __isset.resHeroChip) {
        field.Name = "resHeroChip";
        field.Type = TType.Struct;
        field.ID = 110;
        oprot.WriteFieldBegin(field);
        ResHeroChip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResShop != null && __isset.resShop) {
        field.Name = "resShop";
        field.Type = TType.Struct;
        field.ID = 111;
        oprot.WriteFieldBegin(field);
        ResShop.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Award != null && __isset.award) {
        field.Name = "award";
        field.Type = TType.Struct;
        field.ID = 112;
        oprot.WriteFieldBegin(field);
        Award.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResVip != null && __isset.resVip) {
        field.Name = "resVip";
        field.Type = TType.Struct;
        field.ID = 113;
        oprot.WriteFieldBegin(field);
        ResVip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Only non-null is checked here, so an empty map still goes out as field 1000 with a zero
      // count, and Read then flags an empty dictionary.
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // The value type is tagged String because Thrift encodes binary data under the string
          // type; Read does not inspect these tags. Keys go out in the dictionary's enumeration
          // order.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter12 in Extension.Keys)
          {
            oprot.WriteString(_iter12);
            oprot.WriteBinary(Extension[_iter12]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Required terminator: without it, Read's loop would go on consuming whatever follows as
      // fields of this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line debug dump of every field regardless of its flag, so unset ints show 0 and
    /// unset strings show nothing.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MShopOperation(");
      __sb.Append("CityId: ");
      __sb.Append(CityId);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",EquipId: ");
      __sb.Append(EquipId);
      __sb.Append(",AwardId: ");
      __sb.Append(AwardId);
      __sb.Append(",ShopType: ");
      __sb.Append(ShopType);
      __sb.Append(",SummonType: ");
      __sb.Append(SummonType);
      __sb.Append(",Num: ");
      __sb.Append(Num);
      __sb.Append(",AwardNum: ");
      __sb.Append(AwardNum);
      __sb.Append(",ResEquip: ");
      // Nested structs print through their own ToString, with a <null> placeholder when absent.
      __sb.Append(ResEquip== null ? "<null>" : ResEquip.ToString());
      __sb.Append(",ResCity: ");
      __sb.Append(ResCity== null ? "<null>" : ResCity.ToString());
      __sb.Append(",ResBag: ");
      __sb.Append(ResBag== null ? "<null>" : ResBag.ToString());
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",AwardIdList: ");
      // StringBuilder.Append(object) calls the collection's ToString, which for List and
      // Dictionary gives the type name rather than the elements; a null collection appends
      // nothing.
      __sb.Append(AwardIdList);
      __sb.Append(",ResProp: ");
      __sb.Append(ResProp== null ? "<null>" : ResProp.ToString());
      __sb.Append(",ResGem: ");
      __sb.Append(ResGem== null ? "<null>" : ResGem.ToString());
      __sb.Append(",ReMedica: ");
      __sb.Append(ReMedica== null ? "<null>" : ReMedica.ToString());
      __sb.Append(",ResEquipChip: ");
      __sb.Append(ResEquipChip== null ? "<null>" : ResEquipChip.ToString());
      __sb.Append(",ResHeroChip: ");
      __sb.Append(ResHeroChip== null ? "<null>" : ResHeroChip.ToString());
      __sb.Append(",ResShop: ");
      __sb.Append(ResShop== null ? "<null>" : ResShop.ToString());
      __sb.Append(",Award: ");
      __sb.Append(Award== null ? "<null>" : Award.ToString());
      __sb.Append(",ResVip: ");
      __sb.Append(ResVip== null ? "<null>" : ResVip.ToString());
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
