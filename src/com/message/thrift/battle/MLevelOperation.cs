namespace com.message.thrift.battle {

  /// <summary>
  /// 枚举类型 操作类型
  /// </summary>
  public static class MLevelOperationConstants {
    public static int SWEEP_ONE = 1;
    public static int SWEEP_TEN = 2;
    public static int RESET_LEVEL = 3;
    public static int RESET_DUNGEON_CHALLENAGE = 4;
  }

  #if !SILVERLIGHT
  [global::System.Serializable]
  #endif
  public class MLevelOperation : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private int _opType;
    private string _levelId;
    private string _cityId;
    private global::System.Collections.Generic.List<com.fennodex.framework.message.common.AwardWrapper> _award;
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private com.model.thrift.game.DLevel _resLevel;
    private com.model.thrift.game.DProp _resSweepTicket;
    private global::System.Collections.Generic.List<com.model.thrift.game.DHero> _resHeroList;
    private com.model.thrift.game.DCity _resCityProfile;
    private global::System.Collections.Generic.List<com.model.thrift.game.DLevel> _resLevelList;
    private global::System.Collections.Generic.Dictionary<string, byte[]> _extension;
    public MLevelOperation() {
    }

    /// <summary>
    /// 操作类型
    /// </summary>
    public int OpType {
      get {
        return _opType;
      }
      set {
        __isset.opType = true;
        this._opType = value;
      }
    }

    /// <summary>
    /// 关卡Id
    /// </summary>
    public string LevelId {
      get {
        return _levelId;
      }
      set {
        __isset.levelId = true;
        this._levelId = value;
      }
    }

    /// <summary>
    /// 关卡所属城市Id
    /// </summary>
    public string CityId {
      get {
        return _cityId;
      }
      set {
        __isset.cityId = true;
        this._cityId = value;
      }
    }

    public global::System.Collections.Generic.List<com.fennodex.framework.message.common.AwardWrapper> Award {
      get {
        return _award;
      }
      set {
        __isset.award = true;
        this._award = value;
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

    public com.model.thrift.game.DLevel ResLevel {
      get {
        return _resLevel;
      }
      set {
        __isset.resLevel = true;
        this._resLevel = value;
      }
    }

    public com.model.thrift.game.DProp ResSweepTicket {
      get {
        return _resSweepTicket;
      }
      set {
        __isset.resSweepTicket = true;
        this._resSweepTicket = value;
      }
    }

    public global::System.Collections.Generic.List<com.model.thrift.game.DHero> ResHeroList {
      get {
        return _resHeroList;
      }
      set {
        __isset.resHeroList = true;
        this._resHeroList = value;
      }
    }

    public com.model.thrift.game.DCity ResCityProfile {
      get {
        return _resCityProfile;
      }
      set {
        __isset.resCityProfile = true;
        this._resCityProfile = value;
      }
    }

    public global::System.Collections.Generic.List<com.model.thrift.game.DLevel> ResLevelList {
      get {
        return _resLevelList;
      }
      set {
        __isset.resLevelList = true;
        this._resLevelList = value;
      }
    }

    public global::System.Collections.Generic.Dictionary<string, byte[]> Extension {
      get {
        return _extension;
      }
      set {
        __isset.@extension = true;
        this._extension = value;
      }
    }


    public Isset __isset;
    #if !SILVERLIGHT
    [global::System.Serializable]
    #endif
    public struct Isset {
      public bool opType;
      public bool levelId;
      public bool cityId;
      public bool award;
      public bool playerProfile;
      public bool resLevel;
      public bool resSweepTicket;
      public bool resHeroList;
      public bool resCityProfile;
      public bool resLevelList;
      public bool @extension;
    }

    public void Read (Thrift.Protocol.TProtocol iprot) {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.I32) {
              OpType = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              LevelId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              CityId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                Award = new global::System.Collections.Generic.List<com.fennodex.framework.message.common.AwardWrapper>();
                Thrift.Protocol.TList _awardList = iprot.ReadListBegin();
                for( int _awardIndex = 0; _awardIndex < _awardList.Count; ++_awardIndex)
                {
                  com.fennodex.framework.message.common.AwardWrapper _awardElem = new com.fennodex.framework.message.common.AwardWrapper();
                  _awardElem.Read(iprot);
                  Award.Add(_awardElem);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              PlayerProfile = new com.model.thrift.game.DPlayerProfile();
              PlayerProfile.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 113:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              ResLevel = new com.model.thrift.game.DLevel();
              ResLevel.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 114:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              ResSweepTicket = new com.model.thrift.game.DProp();
              ResSweepTicket.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 115:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                ResHeroList = new global::System.Collections.Generic.List<com.model.thrift.game.DHero>();
                Thrift.Protocol.TList _heroList = iprot.ReadListBegin();
                for( int _heroIndex = 0; _heroIndex < _heroList.Count; ++_heroIndex)
                {
                  com.model.thrift.game.DHero _heroElem = new com.model.thrift.game.DHero();
                  _heroElem.Read(iprot);
                  ResHeroList.Add(_heroElem);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 116:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              ResCityProfile = new com.model.thrift.game.DCity();
              ResCityProfile.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 117:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                ResLevelList = new global::System.Collections.Generic.List<com.model.thrift.game.DLevel>();
                Thrift.Protocol.TList _levelList = iprot.ReadListBegin();
                for( int _levelIndex = 0; _levelIndex < _levelList.Count; ++_levelIndex)
                {
                  com.model.thrift.game.DLevel _levelElem = new com.model.thrift.game.DLevel();
                  _levelElem.Read(iprot);
                  ResLevelList.Add(_levelElem);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                Extension = new global::System.Collections.Generic.Dictionary<string, byte[]>();
                Thrift.Protocol.TMap _extensionMap = iprot.ReadMapBegin();
                for( int _extensionIndex = 0; _extensionIndex < _extensionMap.Count; ++_extensionIndex)
                {
                  string _extensionKey;
                  byte[] _extensionValue;
                  _extensionKey = iprot.ReadString();
                  _extensionValue = iprot.ReadBinary();
                  Extension[_extensionKey] = _extensionValue;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MLevelOperation");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (LevelId != null && __isset.levelId) {
        field.Name = "levelId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(LevelId);
        oprot.WriteFieldEnd();
      }
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      if (Award != null && __isset.award) {
        field.Name = "award";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Award.Count));
          foreach (com.fennodex.framework.message.common.AwardWrapper _awardIter in Award)
          {
            _awardIter.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (PlayerProfile != null && __isset.playerProfile) {
        field.Name = "playerProfile";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        PlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResLevel != null && __isset.resLevel) {
        field.Name = "resLevel";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 113;
        oprot.WriteFieldBegin(field);
        ResLevel.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResSweepTicket != null && __isset.resSweepTicket) {
        field.Name = "resSweepTicket";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 114;
        oprot.WriteFieldBegin(field);
        ResSweepTicket.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHeroList != null && __isset.resHeroList) {
        field.Name = "resHeroList";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 115;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ResHeroList.Count));
          foreach (com.model.thrift.game.DHero _heroIter in ResHeroList)
          {
            _heroIter.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResCityProfile != null && __isset.resCityProfile) {
        field.Name = "resCityProfile";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 116;
        oprot.WriteFieldBegin(field);
        ResCityProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResLevelList != null && __isset.resLevelList) {
        field.Name = "resLevelList";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 117;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ResLevelList.Count));
          foreach (com.model.thrift.game.DLevel _levelIter in ResLevelList)
          {
            _levelIter.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.@extension) {
        field.Name = "extension";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.String, Extension.Count));
          foreach (string _extensionIter in Extension.Keys)
          {
            oprot.WriteString(_extensionIter);
            oprot.WriteBinary(Extension[_extensionIter]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("MLevelOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",LevelId: ");
      __sb.Append(LevelId);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",Award: ");
      __sb.Append(Award);
      __sb.Append(",PlayerProfile: ");
      __sb.Append(PlayerProfile== null ? "<null>" : PlayerProfile.ToString());
      __sb.Append(",ResLevel: ");
      __sb.Append(ResLevel== null ? "<null>" : ResLevel.ToString());
      __sb.Append(",ResSweepTicket: ");
      __sb.Append(ResSweepTicket== null ? "<null>" : ResSweepTicket.ToString());
      __sb.Append(",ResHeroList: ");
      __sb.Append(ResHeroList);
      __sb.Append(",ResCityProfile: ");
      __sb.Append(ResCityProfile== null ? "<null>" : ResCityProfile.ToString());
      __sb.Append(",ResLevelList: ");
      __sb.Append(ResLevelList);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
