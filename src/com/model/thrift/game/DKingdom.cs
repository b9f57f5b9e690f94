/*
 * Carries a kingdom record of 23 fields, among them string lists, a float list, DEquip and DHero
 * lists, and several counters and times, and converts it to and from a Thrift protocol stream.
 * Setters raise flags in __isset. Read decodes IDs 1-23 through those setters, skipping unknown or
 * mistyped fields until a stop marker, and Write sends marked fields in ID order. Nested DEquip
 * and DHero items are handled by their own Read and Write on the same protocol, so a DHero in
 * PveBattleArray reads its own equipment list in the middle of this stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DKingdom : TBase
  {
    /// <summary>
    /// Backing fields are written only through the setters, keeping each in step with its __isset
    /// flag. List fields start null and are omitted by Write until assigned.
    /// </summary>
    private string _id_I;
    private long _mark;
    private string _name;
    private int _level;
    private int _kingdomImage;
    private List<string> _skillList;
    private List<string> _skillAllList;
    /// <summary>
    /// Held as float in memory but carried on the wire as Double; see Read and Write for ID 8.
    /// </summary>
    private List<float> _buffList;
    private List<DEquip> _equipList;
    private List<double> _kingBattleProperty;
    private int _kingFighting;
    private List<string> _kingFightTeam;
    private int _kingCompetitionNum;
    private long _kingCompetitionTime;
    private int _challengeNum;
    private int _ranking;
    private int _rankState;
    private int _integration;
    private int _dungeonRanking;
    private int _dungeonLayer;
    private int _dungeonDifficulty;
    private long _lastPveTime;
    private List<DHero> _pveBattleArray;

    /// <summary>
    /// One flag per field, raised by its setter and never cleared in this class. Write consults
    /// these flags, so a kingdom read from a stream that lacks a field will not send that field
    /// either, unless code assigns it.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool name;
      public bool level;
      public bool kingdomImage;
      public bool skillList;
      public bool skillAllList;
      public bool buffList;
      public bool equipList;
      public bool kingBattleProperty;
      public bool kingFighting;
      public bool kingFightTeam;
      public bool kingCompetitionNum;
      public bool kingCompetitionTime;
      public bool challengeNum;
      public bool ranking;
      public bool rankState;
      public bool integration;
      public bool dungeonRanking;
      public bool dungeonLayer;
      public bool dungeonDifficulty;
      public bool lastPveTime;
      public bool pveBattleArray;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string Name { get { return _name; } set { __isset.name = true; _name = value; } }
    public int Level { get { return _level; } set { __isset.level = true; _level = value; } }
    public int KingdomImage { get { return _kingdomImage; } set { __isset.kingdomImage = true; _kingdomImage = value; } }
    /// <summary>
    /// Collection getters return the stored reference; adding items to it later changes what Write
    /// sends but not the flags.
    /// </summary>
    public List<string> SkillList { get { return _skillList; } set { __isset.skillList = true; _skillList = value; } }
    public List<string> SkillAllList { get { return _skillAllList; } set { __isset.skillAllList = true; _skillAllList = value; } }
    public List<float> BuffList { get { return _buffList; } set { __isset.buffList = true; _buffList = value; } }
    public List<DEquip> EquipList { get { return _equipList; } set { __isset.equipList = true; _equipList = value; } }
    public List<double> KingBattleProperty { get { return _kingBattleProperty; } set { __isset.kingBattleProperty = true; _kingBattleProperty = value; } }
    public int KingFighting { get { return _kingFighting; } set { __isset.kingFighting = true; _kingFighting = value; } }
    public List<string> KingFightTeam { get { return _kingFightTeam; } set { __isset.kingFightTeam = true; _kingFightTeam = value; } }
    public int KingCompetitionNum { get { return _kingCompetitionNum; } set { __isset.kingCompetitionNum = true; _kingCompetitionNum = value; } }
    public long KingCompetitionTime { get { return _kingCompetitionTime; } set { __isset.kingCompetitionTime = true; _kingCompetitionTime = value; } }
    public int ChallengeNum { get { return _challengeNum; } set { __isset.challengeNum = true; _challengeNum = value; } }
    public int Ranking { get { return _ranking; } set { __isset.ranking = true; _ranking = value; } }
    public int RankState { get { return _rankState; } set { __isset.rankState = true; _rankState = value; } }
    public int Integration { get { return _integration; } set { __isset.integration = true; _integration = value; } }
    public int DungeonRanking { get { return _dungeonRanking; } set { __isset.dungeonRanking = true; _dungeonRanking = value; } }
    public int DungeonLayer { get { return _dungeonLayer; } set { __isset.dungeonLayer = true; _dungeonLayer = value; } }
    public int DungeonDifficulty { get { return _dungeonDifficulty; } set { __isset.dungeonDifficulty = true; _dungeonDifficulty = value; } }
    public long LastPveTime { get { return _lastPveTime; } set { __isset.lastPveTime = true; _lastPveTime = value; } }
    public List<DHero> PveBattleArray { get { return _pveBattleArray; } set { __isset.pveBattleArray = true; _pveBattleArray = value; } }

    /// <summary>
    /// Loops until Stop. A field is stored only when its ID is 1-23 and its wire type matches;
    /// otherwise Skip steps over it, nested contents included. Nothing is cleared beforehand, so
    /// reading into a used instance keeps any field the stream omits.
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
            if (field.Type == TType.String) Name = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) Level = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) KingdomImage = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            // Each list field gets a new list, replacing any earlier one. The header count sets
            // the number of ReadString calls; for example, a count of 2 yields a two-element
            // SkillList.
            if (field.Type == TType.List) {
              SkillList = new List<string>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                string _elem2;
                _elem2 = iprot.ReadString();
                SkillList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            // SkillAllList follows the same pattern as SkillList, as its own field 7.
            if (field.Type == TType.List) {
              SkillAllList = new List<string>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                string _elem5;
                _elem5 = iprot.ReadString();
                SkillAllList.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            // Field 8 arrives as a list of doubles but is kept as floats. Each value is narrowed
            // on the way in, so 0.1 is stored as the float nearest to it, and values beyond float
            // range become infinity.
            if (field.Type == TType.List) {
              BuffList = new List<float>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                float _elem8;
                // This cast from ReadDouble to float is where precision is lost; a value such as
                // 1.23456789 keeps only about seven significant digits.
                _elem8 = (float)iprot.ReadDouble();
                BuffList.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            // Each DEquip reads its own struct from the shared protocol; the next element starts
            // where that call stops.
            if (field.Type == TType.List) {
              EquipList = new List<DEquip>();
              TList _list9 = iprot.ReadListBegin();
              for (int _i10 = 0; _i10 < _list9.Count; ++_i10)
              {
                DEquip _elem11;
                _elem11 = new DEquip();
                _elem11.Read(iprot);
                EquipList.Add(_elem11);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 10:
            if (field.Type == TType.List) {
              KingBattleProperty = new List<double>();
              // KingBattleProperty keeps full double precision, unlike BuffList, because it is
              // read and stored as double.
              TList _list12 = iprot.ReadListBegin();
              for (int _i13 = 0; _i13 < _list12.Count; ++_i13)
              {
                double _elem14;
                _elem14 = iprot.ReadDouble();
                KingBattleProperty.Add(_elem14);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 11:
            // KingFighting is a single int, unlike its neighbours KingBattleProperty and
            // KingFightTeam, which are lists.
            if (field.Type == TType.I32) KingFighting = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 12:
            if (field.Type == TType.List) {
              // KingFightTeam is another string list; an empty header gives an empty but marked
              // list.
              KingFightTeam = new List<string>();
              TList _list15 = iprot.ReadListBegin();
              for (int _i16 = 0; _i16 < _list15.Count; ++_i16)
              {
                string _elem17;
                _elem17 = iprot.ReadString();
                KingFightTeam.Add(_elem17);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 13:
            if (field.Type == TType.I32) KingCompetitionNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // KingCompetitionTime and LastPveTime are the only 64-bit values besides Mark, and each
          // is read only when the wire type is I64.
          case 14:
            if (field.Type == TType.I64) KingCompetitionTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 15:
            if (field.Type == TType.I32) ChallengeNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Ranking, RankState, Integration and the dungeon counters are all plain I32 fields with
          // the same read-or-skip rule.
          case 16:
            if (field.Type == TType.I32) Ranking = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 17:
            if (field.Type == TType.I32) RankState = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 18:
            if (field.Type == TType.I32) Integration = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 19:
            if (field.Type == TType.I32) DungeonRanking = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 20:
            if (field.Type == TType.I32) DungeonLayer = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 21:
            if (field.Type == TType.I32) DungeonDifficulty = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 22:
            // LastPveTime is taken only as I64; any other wire type is skipped and the old value
            // stays.
            if (field.Type == TType.I64) LastPveTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 23:
            // Each element is a full DHero decoded by DHero.Read. That call loops until its own
            // stop marker and reads the hero's Equip list before the next hero begins.
            if (field.Type == TType.List) {
              PveBattleArray = new List<DHero>();
              TList _list18 = iprot.ReadListBegin();
              for (int _i19 = 0; _i19 < _list18.Count; ++_i19)
              {
                DHero _elem20;
                _elem20 = new DHero();
                _elem20.Read(iprot);
                PveBattleArray.Add(_elem20);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // IDs above 23 or below 1 land here and are skipped.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the struct header, each marked field in ID order 1-23, then the stop marker and
    /// struct end. Reference fields also need a non-null value; numeric ones go out whenever
    /// marked, zero included.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      // Read ignores the struct header's name, so it matters only to protocols that use it.
      TStruct struc = new TStruct("DKingdom");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A marked null Id_I is simply omitted, leaving the reader's field 1 untouched.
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
      if (Name != null && __isset.name) {
        field.Name = "name"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.kingdomImage) {
        field.Name = "kingdomImage"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(KingdomImage);
        oprot.WriteFieldEnd();
      }
      // A marked empty list is still written, as a header with count 0, so the reader gets an
      // empty marked list rather than null.
      if (SkillList != null && __isset.skillList) {
        field.Name = "skillList"; field.Type = TType.List; field.ID = 6;
        oprot.WriteFieldBegin(field);
        // The header states the element type and count before the elements, so the foreach over
        // the same list must write exactly Count strings. Editing SkillList during the loop would
        // make the enumerator throw.
        oprot.WriteListBegin(new TList(TType.String, SkillList.Count));
        foreach (string _iter21 in SkillList)
        {
          oprot.WriteString(_iter21);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (SkillAllList != null && __isset.skillAllList) {
        field.Name = "skillAllList"; field.Type = TType.List; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, SkillAllList.Count));
        foreach (string _iter22 in SkillAllList)
        {
          oprot.WriteString(_iter22);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (BuffList != null && __isset.buffList) {
        field.Name = "buffList"; field.Type = TType.List; field.ID = 8;
        oprot.WriteFieldBegin(field);
        // Floats are widened to double for WriteDouble, so the wire carries the float's exact
        // value. For example, 0.1f goes out as about 0.10000000149, not 0.1, and reading it back
        // narrows it to the same float.
        oprot.WriteListBegin(new TList(TType.Double, BuffList.Count));
        foreach (float _iter23 in BuffList)
        {
          oprot.WriteDouble(_iter23);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (EquipList != null && __isset.equipList) {
        field.Name = "equipList"; field.Type = TType.List; field.ID = 9;
        oprot.WriteFieldBegin(field);
        // Elements are announced as Struct, and each DEquip writes itself through its own Write.
        oprot.WriteListBegin(new TList(TType.Struct, EquipList.Count));
        foreach (DEquip _iter24 in EquipList)
        {
          _iter24.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // Doubles are written as they are, so KingBattleProperty round-trips without the narrowing
      // that BuffList has.
      if (KingBattleProperty != null && __isset.kingBattleProperty) {
        field.Name = "kingBattleProperty"; field.Type = TType.List; field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Double, KingBattleProperty.Count));
        foreach (double _iter25 in KingBattleProperty)
        {
          oprot.WriteDouble(_iter25);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // KingFighting, like the other ints, is sent whenever marked: a marked 0 appears on the
      // wire, an unmarked field does not.
      if (__isset.kingFighting) {
        field.Name = "kingFighting"; field.Type = TType.I32; field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(KingFighting);
        oprot.WriteFieldEnd();
      }
      if (KingFightTeam != null && __isset.kingFightTeam) {
        field.Name = "kingFightTeam"; field.Type = TType.List; field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, KingFightTeam.Count));
        foreach (string _iter26 in KingFightTeam)
        {
          oprot.WriteString(_iter26);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.kingCompetitionNum) {
        field.Name = "kingCompetitionNum"; field.Type = TType.I32; field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(KingCompetitionNum);
        oprot.WriteFieldEnd();
      }
      // Times are written as I64, matching the check in Read for ID 14.
      if (__isset.kingCompetitionTime) {
        field.Name = "kingCompetitionTime"; field.Type = TType.I64; field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(KingCompetitionTime);
        oprot.WriteFieldEnd();
      }
      // ChallengeNum and the counters after it are written in the same pattern, in ID order 15 to
      // 21.
      if (__isset.challengeNum) {
        field.Name = "challengeNum"; field.Type = TType.I32; field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ChallengeNum);
        oprot.WriteFieldEnd();
      }
      if (__isset.ranking) {
        field.Name = "ranking"; field.Type = TType.I32; field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ranking);
        oprot.WriteFieldEnd();
      }
      if (__isset.rankState) {
        field.Name = "rankState"; field.Type = TType.I32; field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RankState);
        oprot.WriteFieldEnd();
      }
      if (__isset.integration) {
        field.Name = "integration"; field.Type = TType.I32; field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Integration);
        oprot.WriteFieldEnd();
      }
      if (__isset.dungeonRanking) {
        field.Name = "dungeonRanking"; field.Type = TType.I32; field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DungeonRanking);
        oprot.WriteFieldEnd();
      }
      if (__isset.dungeonLayer) {
        field.Name = "dungeonLayer"; field.Type = TType.I32; field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DungeonLayer);
        oprot.WriteFieldEnd();
      }
      if (__isset.dungeonDifficulty) {
        field.Name = "dungeonDifficulty"; field.Type = TType.I32; field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DungeonDifficulty);
        oprot.WriteFieldEnd();
      }
      // LastPveTime goes out as I64 whenever marked, 0 included.
      if (__isset.lastPveTime) {
        field.Name = "lastPveTime"; field.Type = TType.I64; field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastPveTime);
        oprot.WriteFieldEnd();
      }
      // A null or unmarked PveBattleArray is omitted; an empty one sends a Struct list header with
      // count 0.
      if (PveBattleArray != null && __isset.pveBattleArray) {
        field.Name = "pveBattleArray"; field.Type = TType.List; field.ID = 23;
        oprot.WriteFieldBegin(field);
        // Each DHero writes its own marked fields and stop marker inside this list, so each hero's
        // own __isset flags decide what it carries.
        oprot.WriteListBegin(new TList(TType.Struct, PveBattleArray.Count));
        foreach (DHero _iter27 in PveBattleArray)
        {
          _iter27.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // Required by Read, whose loop ends only on this marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints all 23 properties whether marked or not; unset numbers show their defaults, and null
    /// strings or lists append nothing.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DKingdom(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",Name: ").Append(Name);
      __sb.Append(",Level: ").Append(Level);
      __sb.Append(",KingdomImage: ").Append(KingdomImage);
      // Collections go through Append(object), which prints List<T>'s ToString, the type name, not
      // the elements.
      __sb.Append(",SkillList: ").Append(SkillList);
      __sb.Append(",SkillAllList: ").Append(SkillAllList);
      __sb.Append(",BuffList: ").Append(BuffList);
      __sb.Append(",EquipList: ").Append(EquipList);
      __sb.Append(",KingBattleProperty: ").Append(KingBattleProperty);
      __sb.Append(",KingFighting: ").Append(KingFighting);
      __sb.Append(",KingFightTeam: ").Append(KingFightTeam);
      __sb.Append(",KingCompetitionNum: ").Append(KingCompetitionNum);
      __sb.Append(",KingCompetitionTime: ").Append(KingCompetitionTime);
      __sb.Append(",ChallengeNum: ").Append(ChallengeNum);
      __sb.Append(",Ranking: ").Append(Ranking);
      __sb.Append(",RankState: ").Append(RankState);
      __sb.Append(",Integration: ").Append(Integration);
      __sb.Append(",DungeonRanking: ").Append(DungeonRanking);
      __sb.Append(",DungeonLayer: ").Append(DungeonLayer);
      __sb.Append(",DungeonDifficulty: ").Append(DungeonDifficulty);
      __sb.Append(",LastPveTime: ").Append(LastPveTime);
      // PveBattleArray likewise prints its type name; the heroes' own ToString output is not
      // included.
      __sb.Append(",PveBattleArray: ").Append(PveBattleArray);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
