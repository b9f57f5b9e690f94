namespace com.message.thrift.city {

  /// <summary>
  /// 活动操作类型
  /// </summary>
  public static class MActivityOperationConstants {
    public static int ADJUST_ACTIVITY = 1;
    public static int FIRST_CHARGE = 2;
    public static int ATTENDANCE = 3;
    public static int EVERYDAY_RECHARGE = 4;
    public static int CONSUMER_FEEDBACK = 5;
    public static int RECRUIT = 6;
    public static int NEW_WELFARE = 7;
    public static int LEVEL_REWARD = 8;
    public static int VIP_REWARD = 9;
    public static int GROWTH_PLAN = 10;
    public static int CHARGE_FEEDBACK = 11;
    public static int ConversionCode = 12;
  }

  #if !SILVERLIGHT
  [global::System.Serializable]
  #endif
  public class MActivityOperation : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private int _opType;
    private int _acType;
    private string _activityName;
    private com.model.thrift.game.DActivity _activity;
    private string _bagId;
    private string _playerId;
    private string _conversionCodeId;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    private global::System.Collections.Generic.Dictionary<string, byte[]> _extension;
    public MActivityOperation() {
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
    /// 首冲活动类型
    /// </summary>
    public int AcType {
      get {
        return _acType;
      }
      set {
        __isset.acType = true;
        this._acType = value;
      }
    }

    /// <summary>
    /// 活动名称
    /// </summary>
    public string ActivityName {
      get {
        return _activityName;
      }
      set {
        __isset.activityName = true;
        this._activityName = value;
      }
    }

    public com.model.thrift.game.DActivity Activity {
      get {
        return _activity;
      }
      set {
        __isset.activity = true;
        this._activity = value;
      }
    }

    /// <summary>
    /// 奖池Id
    /// </summary>
    public string BagId {
      get {
        return _bagId;
      }
      set {
        __isset.bagId = true;
        this._bagId = value;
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

    public string ConversionCodeId {
      get {
        return _conversionCodeId;
      }
      set {
        __isset.conversionCodeId = true;
        this._conversionCodeId = value;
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

    public com.fennodex.framework.message.common.AwardWrapper Award {
      get {
        return _award;
      }
      set {
        __isset.award = true;
        this._award = value;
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
      public bool acType;
      public bool activityName;
      public bool activity;
      public bool bagId;
      public bool playerId;
      public bool conversionCodeId;
      public bool resPlayerProfile;
      public bool award;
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              AcType = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              ActivityName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Activity = new com.model.thrift.game.DActivity();
              Activity.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              BagId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              PlayerId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.String) {
              ConversionCodeId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                Extension = new global::System.Collections.Generic.Dictionary<string, byte[]>();
                Thrift.Protocol.TMap _map208 = iprot.ReadMapBegin();
                for( int _i209 = 0; _i209 < _map208.Count; ++_i209)
                {
                  string _key210;
                  byte[] _val211;
                  _key210 = iprot.ReadString();
                  _val211 = iprot.ReadBinary();
                  Extension[_key210] = _val211;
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
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MActivityOperation");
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
      if (__isset.acType) {
        field.Name = "acType";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AcType);
        oprot.WriteFieldEnd();
      }
      if (ActivityName != null && __isset.activityName) {
        field.Name = "activityName";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ActivityName);
        oprot.WriteFieldEnd();
      }
      if (Activity != null && __isset.activity) {
        field.Name = "activity";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        Activity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (BagId != null && __isset.bagId) {
        field.Name = "bagId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagId);
        oprot.WriteFieldEnd();
      }
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PlayerId);
        oprot.WriteFieldEnd();
      }
      if (ConversionCodeId != null && __isset.conversionCodeId) {
        field.Name = "conversionCodeId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ConversionCodeId);
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Award != null && __isset.award) {
        field.Name = "award";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        Award.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.@extension) {
        field.Name = "extension";
        field.Type = Thrift.Protocol.TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.String, Extension.Count));
          foreach (string _iter212 in Extension.Keys)
          {
            oprot.WriteString(_iter212);
            oprot.WriteBinary(Extension[_iter212]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("MActivityOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",AcType: ");
      __sb.Append(AcType);
      __sb.Append(",ActivityName: ");
      __sb.Append(ActivityName);
      __sb.Append(",Activity: ");
      __sb.Append(Activity== null ? "<null>" : Activity.ToString());
      __sb.Append(",BagId: ");
      __sb.Append(BagId);
      __sb.Append(",PlayerId: ");
      __sb.Append(PlayerId);
      __sb.Append(",ConversionCodeId: ");
      __sb.Append(ConversionCodeId);
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",Award: ");
      __sb.Append(Award== null ? "<null>" : Award.ToString());
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
