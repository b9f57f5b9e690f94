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
  /// 玩家和玩家相关数据的变化
  /// </summary>
  public static class MPlayerProfileOperationConstants {
    public static int UPDATE = 1;
    public static int UPDATE_POWER = 2;
    public static int FULL_POWER = 3;
    public static int GIVE_MONEY = 4;
    public static int GIVE_DIAMONDS = 5;
    public static int GIVE_FRIEND = 6;
    public static int UPDATE_NEWBRECORD = 7;
    public static int GIVE_POWER = 8;
    public static int RESET_SKILL_POINT = 9;
  }

  #if !SILVERLIGHT
  [Serializable]
  #endif
  public class MPlayerProfileOperation : TBase
  {
    private int _opType;
    private string _playerId;
    private int _newbRecord;
    private int _playerState;
    private List<com.model.thrift.game.DMail> _mailList;
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private com.model.thrift.@global.DGlobalProfile _globalProfile;
    private com.model.thrift.game.DVip _vipData;
    private List<com.model.thrift.game.DChat> _resChatWorldList;
    private List<com.model.thrift.game.DChat> _resChatPlayerList;
    private List<com.model.thrift.game.DChat> _resChatGuildList;
    private Dictionary<string, byte[]> _extension;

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

    public int NewbRecord
    {
      get
      {
        return _newbRecord;
      }
      set
      {
        __isset.newbRecord = true;
        this._newbRecord = value;
      }
    }

    public int PlayerState
    {
      get
      {
        return _playerState;
      }
      set
      {
        __isset.playerState = true;
        this._playerState = value;
      }
    }

    public List<com.model.thrift.game.DMail> MailList
    {
      get
      {
        return _mailList;
      }
      set
      {
        __isset.mailList = true;
        this._mailList = value;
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

    public com.model.thrift.@global.DGlobalProfile GlobalProfile
    {
      get
      {
        return _globalProfile;
      }
      set
      {
        __isset.globalProfile = true;
        this._globalProfile = value;
      }
    }

    public com.model.thrift.game.DVip VipData
    {
      get
      {
        return _vipData;
      }
      set
      {
        __isset.vipData = true;
        this._vipData = value;
      }
    }

    public List<com.model.thrift.game.DChat> ResChatWorldList
    {
      get
      {
        return _resChatWorldList;
      }
      set
      {
        __isset.resChatWorldList = true;
        this._resChatWorldList = value;
      }
    }

    public List<com.model.thrift.game.DChat> ResChatPlayerList
    {
      get
      {
        return _resChatPlayerList;
      }
      set
      {
        __isset.resChatPlayerList = true;
        this._resChatPlayerList = value;
      }
    }

    public List<com.model.thrift.game.DChat> ResChatGuildList
    {
      get
      {
        return _resChatGuildList;
      }
      set
      {
        __isset.resChatGuildList = true;
        this._resChatGuildList = value;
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
      public bool opType;
      public bool playerId;
      public bool newbRecord;
      public bool playerState;
      public bool mailList;
      public bool playerProfile;
      public bool globalProfile;
      public bool vipData;
      public bool resChatWorldList;
      public bool resChatPlayerList;
      public bool resChatGuildList;
      public bool @extension;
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
            if (field.Type == TType.I32) {
              NewbRecord = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              PlayerState = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                MailList = new List<com.model.thrift.game.DMail>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  com.model.thrift.game.DMail _elem2;
                  _elem2 = new com.model.thrift.game.DMail();
                  _elem2.Read(iprot);
                  MailList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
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
            if (field.Type == TType.Struct) {
              GlobalProfile = new com.model.thrift.@global.DGlobalProfile();
              GlobalProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              VipData = new com.model.thrift.game.DVip();
              VipData.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.List) {
              {
                ResChatWorldList = new List<com.model.thrift.game.DChat>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  com.model.thrift.game.DChat _elem5;
                  _elem5 = new com.model.thrift.game.DChat();
                  _elem5.Read(iprot);
                  ResChatWorldList.Add(_elem5);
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
                ResChatPlayerList = new List<com.model.thrift.game.DChat>();
                TList _list6 = iprot.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  com.model.thrift.game.DChat _elem8;
                  _elem8 = new com.model.thrift.game.DChat();
                  _elem8.Read(iprot);
                  ResChatPlayerList.Add(_elem8);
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
                ResChatGuildList = new List<com.model.thrift.game.DChat>();
                TList _list9 = iprot.ReadListBegin();
                for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                {
                  com.model.thrift.game.DChat _elem11;
                  _elem11 = new com.model.thrift.game.DChat();
                  _elem11.Read(iprot);
                  ResChatGuildList.Add(_elem11);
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
                TMap _map12 = iprot.ReadMapBegin();
                for( int _i13 = 0; _i13 < _map12.Count; ++_i13)
                {
                  string _key14;
                  byte[] _val15;
                  _key14 = iprot.ReadString();
                  _val15 = iprot.ReadBinary();
                  Extension[_key14] = _val15;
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
      TStruct struc = new TStruct("MPlayerProfileOperation");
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
      if (__isset.newbRecord) {
        field.Name = "newbRecord";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NewbRecord);
        oprot.WriteFieldEnd();
      }
      if (__isset.playerState) {
        field.Name = "playerState";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PlayerState);
        oprot.WriteFieldEnd();
      }
      if (MailList != null && __isset.mailList) {
        field.Name = "mailList";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, MailList.Count));
          foreach (com.model.thrift.game.DMail _iter16 in MailList)
          {
            _iter16.Write(oprot);
          }
          oprot.WriteListEnd();
        }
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
      if (GlobalProfile != null && __isset.globalProfile) {
        field.Name = "globalProfile";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        GlobalProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (VipData != null && __isset.vipData) {
        field.Name = "vipData";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        VipData.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResChatWorldList != null && __isset.resChatWorldList) {
        field.Name = "resChatWorldList";
        field.Type = TType.List;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResChatWorldList.Count));
          foreach (com.model.thrift.game.DChat _iter17 in ResChatWorldList)
          {
            _iter17.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResChatPlayerList != null && __isset.resChatPlayerList) {
        field.Name = "resChatPlayerList";
        field.Type = TType.List;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResChatPlayerList.Count));
          foreach (com.model.thrift.game.DChat _iter18 in ResChatPlayerList)
          {
            _iter18.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResChatGuildList != null && __isset.resChatGuildList) {
        field.Name = "resChatGuildList";
        field.Type = TType.List;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResChatGuildList.Count));
          foreach (com.model.thrift.game.DChat _iter19 in ResChatGuildList)
          {
            _iter19.Write(oprot);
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
          foreach (string _iter20 in Extension.Keys)
          {
            oprot.WriteString(_iter20);
            oprot.WriteBinary(Extension[_iter20]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MPlayerProfileOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",PlayerId: ");
      __sb.Append(PlayerId);
      __sb.Append(",NewbRecord: ");
      __sb.Append(NewbRecord);
      __sb.Append(",PlayerState: ");
      __sb.Append(PlayerState);
      __sb.Append(",MailList: ");
      __sb.Append(MailList);
      __sb.Append(",PlayerProfile: ");
      __sb.Append(PlayerProfile== null ? "<null>" : PlayerProfile.ToString());
      __sb.Append(",GlobalProfile: ");
      __sb.Append(GlobalProfile== null ? "<null>" : GlobalProfile.ToString());
      __sb.Append(",VipData: ");
      __sb.Append(VipData== null ? "<null>" : VipData.ToString());
      __sb.Append(",ResChatWorldList: ");
      __sb.Append(ResChatWorldList);
      __sb.Append(",ResChatPlayerList: ");
      __sb.Append(ResChatPlayerList);
      __sb.Append(",ResChatGuildList: ");
      __sb.Append(ResChatGuildList);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
