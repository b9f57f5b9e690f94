using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  /// <summary>
  /// 玩家操作的消息
  /// </summary>
  #if !SILVERLIGHT
  [Serializable]
  #endif
  public class MPlayerNamedOperation : TBase
  {
    private int _opType;
    private string _playerId;
    private string _playerName;
    private int _playerSex;
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private string _resName;
    private com.model.thrift.game.DKingdom _playerKingdom;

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

    public string PlayerId
    {
      get
      {
        return _playerId;
      }
      set
      {
        __isset.playerId = true;
        this._playerId = value;
      }
    }

    public string PlayerName
    {
      get
      {
        return _playerName;
      }
      set
      {
        __isset.playerName = true;
        this._playerName = value;
      }
    }

    public int PlayerSex
    {
      get
      {
        return _playerSex;
      }
      set
      {
        __isset.playerSex = true;
        this._playerSex = value;
      }
    }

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

    public string ResName
    {
      get
      {
        return _resName;
      }
      set
      {
        __isset.resName = true;
        this._resName = value;
      }
    }

    public com.model.thrift.game.DKingdom PlayerKingdom
    {
      get
      {
        return _playerKingdom;
      }
      set
      {
        __isset.playerKingdom = true;
        this._playerKingdom = value;
      }
    }


    public Isset __isset;
    #if !SILVERLIGHT
    [Serializable]
    #endif
    public struct Isset {
      public bool opType;
      public bool playerId;
      public bool playerName;
      public bool playerSex;
      public bool playerProfile;
      public bool resName;
      public bool playerKingdom;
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
              PlayerName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              PlayerSex = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              PlayerProfile = new com.model.thrift.game.DPlayerProfile();
              PlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.String) {
              ResName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              PlayerKingdom = new com.model.thrift.game.DKingdom();
              PlayerKingdom.Read(iprot);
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
      TStruct struc = new TStruct("MPlayerNamedOperation");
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
      if (PlayerName != null && __isset.playerName) {
        field.Name = "playerName";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PlayerName);
        oprot.WriteFieldEnd();
      }
      if (__isset.playerSex) {
        field.Name = "playerSex";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PlayerSex);
        oprot.WriteFieldEnd();
      }
      if (PlayerProfile != null && __isset.playerProfile) {
        field.Name = "playerProfile";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        PlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResName != null && __isset.resName) {
        field.Name = "resName";
        field.Type = TType.String;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ResName);
        oprot.WriteFieldEnd();
      }
      if (PlayerKingdom != null && __isset.playerKingdom) {
        field.Name = "playerKingdom";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        PlayerKingdom.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MPlayerNamedOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",PlayerId: ");
      __sb.Append(PlayerId);
      __sb.Append(",PlayerName: ");
      __sb.Append(PlayerName);
      __sb.Append(",PlayerSex: ");
      __sb.Append(PlayerSex);
      __sb.Append(",PlayerProfile: ");
      __sb.Append(PlayerProfile== null ? "<null>" : PlayerProfile.ToString());
      __sb.Append(",ResName: ");
      __sb.Append(ResName);
      __sb.Append(",PlayerKingdom: ");
      __sb.Append(PlayerKingdom== null ? "<null>" : PlayerKingdom.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
