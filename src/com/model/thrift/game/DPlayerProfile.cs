/*
 * Carries a player profile as a 33-field Thrift struct and moves it to and from any TProtocol.
 * Every property setter raises a matching flag in __isset. Read fills properties by numeric field
 * ID through those setters. Write sends, in ascending ID order, only flagged fields, and the
 * strings, lists and map must also be non-null. Collections are rebuilt element by element, and
 * DTask and DHero elements are handed to those types' own Read and Write. Flags are only ever
 * raised, so an object reused for several Read calls keeps earlier values for fields a later
 * payload omits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DPlayerProfile : TBase
  {
    private string _id_I;
    private long _mark;
    private string _nickName_K;
    private int _level;
    private long _curExp;
    private int _vipLevel;
    private List<long> _curRes;
    private int _curPower;
    private int _curSkillPoint;
    private int _pvpRes;
    private int _kingdomRes;
    private int _heroRes;
    private int _guildRes;
    private string _guildId;
    private long _registerTime;
    private int _newbRecord;
    private List<string> _battleTeam;
    private List<string> _kingBattleTeam;
    private List<DTask> _taskList;
    private int _dungeonTaskNum;
    private List<string> _levelRecordList;
    private int _diamondHero;
    private int _harvestNum;
    private int _harvestState;
    private List<int> _signInList;
    private int _signInNum;
    private int _haveSignIn;
    private Dictionary<int, int> _sevenDaySignInRecord;
    private int _skyChallengeTimes;
    private List<DHero> _soulBoxHeroList;
    private long _soulBoxTime;
    private bool _buyGrowhPlan;
    private bool _firstCharge;

    /// <summary>
    /// One flag per field, all false on a new object. A setter raises its flag whatever the value,
    /// so assigning 0, false or null still counts as set. Nothing in this class lowers a flag, so
    /// clearing a field means replacing the whole object.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool nickName_K;
      public bool level;
      public bool curExp;
      public bool vipLevel;
      public bool curRes;
      public bool curPower;
      public bool curSkillPoint;
      public bool pvpRes;
      public bool kingdomRes;
      public bool heroRes;
      public bool guildRes;
      public bool guildId;
      public bool registerTime;
      public bool newbRecord;
      public bool battleTeam;
      public bool kingBattleTeam;
      public bool taskList;
      public bool dungeonTaskNum;
      public bool levelRecordList;
      public bool diamondHero;
      public bool harvestNum;
      public bool harvestState;
      public bool signInList;
      public bool signInNum;
      public bool haveSignIn;
      public bool sevenDaySignInRecord;
      public bool skyChallengeTimes;
      public bool soulBoxHeroList;
      public bool soulBoxTime;
      public bool buyGrowhPlan;
      public bool firstCharge;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string NickName_K { get { return _nickName_K; } set { __isset.nickName_K = true; _nickName_K = value; } }
    public int Level { get { return _level; } set { __isset.level = true; _level = value; } }
    public long CurExp { get { return _curExp; } set { __isset.curExp = true; _curExp = value; } }
    public int VipLevel { get { return _vipLevel; } set { __isset.vipLevel = true; _vipLevel = value; } }
    /// <summary>
    /// List properties return the stored list itself. Adding or removing items through it leaves
    /// __isset alone, so a list must be assigned, even an empty one, before Write will send it.
    /// Once assigned, later changes to its contents are picked up at the next Write.
    /// </summary>
    public List<long> CurRes { get { return _curRes; } set { __isset.curRes = true; _curRes = value; } }
    public int CurPower { get { return _curPower; } set { __isset.curPower = true; _curPower = value; } }
    public int CurSkillPoint { get { return _curSkillPoint; } set { __isset.curSkillPoint = true; _curSkillPoint = value; } }
    public int PvpRes { get { return _pvpRes; } set { __isset.pvpRes = true; _pvpRes = value; } }
    public int KingdomRes { get { return _kingdomRes; } set { __isset.kingdomRes = true; _kingdomRes = value; } }
    public int HeroRes { get { return _heroRes; } set { __isset.heroRes = true; _heroRes = value; } }
    public int GuildRes { get { return _guildRes; } set { __isset.guildRes = true; _guildRes = value; } }
    public string GuildId { get { return _guildId; } set { __isset.guildId = true; _guildId = value; } }
    public long RegisterTime { get { return _registerTime; } set { __isset.registerTime = true; _registerTime = value; } }
    public int NewbRecord { get { return _newbRecord; } set { __isset.newbRecord = true; _newbRecord = value; } }
    public List<string> BattleTeam { get { return _battleTeam; } set { __isset.battleTeam = true; _battleTeam = value; } }
    public List<string> KingBattleTeam { get { return _kingBattleTeam; } set { __isset.kingBattleTeam = true; _kingBattleTeam = value; } }
    public List<DTask> TaskList { get { return _taskList; } set { __isset.taskList = true; _taskList = value; } }
    public int DungeonTaskNum { get { return _dungeonTaskNum; } set { __isset.dungeonTaskNum = true; _dungeonTaskNum = value; } }
    public List<string> LevelRecordList { get { return _levelRecordList; } set { __isset.levelRecordList = true; _levelRecordList = value; } }
    public int DiamondHero { get { return _diamondHero; } set { __isset.diamondHero = true; _diamondHero = value; } }
    public int HarvestNum { get { return _harvestNum; } set { __isset.harvestNum = true; _harvestNum = value; } }
    public int HarvestState { get { return _harvestState; } set { __isset.harvestState = true; _harvestState = value; } }
    public List<int> SignInList { get { return _signInList; } set { __isset.signInList = true; _signInList = value; } }
    public int SignInNum { get { return _signInNum; } set { __isset.signInNum = true; _signInNum = value; } }
    public int HaveSignIn { get { return _haveSignIn; } set { __isset.haveSignIn = true; _haveSignIn = value; } }
    /// <summary>
    /// Assigning a dictionary raises its flag. As with the lists, adding entries afterwards changes
    /// what Write sends but not whether the field is considered set.
    /// </summary>
    public Dictionary<int, int> SevenDaySignInRecord { get { return _sevenDaySignInRecord; } set { __isset.sevenDaySignInRecord = true; _sevenDaySignInRecord = value; } }
    public int SkyChallengeTimes { get { return _skyChallengeTimes; } set { __isset.skyChallengeTimes = true; _skyChallengeTimes = value; } }
    public List<DHero> SoulBoxHeroList { get { return _soulBoxHeroList; } set { __isset.soulBoxHeroList = true; _soulBoxHeroList = value; } }
    public long SoulBoxTime { get { return _soulBoxTime; } set { __isset.soulBoxTime = true; _soulBoxTime = value; } }
    /// <summary>
    /// BuyGrowhPlan and FirstCharge are bools. An assigned false is written, while a never-assigned
    /// one is omitted, and the getter returns false in both cases. Only __isset tells them apart.
    /// </summary>
    public bool BuyGrowhPlan { get { return _buyGrowhPlan; } set { __isset.buyGrowhPlan = true; _buyGrowhPlan = value; } }
    public bool FirstCharge { get { return _firstCharge; } set { __isset.firstCharge = true; _firstCharge = value; } }

    /// <summary>
    /// Loops over field headers until Stop and dispatches on the field ID. Fields may arrive in any
    /// order. An unlisted ID, such as 34, is skipped by its wire type, and so is a listed ID whose
    /// wire type differs from the one expected here. In both cases the property and its flag are
    /// left untouched.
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
            if (field.Type == TType.I64) CurExp = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.I32) VipLevel = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            // The list is replaced, not appended to. A new empty list is assigned first, which
            // raises the flag, so a zero-length list on the wire still yields a non-null, empty
            // CurRes. Example: a header count of 3 leads to three ReadI64 calls and a
            // three-element list.
            if (field.Type == TType.List) {
              CurRes = new List<long>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                long _elem2;
                _elem2 = iprot.ReadI64();
                CurRes.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.I32) CurPower = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I32) CurSkillPoint = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 10:
            if (field.Type == TType.I32) PvpRes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 11:
            if (field.Type == TType.I32) KingdomRes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 12:
            if (field.Type == TType.I32) HeroRes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 13:
            if (field.Type == TType.I32) GuildRes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 14:
            if (field.Type == TType.String) GuildId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 15:
            if (field.Type == TType.I64) RegisterTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 16:
            if (field.Type == TType.I32) NewbRecord = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 17:
            if (field.Type == TType.List) {
              // Same replace-then-fill pattern for string elements. A BattleTeam from a previous
              // Read is dropped, not merged.
              BattleTeam = new List<string>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                string _elem5;
                _elem5 = iprot.ReadString();
                BattleTeam.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 18:
            if (field.Type == TType.List) {
              KingBattleTeam = new List<string>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                string _elem8;
                _elem8 = iprot.ReadString();
                KingBattleTeam.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 19:
            if (field.Type == TType.List) {
              // TaskList is replaced by a new list and then filled with nested structs, one per
              // count in the list header.
              TaskList = new List<DTask>();
              TList _list9 = iprot.ReadListBegin();
              for (int _i10 = 0; _i10 < _list9.Count; ++_i10)
              {
                DTask _elem11;
                // Each element is a fresh DTask whose own Read must consume exactly one nested
                // struct. If it consumed more or less, the next element and every later field
                // header would be read from the wrong position.
                _elem11 = new DTask();
                _elem11.Read(iprot);
                TaskList.Add(_elem11);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 20:
            if (field.Type == TType.I32) DungeonTaskNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 21:
            if (field.Type == TType.List) {
              LevelRecordList = new List<string>();
              TList _list12 = iprot.ReadListBegin();
              for (int _i13 = 0; _i13 < _list12.Count; ++_i13)
              {
                string _elem14;
                _elem14 = iprot.ReadString();
                LevelRecordList.Add(_elem14);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 22:
            if (field.Type == TType.I32) DiamondHero = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 23:
            if (field.Type == TType.I32) HarvestNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 24:
            if (field.Type == TType.I32) HarvestState = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 25:
            if (field.Type == TType.List) {
              SignInList = new List<int>();
              TList _list15 = iprot.ReadListBegin();
              for (int _i16 = 0; _i16 < _list15.Count; ++_i16)
              {
                int _elem17;
                _elem17 = iprot.ReadI32();
                SignInList.Add(_elem17);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 26:
            if (field.Type == TType.I32) SignInNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 27:
            if (field.Type == TType.I32) HaveSignIn = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 28:
            // Map entries arrive as alternating I32 key and I32 value. Storing them through the
            // indexer means a repeated key keeps its last value: pairs (3,1) then (3,2) leave a
            // single entry 3→2. The dictionary's Count can therefore end up smaller than the
            // header's count.
            if (field.Type == TType.Map) {
              SevenDaySignInRecord = new Dictionary<int, int>();
              TMap _map18 = iprot.ReadMapBegin();
              for (int _i19 = 0; _i19 < _map18.Count; ++_i19)
              {
                int _key20;
                int _val21;
                _key20 = iprot.ReadI32();
                _val21 = iprot.ReadI32();
                SevenDaySignInRecord[_key20] = _val21;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 29:
            if (field.Type == TType.I32) SkyChallengeTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 30:
            if (field.Type == TType.List) {
              // Same pattern as TaskList, but each element is read by a new DHero's own Read.
              SoulBoxHeroList = new List<DHero>();
              TList _list22 = iprot.ReadListBegin();
              for (int _i23 = 0; _i23 < _list22.Count; ++_i23)
              {
                DHero _elem24;
                _elem24 = new DHero();
                _elem24.Read(iprot);
                SoulBoxHeroList.Add(_elem24);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 31:
            if (field.Type == TType.I64) SoulBoxTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 32:
            // Bool fields are accepted only with the Bool wire type. Any other type, even an
            // integer 0 or 1, is skipped, leaving BuyGrowhPlan unset.
            if (field.Type == TType.Bool) BuyGrowhPlan = iprot.ReadBool();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 33:
            if (field.Type == TType.Bool) FirstCharge = iprot.ReadBool();
            else TProtocolUtil.Skip(iprot, field.Type);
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
    /// Emits set fields in ascending ID order from 1 to 33 and closes with a Stop marker. Scalars
    /// need only their flag. Strings, lists and the map also need a non-null value, so a flagged
    /// null is left out rather than written as empty.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DPlayerProfile");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every header. Each block overwrites Name, Type and ID
      // before WriteFieldBegin, so no value carries over from the previous field.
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
      if (__isset.curExp) {
        field.Name = "curExp"; field.Type = TType.I64; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(CurExp);
        oprot.WriteFieldEnd();
      }
      if (__isset.vipLevel) {
        field.Name = "vipLevel"; field.Type = TType.I32; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VipLevel);
        oprot.WriteFieldEnd();
      }
      if (CurRes != null && __isset.curRes) {
        field.Name = "curRes"; field.Type = TType.List; field.ID = 7;
        oprot.WriteFieldBegin(field);
        // The list header records the element type and a count taken from CurRes.Count before the
        // loop. The list must not change while it is being written. With [10, 20] the output is
        // header (I64, 2) followed by 10 and 20.
        oprot.WriteListBegin(new TList(TType.I64, CurRes.Count));
        foreach (long _iter25 in CurRes)
        {
          oprot.WriteI64(_iter25);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.curPower) {
        field.Name = "curPower"; field.Type = TType.I32; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurPower);
        oprot.WriteFieldEnd();
      }
      if (__isset.curSkillPoint) {
        field.Name = "curSkillPoint"; field.Type = TType.I32; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurSkillPoint);
        oprot.WriteFieldEnd();
      }
      if (__isset.pvpRes) {
        field.Name = "pvpRes"; field.Type = TType.I32; field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PvpRes);
        oprot.WriteFieldEnd();
      }
      if (__isset.kingdomRes) {
        field.Name = "kingdomRes"; field.Type = TType.I32; field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(KingdomRes);
        oprot.WriteFieldEnd();
      }
      if (__isset.heroRes) {
        field.Name = "heroRes"; field.Type = TType.I32; field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HeroRes);
        oprot.WriteFieldEnd();
      }
      if (__isset.guildRes) {
        field.Name = "guildRes"; field.Type = TType.I32; field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GuildRes);
        oprot.WriteFieldEnd();
      }
      if (GuildId != null && __isset.guildId) {
        field.Name = "guildId"; field.Type = TType.String; field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GuildId);
        oprot.WriteFieldEnd();
      }
      if (__isset.registerTime) {
        field.Name = "registerTime"; field.Type = TType.I64; field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RegisterTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.newbRecord) {
        field.Name = "newbRecord"; field.Type = TType.I32; field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NewbRecord);
        oprot.WriteFieldEnd();
      }
      if (BattleTeam != null && __isset.battleTeam) {
        field.Name = "battleTeam"; field.Type = TType.List; field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, BattleTeam.Count));
        foreach (string _iter26 in BattleTeam)
        {
          oprot.WriteString(_iter26);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (KingBattleTeam != null && __isset.kingBattleTeam) {
        field.Name = "kingBattleTeam"; field.Type = TType.List; field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, KingBattleTeam.Count));
        foreach (string _iter27 in KingBattleTeam)
        {
          oprot.WriteString(_iter27);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (TaskList != null && __isset.taskList) {
        field.Name = "taskList"; field.Type = TType.List; field.ID = 19;
        oprot.WriteFieldBegin(field);
        // The header records only Struct and the element count. Each DTask then writes itself, so
        // the element layout is whatever DTask.Write produces.
        oprot.WriteListBegin(new TList(TType.Struct, TaskList.Count));
        foreach (DTask _iter28 in TaskList)
        {
          _iter28.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.dungeonTaskNum) {
        field.Name = "dungeonTaskNum"; field.Type = TType.I32; field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DungeonTaskNum);
        oprot.WriteFieldEnd();
      }
      if (LevelRecordList != null && __isset.levelRecordList) {
        field.Name = "levelRecordList"; field.Type = TType.List; field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, LevelRecordList.Count));
        foreach (string _iter29 in LevelRecordList)
        {
          oprot.WriteString(_iter29);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.diamondHero) {
        field.Name = "diamondHero"; field.Type = TType.I32; field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DiamondHero);
        oprot.WriteFieldEnd();
      }
      if (__isset.harvestNum) {
        field.Name = "harvestNum"; field.Type = TType.I32; field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HarvestNum);
        oprot.WriteFieldEnd();
      }
      if (__isset.harvestState) {
        field.Name = "harvestState"; field.Type = TType.I32; field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HarvestState);
        oprot.WriteFieldEnd();
      }
      if (SignInList != null && __isset.signInList) {
        field.Name = "signInList"; field.Type = TType.List; field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.I32, SignInList.Count));
        foreach (int _iter30 in SignInList)
        {
          oprot.WriteI32(_iter30);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.signInNum) {
        field.Name = "signInNum"; field.Type = TType.I32; field.ID = 26;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SignInNum);
        oprot.WriteFieldEnd();
      }
      if (__isset.haveSignIn) {
        field.Name = "haveSignIn"; field.Type = TType.I32; field.ID = 27;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HaveSignIn);
        oprot.WriteFieldEnd();
      }
      if (SevenDaySignInRecord != null && __isset.sevenDaySignInRecord) {
        field.Name = "sevenDaySignInRecord"; field.Type = TType.Map; field.ID = 28;
        oprot.WriteFieldBegin(field);
        // The map header gives key type, value type and entry count, followed by alternating keys
        // and values. Order follows the dictionary's own key enumeration, which Read does not rely
        // on. Example: {1:5, 2:7} produces header (I32, I32, 2), then 1, 5, 2, 7.
        oprot.WriteMapBegin(new TMap(TType.I32, TType.I32, SevenDaySignInRecord.Count));
        // Each value is fetched by looking its key up again in the dictionary, rather than by
        // enumerating pairs.
        foreach (int _iter31 in SevenDaySignInRecord.Keys)
        {
          oprot.WriteI32(_iter31);
          oprot.WriteI32(SevenDaySignInRecord[_iter31]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.skyChallengeTimes) {
        field.Name = "skyChallengeTimes"; field.Type = TType.I32; field.ID = 29;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SkyChallengeTimes);
        oprot.WriteFieldEnd();
      }
      if (SoulBoxHeroList != null && __isset.soulBoxHeroList) {
        field.Name = "soulBoxHeroList"; field.Type = TType.List; field.ID = 30;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, SoulBoxHeroList.Count));
        // Soul box heroes are written the same way as tasks, each DHero writing its own nested
        // struct.
        foreach (DHero _iter32 in SoulBoxHeroList)
        {
          _iter32.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.soulBoxTime) {
        field.Name = "soulBoxTime"; field.Type = TType.I64; field.ID = 31;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SoulBoxTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.buyGrowhPlan) {
        field.Name = "buyGrowhPlan"; field.Type = TType.Bool; field.ID = 32;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(BuyGrowhPlan);
        oprot.WriteFieldEnd();
      }
      if (__isset.firstCharge) {
        field.Name = "firstCharge"; field.Type = TType.Bool; field.ID = 33;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(FirstCharge);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends Read's loop. Without it, a reader would take the following bytes as
      // another field header.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Scalars print their values. Lists and the dictionary go through Append(object), which prints
    /// the collection's type name rather than its items. A null string or collection appends
    /// nothing, so an unset field and an empty one look alike here.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DPlayerProfile(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",NickName_K: ").Append(NickName_K);
      __sb.Append(",Level: ").Append(Level);
      __sb.Append(",CurExp: ").Append(CurExp);
      __sb.Append(",VipLevel: ").Append(VipLevel);
      __sb.Append(",CurRes: ").Append(CurRes);
      __sb.Append(",CurPower: ").Append(CurPower);
      __sb.Append(",CurSkillPoint: ").Append(CurSkillPoint);
      __sb.Append(",PvpRes: ").Append(PvpRes);
      __sb.Append(",KingdomRes: ").Append(KingdomRes);
      __sb.Append(",HeroRes: ").Append(HeroRes);
      __sb.Append(",GuildRes: ").Append(GuildRes);
      __sb.Append(",GuildId: ").Append(GuildId);
      __sb.Append(",RegisterTime: ").Append(RegisterTime);
      __sb.Append(",NewbRecord: ").Append(NewbRecord);
      __sb.Append(",BattleTeam: ").Append(BattleTeam);
      __sb.Append(",KingBattleTeam: ").Append(KingBattleTeam);
      __sb.Append(",TaskList: ").Append(TaskList);
      __sb.Append(",DungeonTaskNum: ").Append(DungeonTaskNum);
      __sb.Append(",LevelRecordList: ").Append(LevelRecordList);
      __sb.Append(",DiamondHero: ").Append(DiamondHero);
      __sb.Append(",HarvestNum: ").Append(HarvestNum);
      __sb.Append(",HarvestState: ").Append(HarvestState);
      __sb.Append(",SignInList: ").Append(SignInList);
      __sb.Append(",SignInNum: ").Append(SignInNum);
      __sb.Append(",HaveSignIn: ").Append(HaveSignIn);
      __sb.Append(",SevenDaySignInRecord: ").Append(SevenDaySignInRecord);
      __sb.Append(",SkyChallengeTimes: ").Append(SkyChallengeTimes);
      __sb.Append(",SoulBoxHeroList: ").Append(SoulBoxHeroList);
      __sb.Append(",SoulBoxTime: ").Append(SoulBoxTime);
      __sb.Append(",BuyGrowhPlan: ").Append(BuyGrowhPlan);
      __sb.Append(",FirstCharge: ").Append(FirstCharge);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
