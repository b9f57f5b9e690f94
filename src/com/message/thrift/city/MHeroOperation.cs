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
  /// 玩家英雄操作状态同步
  /// </summary>
  #if !SILVERLIGHT
  [Serializable]
  #endif
  public class MHeroOperation : TBase
  {
    private string _heroId;
    private int _opType;
    private string _bagId;
    private string _equipId;
    private string _cityId;
    private int _pos;
    private bool _isHome;
    private bool _isActiveSkill;
    private int _rePos;
    private string _skillId;
    private int _bedPos;
    private int _awakeSkillNum;
    private com.model.thrift.game.DHero _resHero;
    private com.model.thrift.game.DBag _resBag;
    private com.model.thrift.game.DBuilding _resBuilding;
    private com.model.thrift.game.DCity _resCity;
    private com.model.thrift.game.DBuilding _building;
    private com.model.thrift.game.DDungeon _reDungeon;
    private List<com.model.thrift.game.DHero> _heroBagList;
    private List<com.model.thrift.game.DChip> _resChipList;
    private List<com.model.thrift.game.DProp> _resPropList;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private com.model.thrift.game.DEquip _equip;
    private List<com.model.thrift.game.DGem> _resGemList;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    private List<string> _smeltList;
    private List<com.model.thrift.game.DHero> _resHeroList;
    private List<com.model.thrift.game.DChip> _deletChipList;
    private List<com.model.thrift.game.DBuilding> _resBuildingList;
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// 英雄ID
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
    /// 操作类型
    /// </summary>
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

    /// <summary>
    /// 背包ID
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
    /// 装备ID
    /// </summary>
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

    /// <summary>
    /// 城池ID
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
    /// 英雄位置
    /// </summary>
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

    /// <summary>
    /// 状态
    /// </summary>
    public bool IsHome
    {
      get
      {
        return _isHome;
      }
      set
      {
        __isset.isHome = true;
        this._isHome = value;
      }
    }

    /// <summary>
    /// 状态
    /// </summary>
    public bool IsActiveSkill
    {
      get
      {
        return _isActiveSkill;
      }
      set
      {
        __isset.isActiveSkill = true;
        this._isActiveSkill = value;
      }
    }

    /// <summary>
    /// 改变后的位置
    /// </summary>
    public int RePos
    {
      get
      {
        return _rePos;
      }
      set
      {
        __isset.rePos = true;
        this._rePos = value;
      }
    }

    /// <summary>
    /// 技能ID
    /// </summary>
    public string SkillId
    {
      get
      {
        return _skillId;
      }
      set
      {
        __isset.skillId = true;
        this._skillId = value;
      }
    }

    /// <summary>
    /// 床位
    /// </summary>
    public int BedPos
    {
      get
      {
        return _bedPos;
      }
      set
      {
        __isset.bedPos = true;
        this._bedPos = value;
      }
    }

    /// <summary>
    /// 觉醒后技能数
    /// </summary>
    public int AwakeSkillNum
    {
      get
      {
        return _awakeSkillNum;
      }
      set
      {
        __isset.awakeSkillNum = true;
        this._awakeSkillNum = value;
      }
    }

    /// <summary>
    /// 操作返回英雄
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
    /// 操作返回背包
    /// </summary>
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

    /// <summary>
    /// 操作返回建筑
    /// </summary>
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

    /// <summary>
    /// 操作返回城市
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
    /// 对应建筑
    /// </summary>
    public com.model.thrift.game.DBuilding Building
    {
      get
      {
        return _building;
      }
      set
      {
        __isset.building = true;
        this._building = value;
      }
    }

    /// <summary>
    /// 升级后的副本
    /// </summary>
    public com.model.thrift.game.DDungeon ReDungeon
    {
      get
      {
        return _reDungeon;
      }
      set
      {
        __isset.reDungeon = true;
        this._reDungeon = value;
      }
    }

    /// <summary>
    /// 恢复英雄列表
    /// </summary>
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

    /// <summary>
    /// 恢复碎片列表
    /// </summary>
    public List<com.model.thrift.game.DChip> ResChipList
    {
      get
      {
        return _resChipList;
      }
      set
      {
        __isset.resChipList = true;
        this._resChipList = value;
      }
    }

    /// <summary>
    /// 恢复道具列表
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
    /// 恢复玩家属性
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
    /// 恢复装备
    /// </summary>
    public com.model.thrift.game.DEquip Equip
    {
      get
      {
        return _equip;
      }
      set
      {
        __isset.equip = true;
        this._equip = value;
      }
    }

    /// <summary>
    /// 恢复宝石列表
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
    /// 奖励
    /// </summary>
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

    public List<string> SmeltList
    {
      get
      {
        return _smeltList;
      }
      set
      {
        __isset.smeltList = true;
        this._smeltList = value;
      }
    }


    public List<com.model.thrift.game.DHero> ResHeroList
    {
      get
      {
        return _resHeroList;
      }
      set
      {
        __isset.resHeroList = true;
        this._resHeroList = value;
      }
    }

    /// <summary>
    /// 删除的碎片列表
    /// </summary>
    public List<com.model.thrift.game.DChip> DeletChipList
    {
      get
      {
        return _deletChipList;
      }
      set
      {
        __isset.deletChipList = true;
        this._deletChipList = value;
      }
    }

    public List<com.model.thrift.game.DBuilding> ResBuildingList
    {
      get
      {
        return _resBuildingList;
      }
      set
      {
        __isset.resBuildingList = true;
        this._resBuildingList = value;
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


    public Isset __isset;
    #if !SILVERLIGHT
    [Serializable]
    #endif
    public struct Isset {
      public bool heroId;
      public bool opType;
      public bool bagId;
      public bool equipId;
      public bool cityId;
      public bool pos;
      public bool isHome;
      public bool isActiveSkill;
      public bool rePos;
      public bool skillId;
      public bool bedPos;
      public bool awakeSkillNum;
      public bool resHero;
      public bool resBag;
      public bool resBuilding;
      public bool resCity;
      public bool building;
      public bool reDungeon;
      public bool heroBagList;
      public bool resChipList;
      public bool resPropList;
      public bool resPlayerProfile;
      public bool equip;
      public bool resGemList;
      public bool award;
      public bool smeltList;
      public bool resHeroList;
      public bool deletChipList;
      public bool resBuildingList;
      public bool @extension;
    }

    public MHeroOperation() {
    }

    public void Read (TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        TField field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              HeroId = iprot.ReadString();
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
              EquipId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              CityId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Pos = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Bool) {
              IsHome = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Bool) {
              IsActiveSkill = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              RePos = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.String) {
              SkillId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              BedPos = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              AwakeSkillNum = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              ResHero = new com.model.thrift.game.DHero();
              ResHero.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResBag = new com.model.thrift.game.DBag();
              ResBag.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              ResBuilding = new com.model.thrift.game.DBuilding();
              ResBuilding.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.Struct) {
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.Struct) {
              Building = new com.model.thrift.game.DBuilding();
              Building.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.Struct) {
              ReDungeon = new com.model.thrift.game.DDungeon();
              ReDungeon.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.List) {
              {
                HeroBagList = new List<com.model.thrift.game.DHero>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  com.model.thrift.game.DHero _elem2;
                  _elem2 = new com.model.thrift.game.DHero();
                  _elem2.Read(iprot);
                  HeroBagList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 108:
            if (field.Type == TType.List) {
              {
                ResChipList = new List<com.model.thrift.game.DChip>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  com.model.thrift.game.DChip _elem5;
                  _elem5 = new com.model.thrift.game.DChip();
                  _elem5.Read(iprot);
                  ResChipList.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 109:
            if (field.Type == TType.List) {
              {
                ResPropList = new List<com.model.thrift.game.DProp>();
                TList _list6 = iprot.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  com.model.thrift.game.DProp _elem8;
                  _elem8 = new com.model.thrift.game.DProp();
                  _elem8.Read(iprot);
                  ResPropList.Add(_elem8);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 110:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 111:
            if (field.Type == TType.Struct) {
              Equip = new com.model.thrift.game.DEquip();
              Equip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 112:
            if (field.Type == TType.List) {
              {
                ResGemList = new List<com.model.thrift.game.DGem>();
                TList _list9 = iprot.ReadListBegin();
                for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                {
                  com.model.thrift.game.DGem _elem11;
                  _elem11 = new com.model.thrift.game.DGem();
                  _elem11.Read(iprot);
                  ResGemList.Add(_elem11);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 113:
            if (field.Type == TType.Struct) {
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 114:
            if (field.Type == TType.List) {
              {
                SmeltList = new List<string>();
                TList _list12 = iprot.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  string _elem14;
                  _elem14 = null;
                  _elem14 = iprot.ReadString();
                  SmeltList.Add(_elem14);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 115:
            if (field.Type == TType.List) {
              {
                ResHeroList = new List<com.model.thrift.game.DHero>();
                TList _list15 = iprot.ReadListBegin();
                for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                {
                  com.model.thrift.game.DHero _elem17;
                  _elem17 = new com.model.thrift.game.DHero();
                  _elem17.Read(iprot);
                  ResHeroList.Add(_elem17);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 116:
            if (field.Type == TType.List) {
              {
                DeletChipList = new List<com.model.thrift.game.DChip>();
                TList _list18 = iprot.ReadListBegin();
                for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                {
                  com.model.thrift.game.DChip _elem20;
                  _elem20 = new com.model.thrift.game.DChip();
                  _elem20.Read(iprot);
                  DeletChipList.Add(_elem20);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 117:
            if (field.Type == TType.List) {
              {
                ResBuildingList = new List<com.model.thrift.game.DBuilding>();
                TList _list21 = iprot.ReadListBegin();
                for( int _i22 = 0; _i22 < _list21.Count; ++_i22)
                {
                  com.model.thrift.game.DBuilding _elem23;
                  _elem23 = new com.model.thrift.game.DBuilding();
                  _elem23.Read(iprot);
                  ResBuildingList.Add(_elem23);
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
                TMap _map24 = iprot.ReadMapBegin();
                for( int _i25 = 0; _i25 < _map24.Count; ++_i25)
                {
                  string _key26;
                  byte[] _val27;
                  _key26 = null;
                  _key26 = iprot.ReadString();
                  _val27 = iprot.ReadBinary();
                  Extension[_key26] = _val27;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MHeroOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (HeroId != null && __isset.heroId) {
        field.Name = "heroId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HeroId);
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
      if (EquipId != null && __isset.equipId) {
        field.Name = "equipId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EquipId);
        oprot.WriteFieldEnd();
      }
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      if (__isset.pos) {
        field.Name = "pos";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Pos);
        oprot.WriteFieldEnd();
      }
      if (__isset.isHome) {
        field.Name = "isHome";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsHome);
        oprot.WriteFieldEnd();
      }
      if (__isset.isActiveSkill) {
        field.Name = "isActiveSkill";
        field.Type = TType.Bool;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsActiveSkill);
        oprot.WriteFieldEnd();
      }
      if (__isset.rePos) {
        field.Name = "rePos";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RePos);
        oprot.WriteFieldEnd();
      }
      if (SkillId != null && __isset.skillId) {
        field.Name = "skillId";
        field.Type = TType.String;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SkillId);
        oprot.WriteFieldEnd();
      }
      if (__isset.bedPos) {
        field.Name = "bedPos";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BedPos);
        oprot.WriteFieldEnd();
      }
      if (__isset.awakeSkillNum) {
        field.Name = "awakeSkillNum";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AwakeSkillNum);
        oprot.WriteFieldEnd();
      }
      if (ResHero != null && __isset.resHero) {
        field.Name = "resHero";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResHero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResBag != null && __isset.resBag) {
        field.Name = "resBag";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResBag.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResBuilding != null && __isset.resBuilding) {
        field.Name = "resBuilding";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResBuilding.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResCity != null && __isset.resCity) {
        field.Name = "resCity";
        field.Type = TType.Struct;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        ResCity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Building != null && __isset.building) {
        field.Name = "building";
        field.Type = TType.Struct;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        Building.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ReDungeon != null && __isset.reDungeon) {
        field.Name = "reDungeon";
        field.Type = TType.Struct;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        ReDungeon.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (HeroBagList != null && __isset.heroBagList) {
        field.Name = "heroBagList";
        field.Type = TType.List;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, HeroBagList.Count));
          foreach (com.model.thrift.game.DHero _iter28 in HeroBagList)
          {
            _iter28.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResChipList != null && __isset.resChipList) {
        field.Name = "resChipList";
        field.Type = TType.List;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResChipList.Count));
          foreach (com.model.thrift.game.DChip _iter29 in ResChipList)
          {
            _iter29.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResPropList != null && __isset.resPropList) {
        field.Name = "resPropList";
        field.Type = TType.List;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResPropList.Count));
          foreach (com.model.thrift.game.DProp _iter30 in ResPropList)
          {
            _iter30.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 110;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Equip != null && __isset.equip) {
        field.Name = "equip";
        field.Type = TType.Struct;
        field.ID = 111;
        oprot.WriteFieldBegin(field);
        Equip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResGemList != null && __isset.resGemList) {
        field.Name = "resGemList";
        field.Type = TType.List;
        field.ID = 112;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResGemList.Count));
          foreach (com.model.thrift.game.DGem _iter31 in ResGemList)
          {
            _iter31.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Award != null && __isset.award) {
        field.Name = "award";
        field.Type = TType.Struct;
        field.ID = 113;
        oprot.WriteFieldBegin(field);
        Award.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (SmeltList != null && __isset.smeltList) {
        field.Name = "smeltList";
        field.Type = TType.List;
        field.ID = 114;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, SmeltList.Count));
          foreach (string _iter32 in SmeltList)
          {
            oprot.WriteString(_iter32);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResHeroList != null && __isset.resHeroList) {
        field.Name = "resHeroList";
        field.Type = TType.List;
        field.ID = 115;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResHeroList.Count));
          foreach (com.model.thrift.game.DHero _iter33 in ResHeroList)
          {
            _iter33.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (DeletChipList != null && __isset.deletChipList) {
        field.Name = "deletChipList";
        field.Type = TType.List;
        field.ID = 116;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, DeletChipList.Count));
          foreach (com.model.thrift.game.DChip _iter34 in DeletChipList)
          {
            _iter34.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResBuildingList != null && __isset.resBuildingList) {
        field.Name = "resBuildingList";
        field.Type = TType.List;
        field.ID = 117;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResBuildingList.Count));
          foreach (com.model.thrift.game.DBuilding _iter35 in ResBuildingList)
          {
            _iter35.Write(oprot);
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
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter36 in Extension.Keys)
          {
            oprot.WriteString(_iter36);
            oprot.WriteBinary(Extension[_iter36]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MHeroOperation(");
      __sb.Append("HeroId: ");
      __sb.Append(HeroId);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",BagId: ");
      __sb.Append(BagId);
      __sb.Append(",EquipId: ");
      __sb.Append(EquipId);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",Pos: ");
      __sb.Append(Pos);
      __sb.Append(",IsHome: ");
      __sb.Append(IsHome);
      __sb.Append(",IsActiveSkill: ");
      __sb.Append(IsActiveSkill);
      __sb.Append(",RePos: ");
      __sb.Append(RePos);
      __sb.Append(",SkillId: ");
      __sb.Append(SkillId);
      __sb.Append(",BedPos: ");
      __sb.Append(BedPos);
      __sb.Append(",AwakeSkillNum: ");
      __sb.Append(AwakeSkillNum);
      __sb.Append(",ResHero: ");
      __sb.Append(ResHero== null ? "<null>" : ResHero.ToString());
      __sb.Append(",ResBag: ");
      __sb.Append(ResBag== null ? "<null>" : ResBag.ToString());
      __sb.Append(",ResBuilding: ");
      __sb.Append(ResBuilding== null ? "<null>" : ResBuilding.ToString());
      __sb.Append(",ResCity: ");
      __sb.Append(ResCity== null ? "<null>" : ResCity.ToString());
      __sb.Append(",Building: ");
      __sb.Append(Building== null ? "<null>" : Building.ToString());
      __sb.Append(",ReDungeon: ");
      __sb.Append(ReDungeon== null ? "<null>" : ReDungeon.ToString());
      __sb.Append(",HeroBagList: ");
      __sb.Append(HeroBagList);
      __sb.Append(",ResChipList: ");
      __sb.Append(ResChipList);
      __sb.Append(",ResPropList: ");
      __sb.Append(ResPropList);
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",Equip: ");
      __sb.Append(Equip== null ? "<null>" : Equip.ToString());
      __sb.Append(",ResGemList: ");
      __sb.Append(ResGemList);
      __sb.Append(",Award: ");
      __sb.Append(Award== null ? "<null>" : Award.ToString());
      __sb.Append(",SmeltList: ");
      __sb.Append(SmeltList);
      __sb.Append(",ResHeroList: ");
      __sb.Append(ResHeroList);
      __sb.Append(",DeletChipList: ");
      __sb.Append(DeletChipList);
      __sb.Append(",ResBuildingList: ");
      __sb.Append(ResBuildingList);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
