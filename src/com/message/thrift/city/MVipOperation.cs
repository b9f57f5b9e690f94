using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;
using com.model.thrift.game;

namespace com.message.thrift.city
{
  public static class MVipOperationConstants
  {
    public static int BUY_DIAMOND = 1;
    public static int RESET_SKY = 2;
    public static int BUY_KINGDOM = 3;
    public static int BUY_ARENA = 4;
    public static int PAY_SUCCESS = 5;
    public static int PAY_FAILED = 6;
    public static int GENERATE_ORDER = 7;
    public static int PROCESS_ORDER_APPLE = 8;
  }

#if !SILVERLIGHT
  [Serializable]
#endif
  public class MVipOperation : TBase
  {
    private int _opType;
    private string _diamondId;
    private string _cityId;
    private string _appOrderId;
    private string _channelId;
    private List<string> _orderList;
    private List<string> _rawList;
    private DVip _resVipData;
    private DPlayerProfile _resPlayerProfile;
    private List<DLevel> _resLevelList;
    private DKingdom _resKingdom;
    private DArena _resArena;
    private DOrder _resOrder;
    private List<string> _resProductIdList;
    private List<string> _resOrderIdList;
    private Dictionary<string, byte[]> _extension;

    public Isset __isset;
#if !SILVERLIGHT
    [Serializable]
#endif
    public struct Isset {
      public bool opType;
      public bool diamondId;
      public bool cityId;
      public bool appOrderId;
      public bool channelId;
      public bool orderList;
      public bool rawList;
      public bool resVipData;
      public bool resPlayerProfile;
      public bool resLevelList;
      public bool resKingdom;
      public bool resArena;
      public bool resOrder;
      public bool resProductIdList;
      public bool resOrderIdList;
      public bool extension;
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

    public string DiamondId {
      get {
        return _diamondId;
      }
      set {
        __isset.diamondId = true;
        this._diamondId = value;
      }
    }

    public string CityId {
      get {
        return _cityId;
      }
      set {
        __isset.cityId = true;
        this._cityId = value;
      }
    }

    public string AppOrderId {
      get {
        return _appOrderId;
      }
      set {
        __isset.appOrderId = true;
        this._appOrderId = value;
      }
    }

    public string ChannelId {
      get {
        return _channelId;
      }
      set {
        __isset.channelId = true;
        this._channelId = value;
      }
    }

    public List<string> OrderList {
      get {
        return _orderList;
      }
      set {
        __isset.orderList = true;
        this._orderList = value;
      }
    }

    public List<string> RawList {
      get {
        return _rawList;
      }
      set {
        __isset.rawList = true;
        this._rawList = value;
      }
    }

    public DVip ResVipData {
      get {
        return _resVipData;
      }
      set {
        __isset.resVipData = true;
        this._resVipData = value;
      }
    }

    public DPlayerProfile ResPlayerProfile {
      get {
        return _resPlayerProfile;
      }
      set {
        __isset.resPlayerProfile = true;
        this._resPlayerProfile = value;
      }
    }

    public List<DLevel> ResLevelList {
      get {
        return _resLevelList;
      }
      set {
        __isset.resLevelList = true;
        this._resLevelList = value;
      }
    }

    public DKingdom ResKingdom {
      get {
        return _resKingdom;
      }
      set {
        __isset.resKingdom = true;
        this._resKingdom = value;
      }
    }

    public DArena ResArena {
      get {
        return _resArena;
      }
      set {
        __isset.resArena = true;
        this._resArena = value;
      }
    }

    public DOrder ResOrder {
      get {
        return _resOrder;
      }
      set {
        __isset.resOrder = true;
        this._resOrder = value;
      }
    }

    public List<string> ResProductIdList {
      get {
        return _resProductIdList;
      }
      set {
        __isset.resProductIdList = true;
        this._resProductIdList = value;
      }
    }

    public List<string> ResOrderIdList {
      get {
        return _resOrderIdList;
      }
      set {
        __isset.resOrderIdList = true;
        this._resOrderIdList = value;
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
              DiamondId = iprot.ReadString();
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
              AppOrderId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              ChannelId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                OrderList = new List<string>();
                TList _list26 = iprot.ReadListBegin();
                for( int _i27 = 0; _i27 < _list26.Count; ++_i27)
                {
                  string _elem28 = null;
                  _elem28 = iprot.ReadString();
                  OrderList.Add(_elem28);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.List) {
              {
                RawList = new List<string>();
                TList _list29 = iprot.ReadListBegin();
                for( int _i30 = 0; _i30 < _list29.Count; ++_i30)
                {
                  string _elem31 = null;
                  _elem31 = iprot.ReadString();
                  RawList.Add(_elem31);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              ResVipData = new DVip();
              ResVipData.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.List) {
              {
                ResLevelList = new List<DLevel>();
                TList _list32 = iprot.ReadListBegin();
                for( int _i33 = 0; _i33 < _list32.Count; ++_i33)
                {
                  DLevel _elem34 = new DLevel();
                  _elem34 = new DLevel();
                  _elem34.Read(iprot);
                  ResLevelList.Add(_elem34);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.Struct) {
              ResKingdom = new DKingdom();
              ResKingdom.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.Struct) {
              ResArena = new DArena();
              ResArena.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.Struct) {
              ResOrder = new DOrder();
              ResOrder.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.List) {
              {
                ResProductIdList = new List<string>();
                TList _list35 = iprot.ReadListBegin();
                for( int _i36 = 0; _i36 < _list35.Count; ++_i36)
                {
                  string _elem37 = null;
                  _elem37 = iprot.ReadString();
                  ResProductIdList.Add(_elem37);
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
                ResOrderIdList = new List<string>();
                TList _list38 = iprot.ReadListBegin();
                for( int _i39 = 0; _i39 < _list38.Count; ++_i39)
                {
                  string _elem40 = null;
                  _elem40 = iprot.ReadString();
                  ResOrderIdList.Add(_elem40);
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
                TMap _map41 = iprot.ReadMapBegin();
                for( int _i42 = 0; _i42 < _map41.Count; ++_i42)
                {
                  string _key43;
                  byte[] _val44;
                  _key43 = iprot.ReadString();
                  _val44 = iprot.ReadBinary();
                  Extension[_key43] = _val44;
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
      TStruct struc = new TStruct("MVipOperation");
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
      if (DiamondId != null && __isset.diamondId) {
        field.Name = "diamondId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DiamondId);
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
      if (AppOrderId != null && __isset.appOrderId) {
        field.Name = "appOrderId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AppOrderId);
        oprot.WriteFieldEnd();
      }
      if (ChannelId != null && __isset.channelId) {
        field.Name = "channelId";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ChannelId);
        oprot.WriteFieldEnd();
      }
      if (OrderList != null && __isset.orderList) {
        field.Name = "orderList";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, OrderList.Count));
          foreach (string _iter45 in OrderList)
          {
            oprot.WriteString(_iter45);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RawList != null && __isset.rawList) {
        field.Name = "rawList";
        field.Type = TType.List;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, RawList.Count));
          foreach (string _iter46 in RawList)
          {
            oprot.WriteString(_iter46);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResVipData != null && __isset.resVipData) {
        field.Name = "resVipData";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResVipData.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResLevelList != null && __isset.resLevelList) {
        field.Name = "resLevelList";
        field.Type = TType.List;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResLevelList.Count));
          foreach (DLevel _iter47 in ResLevelList)
          {
            _iter47.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResKingdom != null && __isset.resKingdom) {
        field.Name = "resKingdom";
        field.Type = TType.Struct;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        ResKingdom.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResArena != null && __isset.resArena) {
        field.Name = "resArena";
        field.Type = TType.Struct;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        ResArena.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResOrder != null && __isset.resOrder) {
        field.Name = "resOrder";
        field.Type = TType.Struct;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        ResOrder.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResProductIdList != null && __isset.resProductIdList) {
        field.Name = "resProductIdList";
        field.Type = TType.List;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, ResProductIdList.Count));
          foreach (string _iter48 in ResProductIdList)
          {
            oprot.WriteString(_iter48);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResOrderIdList != null && __isset.resOrderIdList) {
        field.Name = "resOrderIdList";
        field.Type = TType.List;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, ResOrderIdList.Count));
          foreach (string _iter49 in ResOrderIdList)
          {
            oprot.WriteString(_iter49);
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
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter50 in Extension.Keys)
          {
            oprot.WriteString(_iter50);
            oprot.WriteBinary(Extension[_iter50]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MVipOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",DiamondId: ");
      __sb.Append(DiamondId);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",AppOrderId: ");
      __sb.Append(AppOrderId);
      __sb.Append(",ChannelId: ");
      __sb.Append(ChannelId);
      __sb.Append(",OrderList: ");
      __sb.Append(OrderList);
      __sb.Append(",RawList: ");
      __sb.Append(RawList);
      __sb.Append(",ResVipData: ");
      __sb.Append(ResVipData== null ? "<null>" : ResVipData.ToString());
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",ResLevelList: ");
      __sb.Append(ResLevelList);
      __sb.Append(",ResKingdom: ");
      __sb.Append(ResKingdom== null ? "<null>" : ResKingdom.ToString());
      __sb.Append(",ResArena: ");
      __sb.Append(ResArena== null ? "<null>" : ResArena.ToString());
      __sb.Append(",ResOrder: ");
      __sb.Append(ResOrder== null ? "<null>" : ResOrder.ToString());
      __sb.Append(",ResProductIdList: ");
      __sb.Append(ResProductIdList);
      __sb.Append(",ResOrderIdList: ");
      __sb.Append(ResOrderIdList);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

}
