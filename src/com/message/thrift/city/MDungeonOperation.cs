/*
 * Holds one message as private fields, each paired with a flag in the public __isset struct, and
 * moves it to and from a Thrift TProtocol stream. Every property setter raises its flag, and Read
 * assigns decoded values through those setters, so a decoded field is also marked as present.
 * Write emits a field only when its flag is raised and, for reference types, when the value is
 * non-null, walking the field ids in ascending order (1–14, then 101–109, then 1000). Read accepts
 * fields in any order, matches them by id and wire type, and skips anything it does not recognize.
 * ToString prints every property whether or not its flag is set.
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
    /// 副本操作
    /// </summary>
  [Serializable]
  public class MDungeonOperation : TBase
  {
    /// <summary>
    /// Backing fields are reached only through the properties, which keep them in step with
    /// __isset; code inside this class that wrote a field directly would leave its flag down, and
    /// Write would then omit it.
    /// </summary>
    private string _dungeonId;
    private int _opType;
    private string _cityId;
    private int _idx;
    private string _refId;
    private bool _useDiamond;
    private string _heroId;
    private int _monsterIdx;
    private List<string> _dungeonIdList;
    private int _pos;
    private List<List<string>> _awardList;
    private List<string> _heroIdList;
    private int _timeType;
    private string _friendId;
    private com.model.thrift.game.DDungeon _resDungeon;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    private com.model.thrift.game.DCity _resCity;
    private List<com.model.thrift.game.DHero> _resHeroList;
    private List<com.model.thrift.game.DDungeon> _resDungeonList;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private com.model.thrift.game.DHero _resHero;
    private bool _friend;
    private com.model.thrift.game.DFriend _resFriend;
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// Presence flags drive Write. The struct is a public mutable value, so a caller can clear a
    /// flag to keep a field off the wire while the property still holds its value.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// All flags start false, so an instance that is written before any property is assigned
    /// produces only the struct header and the stop field.
    /// </summary>
    public MDungeonOperation() {
    }

    public string DungeonId
    {
      get
      {
        return _dungeonId;
      }
      set
      {
        // The flag is raised on every assignment, including null. A null reference field is still
        // not written, because Write also tests for null.
        __isset.dungeonId = true;
        this._dungeonId = value;
      }
    }

    public int OpType
    {
      get
      {
        return _opType;
      }
      set
      {
        // For value-type fields the flag alone decides output, so assigning the default still
        // sends it: OpType = 0 makes Write emit field 2 with value 0, while an untouched OpType
        // emits nothing.
        __isset.opType = true;
        this._opType = value;
      }
    }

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

    public int Idx
    {
      get
      {
        return _idx;
      }
      set
      {
        __isset.idx = true;
        this._idx = value;
      }
    }

    public string RefId
    {
      get
      {
        return _refId;
      }
      set
      {
        __isset.refId = true;
        this._refId = value;
      }
    }

    public bool UseDiamond
    {
      get
      {
        return _useDiamond;
      }
      set
      {
        __isset.useDiamond = true;
        this._useDiamond = value;
      }
    }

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

    public int MonsterIdx
    {
      get
      {
        return _monsterIdx;
      }
      set
      {
        __isset.monsterIdx = true;
        this._monsterIdx = value;
      }
    }

    /// <summary>
    /// The setter stores the caller's list reference. Adding to or removing from it through the
    /// getter changes what Write sends, but never changes the flag.
    /// </summary>
    public List<string> DungeonIdList
    {
      get
      {
        return _dungeonIdList;
      }
      set
      {
        __isset.dungeonIdList = true;
        this._dungeonIdList = value;
      }
    }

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
    /// Each inner list is written as its own nested list of strings. An inner list may be empty,
    /// and the outer list may hold any number of them.
    /// </summary>
    public List<List<string>> AwardList
    {
      get
      {
        return _awardList;
      }
      set
      {
        __isset.awardList = true;
        this._awardList = value;
      }
    }

    public List<string> HeroIdList
    {
      get
      {
        return _heroIdList;
      }
      set
      {
        __isset.heroIdList = true;
        this._heroIdList = value;
      }
    }

    public int TimeType
    {
      get
      {
        return _timeType;
      }
      set
      {
        __isset.timeType = true;
        this._timeType = value;
      }
    }

    public string FriendId
    {
      get
      {
        return _friendId;
      }
      set
      {
        __isset.friendId = true;
        this._friendId = value;
      }
    }

    public com.model.thrift.game.DDungeon ResDungeon
    {
      get
      {
        return _resDungeon;
      }
      set
      {
        __isset.resDungeon = true;
        this._resDungeon = value;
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

    public List<com.model.thrift.game.DDungeon> ResDungeonList
    {
      get
      {
        return _resDungeonList;
      }
      set
      {
        __isset.resDungeonList = true;
        this._resDungeonList = value;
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

    public bool Friend
    {
      get
      {
        return _friend;
      }
      set
      {
        __isset.friend = true;
        this._friend = value;
      }
    }

    public com.model.thrift.game.DFriend ResFriend
    {
      get
      {
        return _resFriend;
      }
      set
      {
        __isset.resFriend = true;
        this._resFriend = value;
      }
    }

    /// <summary>
    /// String keys map to raw byte arrays and are carried under field id 1000, apart from the
    /// numbered fields.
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
    /// There is one flag per property, named after the field it guards. Nothing here clears a flag
    /// except a direct write to the struct.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool dungeonId;
      public bool opType;
      public bool cityId;
      public bool idx;
      public bool refId;
      public bool useDiamond;
      public bool heroId;
      public bool monsterIdx;
      public bool dungeonIdList;
      public bool pos;
      public bool awardList;
      public bool heroIdList;
      public bool timeType;
      public bool friendId;
      public bool resDungeon;
      public bool award;
      public bool resCity;
      public bool resHeroList;
      public bool resDungeonList;
      public bool resPlayerProfile;
      public bool resHero;
      public bool friend;
      public bool resFriend;
      public bool extension;
    }


    /// <summary>
    /// Reads field headers until a Stop field arrives, then closes the struct. A field id that
    /// appears twice is read twice, and the later value replaces the earlier one.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        TField field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Each case checks that the wire type matches the expected one before reading. On a
        // mismatch the payload is skipped, the property keeps its previous value, and its flag is
        // left unchanged.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              DungeonId = iprot.ReadString();
            }
            else { 
              // Skip consumes the payload of the declared type so the next ReadFieldBegin starts
              // at a field boundary; reading with the wrong method here would desynchronize the
              // stream.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              OpType = iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              CityId = iprot.ReadString();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Idx = iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              RefId = iprot.ReadString();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              UseDiamond = iprot.ReadBool();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              HeroId = iprot.ReadString();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              MonsterIdx = iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one, and the element count comes from the list
                // header. With a count of zero the property becomes an empty list that still has
                // its flag set, so Write sends it back as an empty list.
                DungeonIdList = new List<string>();
                TList _list267 = iprot.ReadListBegin();
                for( int _i268 = 0; _i268 < _list267.Count; ++_i268)
                {
                  string _elem269 = null;
                  _elem269 = iprot.ReadString();
                  DungeonIdList.Add(_elem269);
                }
                iprot.ReadListEnd();
              }
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              Pos = iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.List) {
              {
                // Two nested list headers are read: the outer header gives the number of rows, and
                // each row has its own header giving the number of strings in it.
                AwardList = new List<List<string>>();
                TList _list270 = iprot.ReadListBegin();
                for( int _i271 = 0; _i271 < _list270.Count; ++_i271)
                {
                  List<string> _elem272 = new List<string>();
                  {
                    // The row is allocated twice. Only the second allocation is used, so each row
                    // is a fresh list and rows never share storage.
                    _elem272 = new List<string>();
                    TList _list273 = iprot.ReadListBegin();
                    for( int _i274 = 0; _i274 < _list273.Count; ++_i274)
                    {
                      string _elem275 = null;
                      _elem275 = iprot.ReadString();
                      _elem272.Add(_elem275);
                    }
                    iprot.ReadListEnd();
                  }
                  // A row is added only after its inner ReadListEnd, so a row that fails partway
                  // through reading is never appended.
                  AwardList.Add(_elem272);
                }
                iprot.ReadListEnd();
              }
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.List) {
              {
                HeroIdList = new List<string>();
                TList _list276 = iprot.ReadListBegin();
                for( int _i277 = 0; _i277 < _list276.Count; ++_i277)
                {
                  string _elem278 = null;
                  _elem278 = iprot.ReadString();
                  HeroIdList.Add(_elem278);
                }
                iprot.ReadListEnd();
              }
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I32) {
              TimeType = iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.String) {
              FriendId = iprot.ReadString();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // The nested struct reads its own fields up to and including its own Stop, which
              // leaves the stream at this field's end.
              ResDungeon = new com.model.thrift.game.DDungeon();
              ResDungeon.Read(iprot);
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read(iprot);
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.List) {
              {
                ResHeroList = new List<com.model.thrift.game.DHero>();
                TList _list279 = iprot.ReadListBegin();
                for( int _i280 = 0; _i280 < _list279.Count; ++_i280)
                {
                  // Each element is a fresh object that reads itself, and the list header's count
                  // fixes how many elements are read.
                  com.model.thrift.game.DHero _elem281 = new com.model.thrift.game.DHero();
                  _elem281 = new com.model.thrift.game.DHero();
                  _elem281.Read(iprot);
                  ResHeroList.Add(_elem281);
                }
                iprot.ReadListEnd();
              }
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.List) {
              {
                ResDungeonList = new List<com.model.thrift.game.DDungeon>();
                TList _list282 = iprot.ReadListBegin();
                for( int _i283 = 0; _i283 < _list282.Count; ++_i283)
                {
                  com.model.thrift.game.DDungeon _elem284 = new com.model.thrift.game.DDungeon();
                  _elem284 = new com.model.thrift.game.DDungeon();
                  _elem284.Read(iprot);
                  ResDungeonList.Add(_elem284);
                }
                iprot.ReadListEnd();
              }
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.Struct) {
              ResHero = new com.model.thrift.game.DHero();
              ResHero.Read(iprot);
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 108:
            if (field.Type == TType.Bool) {
              Friend = iprot.ReadBool();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 109:
            if (field.Type == TType.Struct) {
              ResFriend = new com.model.thrift.game.DFriend();
              ResFriend.Read(iprot);
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                // The map is rebuilt from scratch. The indexer assignment means a repeated key
                // keeps only its last value, so keys "a" then "a" leave one entry holding the
                // second byte array.
                Extension = new Dictionary<string, byte[]>();
                TMap _map285 = iprot.ReadMapBegin();
                for( int _i286 = 0; _i286 < _map285.Count; ++_i286)
                {
                  string _key287;
                  byte[] _val288;
                  _key287 = iprot.ReadString();
                  _val288 = iprot.ReadBinary();
                  Extension[_key287] = _val288;
                }
                iprot.ReadMapEnd();
              }
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field ids are skipped, so a sender that adds new fields does not break this
          // reader.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs for every field, including matched, mismatched and unknown ones, so
        // protocols that track nesting stay balanced.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Fields are written in ascending id order, with each one guarded by its presence flag. Null
    /// reference values are left out even when flagged.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MDungeonOperation");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field. Name, Type and ID are all reassigned before
      // each WriteFieldBegin, so no value from an earlier field carries over.
      TField field = new TField();
      if (DungeonId != null && __isset.dungeonId) {
        field.Name = "dungeonId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DungeonId);
        oprot.WriteFieldEnd();
      }
      // Value-type fields cannot be null, so only the flag is tested.
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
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
      if (__isset.idx) {
        field.Name = "idx";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Idx);
        oprot.WriteFieldEnd();
      }
      if (RefId != null && __isset.refId) {
        field.Name = "refId";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RefId);
        oprot.WriteFieldEnd();
      }
      if (__isset.useDiamond) {
        field.Name = "useDiamond";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(UseDiamond);
        oprot.WriteFieldEnd();
      }
      if (HeroId != null && __isset.heroId) {
        field.Name = "heroId";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HeroId);
        oprot.WriteFieldEnd();
      }
      if (__isset.monsterIdx) {
        field.Name = "monsterIdx";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MonsterIdx);
        oprot.WriteFieldEnd();
      }
      if (DungeonIdList != null && __isset.dungeonIdList) {
        field.Name = "dungeonIdList";
        field.Type = TType.List;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        {
          // The header count comes from the list's Count at the moment of writing, and the loop
          // must produce exactly that many elements for a reader to stay in step.
          oprot.WriteListBegin(new TList(TType.String, DungeonIdList.Count));
          foreach (string _iter289 in DungeonIdList)
          {
            oprot.WriteString(_iter289);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.pos) {
        field.Name = "pos";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Pos);
        oprot.WriteFieldEnd();
      }
      if (AwardList != null && __isset.awardList) {
        field.Name = "awardList";
        field.Type = TType.List;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        {
          // The outer header declares elements of type List. Each row then gets its own header
          // with its own count, mirroring the nested loop in Read.
          oprot.WriteListBegin(new TList(TType.List, AwardList.Count));
          foreach (List<string> _iter290 in AwardList)
          {
            {
              oprot.WriteListBegin(new TList(TType.String, _iter290.Count));
              foreach (string _iter291 in _iter290)
              {
                oprot.WriteString(_iter291);
              }
              oprot.WriteListEnd();
            }
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (HeroIdList != null && __isset.heroIdList) {
        field.Name = "heroIdList";
        field.Type = TType.List;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, HeroIdList.Count));
          foreach (string _iter292 in HeroIdList)
          {
            oprot.WriteString(_iter292);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.timeType) {
        field.Name = "timeType";
        field.Type = TType.I32;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TimeType);
        oprot.WriteFieldEnd();
      }
      if (FriendId != null && __isset.friendId) {
        field.Name = "friendId";
        field.Type = TType.String;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(FriendId);
        oprot.WriteFieldEnd();
      }
      if (ResDungeon != null && __isset.resDungeon) {
        field.Name = "resDungeon";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResDungeon.Write(oprot);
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
      if (ResCity != null && __isset.resCity) {
        field.Name = "resCity";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResCity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHeroList != null && __isset.resHeroList) {
        field.Name = "resHeroList";
        field.Type = TType.List;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        {
          // Each element writes itself as a complete struct, Stop included, and the element type
          // is declared as Struct in the header.
          oprot.WriteListBegin(new TList(TType.Struct, ResHeroList.Count));
          foreach (com.model.thrift.game.DHero _iter293 in ResHeroList)
          {
            _iter293.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResDungeonList != null && __isset.resDungeonList) {
        field.Name = "resDungeonList";
        field.Type = TType.List;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResDungeonList.Count));
          foreach (com.model.thrift.game.DDungeon _iter294 in ResDungeonList)
          {
            _iter294.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHero != null && __isset.resHero) {
        field.Name = "resHero";
        field.Type = TType.Struct;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        ResHero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.friend) {
        field.Name = "friend";
        field.Type = TType.Bool;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Friend);
        oprot.WriteFieldEnd();
      }
      if (ResFriend != null && __isset.resFriend) {
        field.Name = "resFriend";
        field.Type = TType.Struct;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        ResFriend.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // Values are declared as TType.String but written with WriteBinary. Thrift uses the
          // String wire type for binary data, which matches Read's ReadBinary.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          // The map is iterated by key, and each value is looked up again by that key. Key order
          // follows the dictionary's enumeration and is not fixed.
          foreach (string _iter295 in Extension.Keys)
          {
            oprot.WriteString(_iter295);
            oprot.WriteBinary(Extension[_iter295]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The Stop field ends the struct. It is what ends the loop in Read, so every serialized
      // struct must carry it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Every property is printed whether or not its flag is set, so an unset int shows as 0 and an
    /// unset bool shows as False.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MDungeonOperation(");
      __sb.Append("DungeonId: ");
      __sb.Append(DungeonId);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",Idx: ");
      __sb.Append(Idx);
      __sb.Append(",RefId: ");
      __sb.Append(RefId);
      __sb.Append(",UseDiamond: ");
      __sb.Append(UseDiamond);
      __sb.Append(",HeroId: ");
      __sb.Append(HeroId);
      __sb.Append(",MonsterIdx: ");
      __sb.Append(MonsterIdx);
      __sb.Append(",DungeonIdList: ");
      // Lists and the map are appended as objects, so their own ToString output is shown rather
      // than their elements.
      __sb.Append(DungeonIdList);
      __sb.Append(",Pos: ");
      __sb.Append(Pos);
      __sb.Append(",AwardList: ");
      __sb.Append(AwardList);
      __sb.Append(",HeroIdList: ");
      __sb.Append(HeroIdList);
      __sb.Append(",TimeType: ");
      __sb.Append(TimeType);
      __sb.Append(",FriendId: ");
      __sb.Append(FriendId);
      __sb.Append(",ResDungeon: ");
      // Nested structs print as "<null>" when absent, whereas a null string property appends
      // nothing after its label.
      __sb.Append(ResDungeon == null ? "<null>" : ResDungeon.ToString());
      __sb.Append(",Award: ");
      __sb.Append(Award== null ? "<null>" : Award.ToString());
      __sb.Append(",ResCity: ");
      __sb.Append(ResCity == null ? "<null>" : ResCity.ToString());
      __sb.Append(",ResHeroList: ");
      __sb.Append(ResHeroList);
      __sb.Append(",ResDungeonList: ");
      __sb.Append(ResDungeonList);
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile == null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",ResHero: ");
      __sb.Append(ResHero == null ? "<null>" : ResHero.ToString());
      __sb.Append(",Friend: ");
      __sb.Append(Friend);
      __sb.Append(",ResFriend: ");
      __sb.Append(ResFriend == null ? "<null>" : ResFriend.ToString());
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
