/*
 * Carries a hero record of 28 fields, from identifiers and levels to buff lists, a list of DEquip
 * entries and a string-to-int material map, and converts it to and from a Thrift protocol stream.
 * Every property setter raises its flag in __isset. Read walks the stream field by field, storing
 * matches for IDs 1-28 through those setters and skipping anything else. Write sends marked fields
 * in ID order, then a stop marker. Nested DEquip entries are read and written by calling their own
 * Read and Write on the same protocol, so they share one stream position with the hero.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DHero : TBase
  {
    /// <summary>
    /// Backing fields change only through the setters below, which keeps each value in step with
    /// its __isset flag.
    /// </summary>
    private string _id_I;
    private long _mark;
    private string _refId;
    private string _ownerId_K;
    private string _homeId;
    private string _dungeonId;
    private int _level;
    private long _curExp;
    private int _star;
    private int _qhLevel;
    private int _starUpStep;
    private int _stoneSetted;
    private int _suit;
    private int _fightForce;
    private int _activeSkillLv;
    private int _passiveSkillLv;
    /// <summary>
    /// Collection fields start null, and Write omits them until they are set to a non-null
    /// reference.
    /// </summary>
    private List<int> _awakenSkillOpenLv;
    private List<double> _battleBuff;
    private List<int> _elementBuff;
    private List<double> _extendBuff;
    private double _buildingBuff;
    private List<DEquip> _equip;
    /// <summary>
    /// Keys are strings and values ints; Read builds a new Dictionary each time field 23 is
    /// present.
    /// </summary>
    private Dictionary<string, int> _materials;
    private double _remainHpPercent;
    private double _remainMpPercent;
    private bool _tiredState;
    private long _recoverTime;
    private long _tempTime;

    /// <summary>
    /// One flag per field, raised by the setter and never lowered in this class. Write checks these
    /// flags to decide what to send, so a field that was never assigned, neither by code nor by
    /// Read, is omitted.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool refId;
      public bool ownerId_K;
      public bool homeId;
      public bool dungeonId;
      public bool level;
      public bool curExp;
      public bool star;
      public bool qhLevel;
      public bool starUpStep;
      public bool stoneSetted;
      public bool suit;
      public bool fightForce;
      public bool activeSkillLv;
      public bool passiveSkillLv;
      public bool awakenSkillOpenLv;
      public bool battleBuff;
      public bool elementBuff;
      public bool extendBuff;
      public bool buildingBuff;
      public bool equip;
      public bool materials;
      public bool remainHpPercent;
      public bool remainMpPercent;
      public bool tiredState;
      public bool recoverTime;
      public bool tempTime;
    }

    /// <summary>
    /// Each setter stores the value and marks the field, even when the value is null or equals the
    /// current one.
    /// </summary>
    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string RefId { get { return _refId; } set { __isset.refId = true; _refId = value; } }
    public string OwnerId_K { get { return _ownerId_K; } set { __isset.ownerId_K = true; _ownerId_K = value; } }
    public string HomeId { get { return _homeId; } set { __isset.homeId = true; _homeId = value; } }
    public string DungeonId { get { return _dungeonId; } set { __isset.dungeonId = true; _dungeonId = value; } }
    public int Level { get { return _level; } set { __isset.level = true; _level = value; } }
    public long CurExp { get { return _curExp; } set { __isset.curExp = true; _curExp = value; } }
    public int Star { get { return _star; } set { __isset.star = true; _star = value; } }
    public int QhLevel { get { return _qhLevel; } set { __isset.qhLevel = true; _qhLevel = value; } }
    public int StarUpStep { get { return _starUpStep; } set { __isset.starUpStep = true; _starUpStep = value; } }
    public int StoneSetted { get { return _stoneSetted; } set { __isset.stoneSetted = true; _stoneSetted = value; } }
    public int Suit { get { return _suit; } set { __isset.suit = true; _suit = value; } }
    public int FightForce { get { return _fightForce; } set { __isset.fightForce = true; _fightForce = value; } }
    public int ActiveSkillLv { get { return _activeSkillLv; } set { __isset.activeSkillLv = true; _activeSkillLv = value; } }
    public int PassiveSkillLv { get { return _passiveSkillLv; } set { __isset.passiveSkillLv = true; _passiveSkillLv = value; } }
    /// <summary>
    /// List and map properties hand out the stored reference. Changing its contents does not touch
    /// __isset, but Write sends whatever the collection holds at that moment, provided the field is
    /// marked and the reference is non-null.
    /// </summary>
    public List<int> AwakenSkillOpenLv { get { return _awakenSkillOpenLv; } set { __isset.awakenSkillOpenLv = true; _awakenSkillOpenLv = value; } }
    public List<double> BattleBuff { get { return _battleBuff; } set { __isset.battleBuff = true; _battleBuff = value; } }
    public List<int> ElementBuff { get { return _elementBuff; } set { __isset.elementBuff = true; _elementBuff = value; } }
    public List<double> ExtendBuff { get { return _extendBuff; } set { __isset.extendBuff = true; _extendBuff = value; } }
    public double BuildingBuff { get { return _buildingBuff; } set { __isset.buildingBuff = true; _buildingBuff = value; } }
    public List<DEquip> Equip { get { return _equip; } set { __isset.equip = true; _equip = value; } }
    public Dictionary<string, int> Materials { get { return _materials; } set { __isset.materials = true; _materials = value; } }
    public double RemainHpPercent { get { return _remainHpPercent; } set { __isset.remainHpPercent = true; _remainHpPercent = value; } }
    public double RemainMpPercent { get { return _remainMpPercent; } set { __isset.remainMpPercent = true; _remainMpPercent = value; } }
    public bool TiredState { get { return _tiredState; } set { __isset.tiredState = true; _tiredState = value; } }
    public long RecoverTime { get { return _recoverTime; } set { __isset.recoverTime = true; _recoverTime = value; } }
    public long TempTime { get { return _tempTime; } set { __isset.tempTime = true; _tempTime = value; } }

    /// <summary>
    /// Reads until the Stop marker. For each field, the ID picks the target and the wire type must
    /// match the expected one; otherwise the value is skipped with TProtocolUtil.Skip. Unknown IDs
    /// are skipped too. Fields not present keep their existing values, since nothing is cleared
    /// before the loop.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // ReadFieldBegin supplies the ID and type for the switch; ReadFieldEnd after the switch
        // closes the field whether it was stored or skipped.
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
            // Mark is read only as I64; if it arrives as I32, the value is skipped and Mark keeps
            // its prior value.
            if (field.Type == TType.I64) Mark = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) RefId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) OwnerId_K = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.String) HomeId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.String) DungeonId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I32) Level = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            // CurExp is 64-bit while Level and the other counters around it are 32-bit; each case
            // checks its own width.
            if (field.Type == TType.I64) CurExp = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I32) Star = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 10:
            if (field.Type == TType.I32) QhLevel = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 11:
            if (field.Type == TType.I32) StarUpStep = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 12:
            if (field.Type == TType.I32) StoneSetted = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 13:
            if (field.Type == TType.I32) Suit = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 14:
            if (field.Type == TType.I32) FightForce = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 15:
            if (field.Type == TType.I32) ActiveSkillLv = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 16:
            if (field.Type == TType.I32) PassiveSkillLv = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 17:
            // A new list replaces any previous one rather than being appended to. The count from
            // the list header drives the loop: a header of 3 means three ReadI32 calls, so
            // AwakenSkillOpenLv becomes a three-element list. A header of 0 yields an empty,
            // non-null list that is still marked.
            if (field.Type == TType.List) {
              AwakenSkillOpenLv = new List<int>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                int _elem2;
                _elem2 = iprot.ReadI32();
                AwakenSkillOpenLv.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 18:
            if (field.Type == TType.List) {
              // Elements are added to the list already assigned through the setter, so the field
              // is marked before its first element is read.
              BattleBuff = new List<double>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                double _elem5;
                _elem5 = iprot.ReadDouble();
                BattleBuff.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 19:
            // Read with the same count-driven loop as AwakenSkillOpenLv; a header count of 0 still
            // yields an empty, marked list.
            if (field.Type == TType.List) {
              ElementBuff = new List<int>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                int _elem8;
                _elem8 = iprot.ReadI32();
                ElementBuff.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 20:
            if (field.Type == TType.List) {
              ExtendBuff = new List<double>();
              TList _list9 = iprot.ReadListBegin();
              for (int _i10 = 0; _i10 < _list9.Count; ++_i10)
              {
                double _elem11;
                _elem11 = iprot.ReadDouble();
                ExtendBuff.Add(_elem11);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 21:
            // BuildingBuff is a single double, unlike the three buff lists before it, and is taken
            // only when the wire type is Double.
            if (field.Type == TType.Double) BuildingBuff = iprot.ReadDouble();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 22:
            // Each element is a fresh DEquip whose own Read is called on the same protocol, so the
            // next element starts wherever that call leaves the stream.
            if (field.Type == TType.List) {
              Equip = new List<DEquip>();
              TList _list12 = iprot.ReadListBegin();
              for (int _i13 = 0; _i13 < _list12.Count; ++_i13)
              {
                DEquip _elem14;
                _elem14 = new DEquip();
                _elem14.Read(iprot);
                Equip.Add(_elem14);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 23:
            // Map entries are read as a string key, then an int value, with the count taken from
            // the map header. Duplicate keys overwrite rather than throw: if the stream holds a→5
            // then a→7, Materials["a"] ends as 7 and Materials.Count is 1, although the header
            // said 2.
            if (field.Type == TType.Map) {
              Materials = new Dictionary<string, int>();
              TMap _map15 = iprot.ReadMapBegin();
              for (int _i16 = 0; _i16 < _map15.Count; ++_i16)
              {
                string _key17;
                int _val18;
                _key17 = iprot.ReadString();
                _val18 = iprot.ReadI32();
                // Indexer assignment, not Add, is what lets repeated keys pass without an
                // exception.
                Materials[_key17] = _val18;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 24:
            if (field.Type == TType.Double) RemainHpPercent = iprot.ReadDouble();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 25:
            if (field.Type == TType.Double) RemainMpPercent = iprot.ReadDouble();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 26:
            // TiredState is taken only when the wire type is Bool. A read false is a real, marked
            // value, distinct from an unmarked field, which Write omits.
            if (field.Type == TType.Bool) TiredState = iprot.ReadBool();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 27:
            if (field.Type == TType.I64) RecoverTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // The last known ID; anything numbered above 28 falls to the default branch and is
          // skipped.
          case 28:
            if (field.Type == TType.I64) TempTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Skip steps over whole nested lists, maps or structs as well, so an unknown composite
          // field does not derail the fields after it.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits the struct header, then each marked field in ID order 1-28, then a stop marker and the
    /// struct end. Reference-typed fields need both the flag and a non-null value; value-typed ones
    /// need only the flag.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      // Read ignores the name in the struct header, so it matters only to protocols that use it.
      TStruct struc = new TStruct("DHero");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A flagged but null Id_I is skipped entirely, so the reader sees field 1 as absent and
      // keeps whatever it had.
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
      if (RefId != null && __isset.refId) {
        field.Name = "refId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RefId);
        oprot.WriteFieldEnd();
      }
      if (OwnerId_K != null && __isset.ownerId_K) {
        field.Name = "ownerId_K"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(OwnerId_K);
        oprot.WriteFieldEnd();
      }
      if (HomeId != null && __isset.homeId) {
        field.Name = "homeId"; field.Type = TType.String; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(HomeId);
        oprot.WriteFieldEnd();
      }
      if (DungeonId != null && __isset.dungeonId) {
        field.Name = "dungeonId"; field.Type = TType.String; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DungeonId);
        oprot.WriteFieldEnd();
      }
      // Level goes out whenever it is marked: a marked Level of 0 is sent, an unmarked one is not.
      if (__isset.level) {
        field.Name = "level"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.curExp) {
        field.Name = "curExp"; field.Type = TType.I64; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(CurExp);
        oprot.WriteFieldEnd();
      }
      if (__isset.star) {
        field.Name = "star"; field.Type = TType.I32; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Star);
        oprot.WriteFieldEnd();
      }
      if (__isset.qhLevel) {
        field.Name = "qhLevel"; field.Type = TType.I32; field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(QhLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.starUpStep) {
        field.Name = "starUpStep"; field.Type = TType.I32; field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StarUpStep);
        oprot.WriteFieldEnd();
      }
      if (__isset.stoneSetted) {
        field.Name = "stoneSetted"; field.Type = TType.I32; field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StoneSetted);
        oprot.WriteFieldEnd();
      }
      if (__isset.suit) {
        field.Name = "suit"; field.Type = TType.I32; field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Suit);
        oprot.WriteFieldEnd();
      }
      if (__isset.fightForce) {
        field.Name = "fightForce"; field.Type = TType.I32; field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FightForce);
        oprot.WriteFieldEnd();
      }
      if (__isset.activeSkillLv) {
        field.Name = "activeSkillLv"; field.Type = TType.I32; field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ActiveSkillLv);
        oprot.WriteFieldEnd();
      }
      if (__isset.passiveSkillLv) {
        field.Name = "passiveSkillLv"; field.Type = TType.I32; field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PassiveSkillLv);
        oprot.WriteFieldEnd();
      }
      // The list header carries the element type and Count up front, so the number of WriteI32
      // calls must equal Count. The foreach keeps this true by iterating the same list, and
      // changing the list during the loop would make the enumerator throw.
      if (AwakenSkillOpenLv != null && __isset.awakenSkillOpenLv) {
        field.Name = "awakenSkillOpenLv"; field.Type = TType.List; field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.I32, AwakenSkillOpenLv.Count));
        foreach (int _iter19 in AwakenSkillOpenLv)
        {
          oprot.WriteI32(_iter19);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // A marked but empty BattleBuff is still written, as a list header with count 0 and no
      // elements.
      if (BattleBuff != null && __isset.battleBuff) {
        field.Name = "battleBuff"; field.Type = TType.List; field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Double, BattleBuff.Count));
        foreach (double _iter20 in BattleBuff)
        {
          oprot.WriteDouble(_iter20);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ElementBuff != null && __isset.elementBuff) {
        field.Name = "elementBuff"; field.Type = TType.List; field.ID = 19;
        oprot.WriteFieldBegin(field);
        // Elements are written as I32, matching the I32 reads for ID 19.
        oprot.WriteListBegin(new TList(TType.I32, ElementBuff.Count));
        foreach (int _iter21 in ElementBuff)
        {
          oprot.WriteI32(_iter21);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ExtendBuff != null && __isset.extendBuff) {
        field.Name = "extendBuff"; field.Type = TType.List; field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Double, ExtendBuff.Count));
        foreach (double _iter22 in ExtendBuff)
        {
          oprot.WriteDouble(_iter22);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.buildingBuff) {
        field.Name = "buildingBuff"; field.Type = TType.Double; field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(BuildingBuff);
        oprot.WriteFieldEnd();
      }
      if (Equip != null && __isset.equip) {
        field.Name = "equip"; field.Type = TType.List; field.ID = 22;
        oprot.WriteFieldBegin(field);
        // Elements are announced as Struct, and each DEquip writes itself through its own Write on
        // this protocol.
        oprot.WriteListBegin(new TList(TType.Struct, Equip.Count));
        foreach (DEquip _iter23 in Equip)
        {
          _iter23.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // A marked empty map is sent as a header with count 0, which Read turns back into an empty,
      // marked Dictionary.
      if (Materials != null && __isset.materials) {
        field.Name = "materials"; field.Type = TType.Map; field.ID = 23;
        oprot.WriteFieldBegin(field);
        // Pairs are written key then value, matching the order Read expects. Entry order follows
        // the dictionary's enumeration rather than any sorting.
        oprot.WriteMapBegin(new TMap(TType.String, TType.I32, Materials.Count));
        foreach (string _iter24 in Materials.Keys)
        {
          oprot.WriteString(_iter24);
          // Each value is fetched by key inside the loop over Keys; the dictionary must not change
          // during this loop, or enumeration fails.
          oprot.WriteI32(Materials[_iter24]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // RemainHpPercent and RemainMpPercent are sent as stored; this class checks no range on
      // them.
      if (__isset.remainHpPercent) {
        field.Name = "remainHpPercent"; field.Type = TType.Double; field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(RemainHpPercent);
        oprot.WriteFieldEnd();
      }
      if (__isset.remainMpPercent) {
        field.Name = "remainMpPercent"; field.Type = TType.Double; field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(RemainMpPercent);
        oprot.WriteFieldEnd();
      }
      if (__isset.tiredState) {
        field.Name = "tiredState"; field.Type = TType.Bool; field.ID = 26;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(TiredState);
        oprot.WriteFieldEnd();
      }
      // RecoverTime and TempTime are 64-bit values written as I64, matching the type Read checks
      // for IDs 27 and 28.
      if (__isset.recoverTime) {
        field.Name = "recoverTime"; field.Type = TType.I64; field.ID = 27;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RecoverTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.tempTime) {
        field.Name = "tempTime"; field.Type = TType.I64; field.ID = 28;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(TempTime);
        oprot.WriteFieldEnd();
      }
      // Required by Read, whose loop ends only on this Stop marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists all 28 properties in declaration order, regardless of __isset, so unset numbers print
    /// as their defaults, for example "Level: 0".
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DHero(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",RefId: ").Append(RefId);
      __sb.Append(",OwnerId_K: ").Append(OwnerId_K);
      __sb.Append(",HomeId: ").Append(HomeId);
      __sb.Append(",DungeonId: ").Append(DungeonId);
      __sb.Append(",Level: ").Append(Level);
      __sb.Append(",CurExp: ").Append(CurExp);
      __sb.Append(",Star: ").Append(Star);
      __sb.Append(",QhLevel: ").Append(QhLevel);
      __sb.Append(",StarUpStep: ").Append(StarUpStep);
      __sb.Append(",StoneSetted: ").Append(StoneSetted);
      __sb.Append(",Suit: ").Append(Suit);
      __sb.Append(",FightForce: ").Append(FightForce);
      __sb.Append(",ActiveSkillLv: ").Append(ActiveSkillLv);
      __sb.Append(",PassiveSkillLv: ").Append(PassiveSkillLv);
      // StringBuilder.Append(object) calls the collection's ToString, which for List<T> and
      // Dictionary gives the type name, not the elements; a null collection appends nothing.
      __sb.Append(",AwakenSkillOpenLv: ").Append(AwakenSkillOpenLv);
      __sb.Append(",BattleBuff: ").Append(BattleBuff);
      __sb.Append(",ElementBuff: ").Append(ElementBuff);
      __sb.Append(",ExtendBuff: ").Append(ExtendBuff);
      __sb.Append(",BuildingBuff: ").Append(BuildingBuff);
      // Equip prints as the list's type name; DEquip entries are not expanded here.
      __sb.Append(",Equip: ").Append(Equip);
      __sb.Append(",Materials: ").Append(Materials);
      __sb.Append(",RemainHpPercent: ").Append(RemainHpPercent);
      __sb.Append(",RemainMpPercent: ").Append(RemainMpPercent);
      __sb.Append(",TiredState: ").Append(TiredState);
      __sb.Append(",RecoverTime: ").Append(RecoverTime);
      __sb.Append(",TempTime: ").Append(TempTime);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
