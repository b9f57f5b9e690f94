/*
 * Defines operation codes for sign-in and a Thrift struct that carries a sign-in request and its
 * result. The struct holds a city id at ID 1, four int fields at IDs 2–5, the resulting city,
 * award and player objects at 101–103, and a byte map at 1000. Setters raise flags in __isset, and
 * Write sends only flagged fields. Read fills the instance through those same setters and skips
 * IDs or wire types it does not expect.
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
  /// These codes are meant for the message's OpType field. They are static but neither readonly nor
  /// const, so any code can reassign them at run time, and every later comparison sees the new
  /// value.
  /// </summary>
  public static class MEveryDaySignInOperationConstants {

    /// <summary>
    /// 业务类型线签到
    /// </summary>
    public static int SEVENDAY_SIGNIN = 1;

    /// <summary>
    /// 业务类型每日签到
    /// </summary>
    public static int EVERYDAY_SIGNIN = 2;

    /// <summary>
    /// 每月最大最签到天数
    /// </summary>
    public static int MAX_DAY = 3;

  }
  /// <summary>
  /// Nothing here links OpType to the other fields; which of SignInDay, MaxDay, SignInMonth and the
  /// result objects gets filled is left to the sender.
  /// </summary>
  [Serializable]
  public class MEveryDaySignInOperation : TBase
  {
    private string _cityId;
    private int _opType;
    /// <summary>
    /// The int fields share the pattern of opType: they have no null, so their presence lives only
    /// in __isset.
    /// </summary>
    private int _signInDay;
    private int _maxDay;
    private int _signInMonth;
    private com.model.thrift.game.DCity _cityProfile;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private Dictionary<string, byte[]> _extension;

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
    /// 这次签到的日期
    /// </summary>
    public int SignInDay
    {
      get
      {
        return _signInDay;
      }
      set
      {
        // Assigning any value, including 0, raises the flag and makes Write send signInDay.
        __isset.signInDay = true;
        this._signInDay = value;
      }
    }

    /// <summary>
    /// 签到最大天数
    /// </summary>
    public int MaxDay
    {
      get
      {
        return _maxDay;
      }
      set
      {
        __isset.maxDay = true;
        this._maxDay = value;
      }
    }

    /// <summary>
    /// 签到月
    /// </summary>
    public int SignInMonth
    {
      get
      {
        return _signInMonth;
      }
      set
      {
        __isset.signInMonth = true;
        this._signInMonth = value;
      }
    }

    /// <summary>
    /// 城市属性
    /// </summary>
    public com.model.thrift.game.DCity CityProfile
    {
      get
      {
        return _cityProfile;
      }
      set
      {
        __isset.cityProfile = true;
        this._cityProfile = value;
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

    /// <summary>
    /// 用户属性
    /// </summary>
    public com.model.thrift.game.DPlayerProfile PlayerProfile
    {
      get
      {
        return _playerProfile;
      }
      set
      {
        __isset.playerProfile = true;
        this._playerProfile = value;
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
    /// Presence flags, all false after construction. They are public, so a caller can clear one to
    /// withhold a field from Write.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool cityId;
      public bool opType;
      public bool signInDay;
      public bool maxDay;
      public bool signInMonth;
      public bool cityProfile;
      public bool award;
      public bool playerProfile;
      public bool extension;
    }

    public MEveryDaySignInOperation() {
    }

    /// <summary>
    /// Decodes into this instance. Fields missing from the input keep their current values and
    /// flags, since nothing is reset beforehand.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // A field header of type Stop ends the struct. Any other header must be followed by its
        // value or a skip so the stream stays aligned.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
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
            // Day, max-day and month all require the i32 wire type. An i64 or a string under ID 3,
            // 4 or 5 is skipped, and the property keeps its old value.
            if (field.Type == TType.I32) {
              SignInDay = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              MaxDay = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              SignInMonth = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              CityProfile = new com.model.thrift.game.DCity();
              CityProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              // The award type lives in another namespace and decodes itself; this class only
              // creates it and hands over the protocol.
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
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
          case 1000:
            if (field.Type == TType.Map) {
              {
                // Replaces any earlier map. Duplicate keys in the input overwrite earlier entries
                // through the indexer instead of throwing.
                Extension = new Dictionary<string, byte[]>();
                TMap _map6 = iprot.ReadMapBegin();
                for( int _i7 = 0; _i7 < _map6.Count; ++_i7)
                {
                  string _key8;
                  byte[] _val9;
                  _key8 = iprot.ReadString();
                  _val9 = iprot.ReadBinary();
                  Extension[_key8] = _val9;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skipping unknown IDs lets messages carrying extra fields still decode.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes flagged fields in ID order, then the stop marker that ends Read's loop on the other
    /// side.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MEveryDaySignInOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The string and object fields need a non-null value as well as a raised flag; a flagged
      // null is silently left out.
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
      // Int fields depend on the flag alone. An explicit SignInDay = 0 is sent as 0, while an
      // unassigned SignInDay is omitted even though it also reads 0.
      if (__isset.signInDay) {
        field.Name = "signInDay";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SignInDay);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxDay) {
        field.Name = "maxDay";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxDay);
        oprot.WriteFieldEnd();
      }
      if (__isset.signInMonth) {
        field.Name = "signInMonth";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SignInMonth);
        oprot.WriteFieldEnd();
      }
      if (CityProfile != null && __isset.cityProfile) {
        field.Name = "cityProfile";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        CityProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Award != null && __isset.award) {
        field.Name = "award";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        Award.Write(oprot);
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
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // The value type is declared as string because Thrift puts binary on the wire as a
          // string. The count is taken from Extension.Count at this moment.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter10 in Extension.Keys)
          {
            oprot.WriteString(_iter10);
            oprot.WriteBinary(Extension[_iter10]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists every property whatever its flag, so unset ints appear as 0. Nested objects print
    /// &lt;null&gt; when missing, and the map prints only its type name.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MEveryDaySignInOperation(");
      __sb.Append("CityId: ");
      __sb.Append(CityId);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",SignInDay: ");
      __sb.Append(SignInDay);
      __sb.Append(",MaxDay: ");
      __sb.Append(MaxDay);
      __sb.Append(",SignInMonth: ");
      __sb.Append(SignInMonth);
      __sb.Append(",CityProfile: ");
      __sb.Append(CityProfile== null ? "<null>" : CityProfile.ToString());
      __sb.Append(",Award: ");
      __sb.Append(Award== null ? "<null>" : Award.ToString());
      __sb.Append(",PlayerProfile: ");
      __sb.Append(PlayerProfile== null ? "<null>" : PlayerProfile.ToString());
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
