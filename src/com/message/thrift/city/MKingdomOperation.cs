using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city {
  /// <summary>
  ///王国操作
  /// </summary>
  #if !SILVERLIGHT
  [Serializable]
  #endif
  public class MKingdomOperation : TBase
  {
    private int _opType;
    private string _playerId;
    private string _equipId;
    private string _skillId;
    private string _bagId;
    private string _skillIdChange;
    private bool _success;
    private string _enemyId;
    private int _indexPoint;
    private int _taxAll;
    private int _difficulty;
    private com.model.thrift.game.DKingdom _resKingdom;
    private com.model.thrift.game.DBag _resBag;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private List<com.model.thrift.game.DEquip> _resEquipList;
    private List<com.model.thrift.game.DKingdom> _resEnemyKings;
    private List<com.model.thrift.game.DKingdom> _resKingdomList;
    private com.model.thrift.game.DVip _resVip;
    private Dictionary<string, int> _resVipLvList;
    private string _matchingType;
    private Dictionary<string, byte[]> _extension;

    public Isset __isset;
    #if !SILVERLIGHT
    [Serializable]
    #endif
    public struct Isset {
      public bool opType;
      public bool playerId;
      public bool equipId;
      public bool skillId;
      public bool bagId;
      public bool skillIdChange;
      public bool success;
      public bool enemyId;
      public bool indexPoint;
      public bool taxAll;
      public bool difficulty;
      public bool resKingdom;
      public bool resBag;
      public bool resPlayerProfile;
      public bool resEquipList;
      public bool resEnemyKings;
      public bool resKingdomList;
      public bool resVip;
      public bool resVipLvList;
      public bool matchingType;
      public bool extension;
    }

    public MKingdomOperation() {
    }

    public int OpType {
      get {
        return _opType;
      }
      set {
        __isset.opType = true;
        this._opType = value;
      }
    }

    public string PlayerId {
      get {
        return _playerId;
      }
      set {
        __isset.playerId = true;
        this._playerId = value;
      }
    }

    public string EquipId {
      get {
        return _equipId;
      }
      set {
        __isset.equipId = true;
        this._equipId = value;
      }
    }

    public string SkillId {
      get {
        return _skillId;
      }
      set {
        __isset.skillId = true;
        this._skillId = value;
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

    public string SkillIdChange {
      get {
        return _skillIdChange;
      }
      set {
        __isset.skillIdChange = true;
        this._skillIdChange = value;
      }
    }

    public bool Success {
      get {
        return _success;
      }
      set {
        __isset.success = true;
        this._success = value;
      }
    }

    public string EnemyId {
      get {
        return _enemyId;
      }
      set {
        __isset.enemyId = true;
        this._enemyId = value;
      }
    }

    public int IndexPoint {
      get {
        return _indexPoint;
      }
      set {
        __isset.indexPoint = true;
        this._indexPoint = value;
      }
    }

    public int TaxAll {
      get {
        return _taxAll;
      }
      set {
        __isset.taxAll = true;
        this._taxAll = value;
      }
    }

    public int Difficulty {
      get {
        return _difficulty;
      }
      set {
        __isset.difficulty = true;
        this._difficulty = value;
      }
    }

    public com.model.thrift.game.DKingdom ResKingdom {
      get {
        return _resKingdom;
      }
      set {
        __isset.resKingdom = true;
        this._resKingdom = value;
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

    public com.model.thrift.game.DPlayerProfile ResPlayerProfile {
      get {
        return _resPlayerProfile;
      }
      set {
        __isset.resPlayerProfile = true;
        this._resPlayerProfile = value;
      }
    }

    public List<com.model.thrift.game.DEquip> ResEquipList {
      get {
        return _resEquipList;
      }
      set {
        __isset.resEquipList = true;
        this._resEquipList = value;
      }
    }

    public List<com.model.thrift.game.DKingdom> ResEnemyKings {
      get {
        return _resEnemyKings;
      }
      set {
        __isset.resEnemyKings = true;
        this._resEnemyKings = value;
      }
    }

    public List<com.model.thrift.game.DKingdom> ResKingdomList {
      get {
        return _resKingdomList;
      }
      set {
        __isset.resKingdomList = true;
        this._resKingdomList = value;
      }
    }

    public com.model.thrift.game.DVip ResVip {
      get {
        return _resVip;
      }
      set {
        __isset.resVip = true;
        this._resVip = value;
      }
    }

    public Dictionary<string, int> ResVipLvList {
      get {
        return _resVipLvList;
      }
      set {
        __isset.resVipLvList = true;
        this._resVipLvList = value;
      }
    }

    public string MatchingType {
      get {
        return _matchingType;
      }
      set {
        __isset.matchingType = true;
        this._matchingType = value;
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

    public void Read (TProtocol iprot)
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
            if (field.Type == TType.I32) {
              OpType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              PlayerId = iprot.ReadString();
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
              SkillId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              BagId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              SkillIdChange = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Bool) {
              Success = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.String) {
              EnemyId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              IndexPoint = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              TaxAll = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              Difficulty = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              ResKingdom = new com.model.thrift.game.DKingdom();
              ResKingdom.Read(iprot);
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
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.List) {
              {
                ResEquipList = new List<com.model.thrift.game.DEquip>();
                TList _list17 = iprot.ReadListBegin();
                for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                {
                  com.model.thrift.game.DEquip _elem19;
                  _elem19 = new com.model.thrift.game.DEquip();
                  _elem19 = new com.model.thrift.game.DEquip();
                  _elem19.Read(iprot);
                  ResEquipList.Add(_elem19);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.List) {
              {
                ResEnemyKings = new List<com.model.thrift.game.DKingdom>();
                TList _list20 = iprot.ReadListBegin();
                for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
                {
                  com.model.thrift.game.DKingdom _elem22;
                  _elem22 = new com.model.thrift.game.DKingdom();
                  _elem22 = new com.model.thrift.game.DKingdom();
                  _elem22.Read(iprot);
                  ResEnemyKings.Add(_elem22);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.List) {
              {
                ResKingdomList = new List<com.model.thrift.game.DKingdom>();
                TList _list23 = iprot.ReadListBegin();
                for( int _i24 = 0; _i24 < _list23.Count; ++_i24)
                {
                  com.model.thrift.game.DKingdom _elem25;
                  _elem25 = new com.model.thrift.game.DKingdom();
                  _elem25 = new com.model.thrift.game.DKingdom();
                  _elem25.Read(iprot);
                  ResKingdomList.Add(_elem25);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.Struct) {
              ResVip = new com.model.thrift.game.DVip();
              ResVip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 108:
            if (field.Type == TType.Map) {
              {
                ResVipLvList = new Dictionary<string, int>();
                TMap _map26 = iprot.ReadMapBegin();
                for( int _i27 = 0; _i27 < _map26.Count; ++_i27)
                {
                  string _key28;
                  int _val29;
                  _key28 = iprot.ReadString();
                  _val29 = iprot.ReadI32();
                  ResVipLvList[_key28] = _val29;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 109:
            if (field.Type == TType.String) {
              MatchingType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                Extension = new Dictionary<string, byte[]>();
                TMap _map30 = iprot.ReadMapBegin();
                for( int _i31 = 0; _i31 < _map30.Count; ++_i31)
                {
                  string _key32;
                  byte[] _val33;
                  _key32 = iprot.ReadString();
                  _val33 = iprot.ReadBinary();
                  Extension[_key32] = _val33;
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
      TStruct struc = new TStruct("MKingdomOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PlayerId);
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
      if (SkillId != null && __isset.skillId) {
        field.Name = "skillId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SkillId);
        oprot.WriteFieldEnd();
      }
      if (BagId != null && __isset.bagId) {
        field.Name = "bagId";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagId);
        oprot.WriteFieldEnd();
      }
      if (SkillIdChange != null && __isset.skillIdChange) {
        field.Name = "skillIdChange";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SkillIdChange);
        oprot.WriteFieldEnd();
      }
      if (__isset.success) {
        field.Name = "success";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Success);
        oprot.WriteFieldEnd();
      }
      if (EnemyId != null && __isset.enemyId) {
        field.Name = "enemyId";
        field.Type = TType.String;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EnemyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.indexPoint) {
        field.Name = "indexPoint";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(IndexPoint);
        oprot.WriteFieldEnd();
      }
      if (__isset.taxAll) {
        field.Name = "taxAll";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TaxAll);
        oprot.WriteFieldEnd();
      }
      if (__isset.difficulty) {
        field.Name = "difficulty";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Difficulty);
        oprot.WriteFieldEnd();
      }
      if (ResKingdom != null && __isset.resKingdom) {
        field.Name = "resKingdom";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResKingdom.Write(oprot);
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
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResEquipList != null && __isset.resEquipList) {
        field.Name = "resEquipList";
        field.Type = TType.List;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResEquipList.Count));
          foreach (com.model.thrift.game.DEquip _iter34 in ResEquipList)
          {
            _iter34.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResEnemyKings != null && __isset.resEnemyKings) {
        field.Name = "resEnemyKings";
        field.Type = TType.List;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResEnemyKings.Count));
          foreach (com.model.thrift.game.DKingdom _iter35 in ResEnemyKings)
          {
            _iter35.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResKingdomList != null && __isset.resKingdomList) {
        field.Name = "resKingdomList";
        field.Type = TType.List;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResKingdomList.Count));
          foreach (com.model.thrift.game.DKingdom _iter36 in ResKingdomList)
          {
            _iter36.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResVip != null && __isset.resVip) {
        field.Name = "resVip";
        field.Type = TType.Struct;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        ResVip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResVipLvList != null && __isset.resVipLvList) {
        field.Name = "resVipLvList";
        field.Type = TType.Map;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.String, TType.I32, ResVipLvList.Count));
          foreach (string _iter37 in ResVipLvList.Keys)
          {
            oprot.WriteString(_iter37);
            oprot.WriteI32(ResVipLvList[_iter37]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (MatchingType != null && __isset.matchingType) {
        field.Name = "matchingType";
        field.Type = TType.String;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MatchingType);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter38 in Extension.Keys)
          {
            oprot.WriteString(_iter38);
            oprot.WriteBinary(Extension[_iter38]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MKingdomOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",PlayerId: ");
      __sb.Append(PlayerId);
      __sb.Append(",EquipId: ");
      __sb.Append(EquipId);
      __sb.Append(",SkillId: ");
      __sb.Append(SkillId);
      __sb.Append(",BagId: ");
      __sb.Append(BagId);
      __sb.Append(",SkillIdChange: ");
      __sb.Append(SkillIdChange);
      __sb.Append(",Success: ");
      __sb.Append(Success);
      __sb.Append(",EnemyId: ");
      __sb.Append(EnemyId);
      __sb.Append(",IndexPoint: ");
      __sb.Append(IndexPoint);
      __sb.Append(",TaxAll: ");
      __sb.Append(TaxAll);
      __sb.Append(",Difficulty: ");
      __sb.Append(Difficulty);
      __sb.Append(",ResKingdom: ");
      __sb.Append(ResKingdom== null ? "<null>" : ResKingdom.ToString());
      __sb.Append(",ResBag: ");
      __sb.Append(ResBag== null ? "<null>" : ResBag.ToString());
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",ResEquipList: ");
      __sb.Append(ResEquipList);
      __sb.Append(",ResEnemyKings: ");
      __sb.Append(ResEnemyKings);
      __sb.Append(",ResKingdomList: ");
      __sb.Append(ResKingdomList);
      __sb.Append(",ResVip: ");
      __sb.Append(ResVip== null ? "<null>" : ResVip.ToString());
      __sb.Append(",ResVipLvList: ");
      __sb.Append(ResVipLvList);
      __sb.Append(",MatchingType: ");
      __sb.Append(MatchingType);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
