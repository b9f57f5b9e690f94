/*
 * Holds one friend entry and moves it to and from a Thrift protocol stream. Besides scalar fields,
 * it holds a nested DKingdom struct, five string lists and a string-to-int map. Every property
 * setter marks its field in __isset. Read decodes fields until the stop marker and stores each
 * through its setter, building fresh collections. Write emits only flagged fields (and, for
 * reference types, only non-null ones) in ascending id order, writing each collection as a header
 * with its element type and count followed by the elements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DFriend : TBase
  {
    private string _id_I;
    private long _mark;
    private string _nickName_K;
    private int _level;
    private int _vipLv;
    private DKingdom _kingdom;
    private long _lastLoginTime;
    private int _heroNum;
    private int _buildingNum;
    private int _expansionNum;
    private bool _canBeAssist;
    /// <summary>
    /// Collection fields stay null until assigned or read. Read replaces them with new instances
    /// rather than adding to existing ones.
    /// </summary>
    private List<string> _levelRecord;
    private List<string> _playerList;
    private List<string> _requestFriendList;
    private List<string> _giveDiamondList;
    private List<string> _getDiamondList;
    private Dictionary<string, int> _judgeFriendBox;

    /// <summary>
    /// Presence flags, one per field. Assigning a collection through its property sets the flag,
    /// but adding items to the list it returns does not change any flag.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool nickName_K;
      public bool level;
      public bool vipLv;
      public bool kingdom;
      public bool lastLoginTime;
      public bool heroNum;
      public bool buildingNum;
      public bool expansionNum;
      public bool canBeAssist;
      public bool levelRecord;
      public bool playerList;
      public bool requestFriendList;
      public bool giveDiamondList;
      public bool getDiamondList;
      public bool judgeFriendBox;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string NickName_K { get { return _nickName_K; } set { __isset.nickName_K = true; _nickName_K = value; } }
    public int Level { get { return _level; } set { __isset.level = true; _level = value; } }
    public int VipLv { get { return _vipLv; } set { __isset.vipLv = true; _vipLv = value; } }
    public DKingdom Kingdom { get { return _kingdom; } set { __isset.kingdom = true; _kingdom = value; } }
    public long LastLoginTime { get { return _lastLoginTime; } set { __isset.lastLoginTime = true; _lastLoginTime = value; } }
    public int HeroNum { get { return _heroNum; } set { __isset.heroNum = true; _heroNum = value; } }
    public int BuildingNum { get { return _buildingNum; } set { __isset.buildingNum = true; _buildingNum = value; } }
    public int ExpansionNum { get { return _expansionNum; } set { __isset.expansionNum = true; _expansionNum = value; } }
    public bool CanBeAssist { get { return _canBeAssist; } set { __isset.canBeAssist = true; _canBeAssist = value; } }
    public List<string> LevelRecord { get { return _levelRecord; } set { __isset.levelRecord = true; _levelRecord = value; } }
    public List<string> PlayerList { get { return _playerList; } set { __isset.playerList = true; _playerList = value; } }
    public List<string> RequestFriendList { get { return _requestFriendList; } set { __isset.requestFriendList = true; _requestFriendList = value; } }
    public List<string> GiveDiamondList { get { return _giveDiamondList; } set { __isset.giveDiamondList = true; _giveDiamondList = value; } }
    public List<string> GetDiamondList { get { return _getDiamondList; } set { __isset.getDiamondList = true; _getDiamondList = value; } }
    public Dictionary<string, int> JudgeFriendBox { get { return _judgeFriendBox; } set { __isset.judgeFriendBox = true; _judgeFriendBox = value; } }

    /// <summary>
    /// Reads tagged fields until the Stop marker, dispatching on ids 1 to 17. A field whose wire
    /// type does not match is skipped whole with TProtocolUtil.Skip, as is any unknown id, so the
    /// stream stays aligned. Fields absent from the input keep this object's earlier values and
    /// flags.
    /// </summary>
    public void Read(TProtocol iprot)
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
            if (field.Type == TType.String) Id_I = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.I64) Mark = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) NickName_K = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) Level = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) VipLv = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            // Hands the same protocol to a fresh DKingdom's Read. That call must consume the whole
            // nested struct, up to its own stop marker, for this loop's ReadFieldEnd and the next
            // ReadFieldBegin to stay in step.
            if (field.Type == TType.Struct) {
              Kingdom = new DKingdom();
              Kingdom.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I64) LastLoginTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.I32) HeroNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I32) BuildingNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 10:
            if (field.Type == TType.I32) ExpansionNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 11:
            if (field.Type == TType.Bool) CanBeAssist = iprot.ReadBool();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Builds a new list from the header's count, reading that many strings in order. For
          // example, a header with count 3 yields three entries. A zero count leaves an empty but
          // flagged list, which Write then sends back as an empty list.
          case 12:
            if (field.Type == TType.List) {
              LevelRecord = new List<string>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                string _elem2;
                _elem2 = iprot.ReadString();
                LevelRecord.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 13:
            // Same pattern as levelRecord for ids 13 to 16. Each case creates its own list, so an
            // earlier list held by this object is replaced, not appended to.
            if (field.Type == TType.List) {
              PlayerList = new List<string>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                string _elem5;
                _elem5 = iprot.ReadString();
                PlayerList.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 14:
            if (field.Type == TType.List) {
              RequestFriendList = new List<string>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                string _elem8;
                _elem8 = iprot.ReadString();
                RequestFriendList.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 15:
            if (field.Type == TType.List) {
              GiveDiamondList = new List<string>();
              TList _list9 = iprot.ReadListBegin();
              for (int _i10 = 0; _i10 < _list9.Count; ++_i10)
              {
                string _elem11;
                _elem11 = iprot.ReadString();
                GiveDiamondList.Add(_elem11);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 16:
            if (field.Type == TType.List) {
              GetDiamondList = new List<string>();
              TList _list12 = iprot.ReadListBegin();
              for (int _i13 = 0; _i13 < _list12.Count; ++_i13)
              {
                string _elem14;
                _elem14 = iprot.ReadString();
                GetDiamondList.Add(_elem14);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 17:
            // Reads count key/value pairs, a string then an I32 each. Assigning through the
            // indexer means a repeated key overwrites: pairs ("a",1) and ("a",2) leave one entry,
            // "a" = 2, although the header said 2.
            if (field.Type == TType.Map) {
              JudgeFriendBox = new Dictionary<string, int>();
              TMap _map15 = iprot.ReadMapBegin();
              for (int _i16 = 0; _i16 < _map15.Count; ++_i16)
              {
                string _key17;
                int _val18;
                _key17 = iprot.ReadString();
                _val18 = iprot.ReadI32();
                JudgeFriendBox[_key17] = _val18;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes present fields in ascending id order (1 to 17), reusing one TField object, and ends
    /// with the stop marker that Read waits for. Collections must not be changed by another thread
    /// while this runs, because foreach throws on modification during enumeration.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DFriend");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (__isset.mark) {
        field.Name = "mark"; field.Type = TType.I64; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Mark);
        oprot.WriteFieldEnd();
      }
      if (NickName_K != null && __isset.nickName_K) {
        field.Name = "nickName_K"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NickName_K);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.vipLv) {
        field.Name = "vipLv"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VipLv);
        oprot.WriteFieldEnd();
      }
      // A non-null Kingdom writes itself between this field's begin and end markers. A flagged but
      // null Kingdom is omitted.
      if (Kingdom != null && __isset.kingdom) {
        field.Name = "kingdom"; field.Type = TType.Struct; field.ID = 6;
        oprot.WriteFieldBegin(field);
        Kingdom.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastLoginTime) {
        field.Name = "lastLoginTime"; field.Type = TType.I64; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastLoginTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.heroNum) {
        field.Name = "heroNum"; field.Type = TType.I32; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HeroNum);
        oprot.WriteFieldEnd();
      }
      if (__isset.buildingNum) {
        field.Name = "buildingNum"; field.Type = TType.I32; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BuildingNum);
        oprot.WriteFieldEnd();
      }
      if (__isset.expansionNum) {
        field.Name = "expansionNum"; field.Type = TType.I32; field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ExpansionNum);
        oprot.WriteFieldEnd();
      }
      // Sent only when flagged, so CanBeAssist = false set explicitly is written, while an unset
      // value is left out.
      if (__isset.canBeAssist) {
        field.Name = "canBeAssist"; field.Type = TType.Bool; field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(CanBeAssist);
        oprot.WriteFieldEnd();
      }
      // The header count is taken from LevelRecord.Count and must equal the number of strings
      // written after it, because Read trusts that count. The other list fields repeat this layout
      // with their own ids.
      if (LevelRecord != null && __isset.levelRecord) {
        field.Name = "levelRecord"; field.Type = TType.List; field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, LevelRecord.Count));
        foreach (string _iter19 in LevelRecord)
        {
          oprot.WriteString(_iter19);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (PlayerList != null && __isset.playerList) {
        field.Name = "playerList"; field.Type = TType.List; field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, PlayerList.Count));
        foreach (string _iter20 in PlayerList)
        {
          oprot.WriteString(_iter20);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (RequestFriendList != null && __isset.requestFriendList) {
        field.Name = "requestFriendList"; field.Type = TType.List; field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, RequestFriendList.Count));
        foreach (string _iter21 in RequestFriendList)
        {
          oprot.WriteString(_iter21);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (GiveDiamondList != null && __isset.giveDiamondList) {
        field.Name = "giveDiamondList"; field.Type = TType.List; field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, GiveDiamondList.Count));
        foreach (string _iter22 in GiveDiamondList)
        {
          oprot.WriteString(_iter22);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (GetDiamondList != null && __isset.getDiamondList) {
        field.Name = "getDiamondList"; field.Type = TType.List; field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, GetDiamondList.Count));
        foreach (string _iter23 in GetDiamondList)
        {
          oprot.WriteString(_iter23);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // Writes the header count from JudgeFriendBox.Count, then each key followed by its value
      // found through the indexer. Entry order follows Dictionary enumeration, which is not fixed,
      // so two writes of equal maps may order pairs differently.
      if (JudgeFriendBox != null && __isset.judgeFriendBox) {
        field.Name = "judgeFriendBox"; field.Type = TType.Map; field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteMapBegin(new TMap(TType.String, TType.I32, JudgeFriendBox.Count));
        foreach (string _iter24 in JudgeFriendBox.Keys)
        {
          oprot.WriteString(_iter24);
          oprot.WriteI32(JudgeFriendBox[_iter24]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whether set or not. Null values append nothing. Lists and the map go
    /// through their ToString, which for List and Dictionary gives the type name rather than the
    /// elements. Kingdom uses its own ToString.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DFriend(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",NickName_K: ").Append(NickName_K);
      __sb.Append(",Level: ").Append(Level);
      __sb.Append(",VipLv: ").Append(VipLv);
      __sb.Append(",Kingdom: ").Append(Kingdom);
      __sb.Append(",LastLoginTime: ").Append(LastLoginTime);
      __sb.Append(",HeroNum: ").Append(HeroNum);
      __sb.Append(",BuildingNum: ").Append(BuildingNum);
      __sb.Append(",ExpansionNum: ").Append(ExpansionNum);
      __sb.Append(",CanBeAssist: ").Append(CanBeAssist);
      __sb.Append(",LevelRecord: ").Append(LevelRecord);
      __sb.Append(",PlayerList: ").Append(PlayerList);
      __sb.Append(",RequestFriendList: ").Append(RequestFriendList);
      __sb.Append(",GiveDiamondList: ").Append(GiveDiamondList);
      __sb.Append(",GetDiamondList: ").Append(GetDiamondList);
      __sb.Append(",JudgeFriendBox: ").Append(JudgeFriendBox);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
