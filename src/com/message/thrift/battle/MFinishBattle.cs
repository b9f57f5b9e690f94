/*
 * Holds one battle-result message and moves it to and from a Thrift protocol. Scalar fields use
 * IDs 1 to 6, three string-to-double maps use 7 to 9, nested structs and struct lists use 101 to
 * 107, and a string-to-bytes map uses 1000. Each property setter raises its flag in __isset and
 * Read assigns through those setters. Write emits only flagged fields, in ascending ID order,
 * skipping null references. Nothing is reset before Read, so a reused object keeps fields the new
 * input lacks, and maps and lists are rebuilt rather than merged whenever their field arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.battle
{
  [Serializable]
  public class MFinishBattle : TBase
  {
    private int _opType;
    private string _levelId;
    private string _cityId;
    /// <summary>
    /// StartTime and EndTime are plain longs with no unit or ordering enforced here; Write sends
    /// whatever values were set.
    /// </summary>
    private long _startTime;
    private long _endTime;
    /// <summary>
    /// Star is an int with no range check on read or write.
    /// </summary>
    private int _star;
    /// <summary>
    /// Keyed by string with one double per key. On the wire this is a Map of String to Double under
    /// ID 7, and the next two maps follow the same shape under IDs 8 and 9.
    /// </summary>
    private Dictionary<string, double> _teamHpMap;
    private Dictionary<string, double> _teamMpMap;
    private Dictionary<string, double> _monsterHpMap;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    private com.model.thrift.game.DCity _cityProfile;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private com.model.thrift.game.DSkyland _resSkyLevel;
    /// <summary>
    /// Struct lists under IDs 105 and 106; each element serialises itself through its own Read and
    /// Write.
    /// </summary>
    private List<com.model.thrift.game.DHero> _resHeroList;
    private List<com.model.thrift.game.DLevel> _resLevelList;
    private com.model.thrift.game.DDungeon _resDungeon;
    /// <summary>
    /// Raw byte values keyed by string under ID 1000, read with ReadBinary and written with
    /// WriteBinary.
    /// </summary>
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// One flag per field, raised by the setters and never lowered here. Because this is a public
    /// struct field, a flag can be cleared directly to suppress a field in Write.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool levelId;
      public bool cityId;
      public bool startTime;
      public bool endTime;
      public bool star;
      public bool teamHpMap;
      public bool teamMpMap;
      public bool monsterHpMap;
      public bool award;
      public bool cityProfile;
      public bool resPlayerProfile;
      public bool resSkyLevel;
      public bool resHeroList;
      public bool resLevelList;
      public bool resDungeon;
      public bool extension;
    }

    /// <summary>
    /// Each setter raises the flag before storing, so even assigning the current value marks the
    /// field present.
    /// </summary>
    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    public string LevelId { get { return _levelId; } set { __isset.levelId = true; _levelId = value; } }
    public string CityId { get { return _cityId; } set { __isset.cityId = true; _cityId = value; } }
    public long StartTime { get { return _startTime; } set { __isset.startTime = true; _startTime = value; } }
    public long EndTime { get { return _endTime; } set { __isset.endTime = true; _endTime = value; } }
    public int Star { get { return _star; } set { __isset.star = true; _star = value; } }
    public Dictionary<string, double> TeamHpMap { get { return _teamHpMap; } set { __isset.teamHpMap = true; _teamHpMap = value; } }
    public Dictionary<string, double> TeamMpMap { get { return _teamMpMap; } set { __isset.teamMpMap = true; _teamMpMap = value; } }
    /// <summary>
    /// Setting any reference property to null still raises its flag, yet Write omits it because it
    /// also checks for null.
    /// </summary>
    public Dictionary<string, double> MonsterHpMap { get { return _monsterHpMap; } set { __isset.monsterHpMap = true; _monsterHpMap = value; } }
    public com.fennodex.framework.message.common.AwardWrapper Award { get { return _award; } set { __isset.award = true; _award = value; } }
    public com.model.thrift.game.DCity CityProfile { get { return _cityProfile; } set { __isset.cityProfile = true; _cityProfile = value; } }
    public com.model.thrift.game.DPlayerProfile ResPlayerProfile { get { return _resPlayerProfile; } set { __isset.resPlayerProfile = true; _resPlayerProfile = value; } }
    public com.model.thrift.game.DSkyland ResSkyLevel { get { return _resSkyLevel; } set { __isset.resSkyLevel = true; _resSkyLevel = value; } }
    public List<com.model.thrift.game.DHero> ResHeroList { get { return _resHeroList; } set { __isset.resHeroList = true; _resHeroList = value; } }
    public List<com.model.thrift.game.DLevel> ResLevelList { get { return _resLevelList; } set { __isset.resLevelList = true; _resLevelList = value; } }
    public com.model.thrift.game.DDungeon ResDungeon { get { return _resDungeon; } set { __isset.resDungeon = true; _resDungeon = value; } }
    public Dictionary<string, byte[]> Extension { get { return _extension; } set { __isset.extension = true; _extension = value; } }

    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // A Stop field is the only exit from this loop.
        if (field.Type == TType.Stop) {
          break;
        }
        // Each known ID first checks the wire type. A mismatch is skipped just like an unknown ID,
        // leaving the property and its flag unchanged.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) OpType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) LevelId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) CityId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            // IDs 4 and 5 must arrive as I64 and ID 6 as I32; any other type is skipped.
            if (field.Type == TType.I64) StartTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I64) EndTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.I32) Star = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.Map) {
              // The map is replaced, not merged, each time field 7 arrives. Keys go in through the
              // indexer, so a duplicate key overwrites: entries (a, 1.0) then (a, 2.0) leave one
              // entry a = 2.0 and a Count of 1, though the header said 2.
              TeamHpMap = new Dictionary<string, double>();
              TMap _map0 = iprot.ReadMapBegin();
              // The loop bound is the entry count from the map header. Each pass reads one string
              // key and then one double value, in that order.
              for (int _i1 = 0; _i1 < _map0.Count; ++_i1)
              {
                string _key2;
                double _val3;
                _key2 = iprot.ReadString();
                _val3 = iprot.ReadDouble();
                TeamHpMap[_key2] = _val3;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.Map) {
              TeamMpMap = new Dictionary<string, double>();
              TMap _map4 = iprot.ReadMapBegin();
              for (int _i5 = 0; _i5 < _map4.Count; ++_i5)
              {
                string _key6;
                double _val7;
                _key6 = iprot.ReadString();
                _val7 = iprot.ReadDouble();
                TeamMpMap[_key6] = _val7;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.Map) {
              MonsterHpMap = new Dictionary<string, double>();
              TMap _map8 = iprot.ReadMapBegin();
              for (int _i9 = 0; _i9 < _map8.Count; ++_i9)
              {
                string _key10;
                double _val11;
                _key10 = iprot.ReadString();
                _val11 = iprot.ReadDouble();
                MonsterHpMap[_key10] = _val11;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // The wrapper's own Read consumes the nested struct through its Stop marker, leaving
              // the stream at this struct's next field header.
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.Struct) {
              CityProfile = new com.model.thrift.game.DCity();
              CityProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 103:
            if (field.Type == TType.Struct) {
              // ResPlayerProfile is replaced by a fresh instance, never filled in place, so
              // references held elsewhere to the old profile keep the old data.
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 104:
            if (field.Type == TType.Struct) {
              ResSkyLevel = new com.model.thrift.game.DSkyland();
              ResSkyLevel.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 105:
            if (field.Type == TType.List) {
              // A struct list: each element is a fresh DHero read in wire order, so the list order
              // matches the sender's.
              ResHeroList = new List<com.model.thrift.game.DHero>();
              TList _list12 = iprot.ReadListBegin();
              for (int _i13 = 0; _i13 < _list12.Count; ++_i13)
              {
                com.model.thrift.game.DHero _elem14;
                _elem14 = new com.model.thrift.game.DHero();
                _elem14.Read(iprot);
                ResHeroList.Add(_elem14);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 106:
            if (field.Type == TType.List) {
              ResLevelList = new List<com.model.thrift.game.DLevel>();
              TList _list15 = iprot.ReadListBegin();
              for (int _i16 = 0; _i16 < _list15.Count; ++_i16)
              {
                com.model.thrift.game.DLevel _elem17;
                _elem17 = new com.model.thrift.game.DLevel();
                _elem17.Read(iprot);
                ResLevelList.Add(_elem17);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 107:
            if (field.Type == TType.Struct) {
              ResDungeon = new com.model.thrift.game.DDungeon();
              ResDungeon.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 1000:
            if (field.Type == TType.Map) {
              // Values come back as byte arrays via ReadBinary, and later duplicate keys overwrite
              // earlier ones as in the double maps.
              Extension = new Dictionary<string, byte[]>();
              TMap _map18 = iprot.ReadMapBegin();
              for (int _i19 = 0; _i19 < _map18.Count; ++_i19)
              {
                string _key20;
                byte[] _val21;
                _key20 = iprot.ReadString();
                _val21 = iprot.ReadBinary();
                Extension[_key20] = _val21;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          default:
            // Unknown IDs are skipped in full, so input from a sender with extra fields still
            // parses.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, recognised or skipped, so each field's begin and end stay
        // paired.
        iprot.ReadFieldEnd();
      }
      // Reached only after the Stop field; it closes the struct opened by ReadStructBegin.
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MFinishBattle");
      oprot.WriteStructBegin(struc);
      // A single TField is reused; each block overwrites its name, type and ID before writing the
      // header.
      TField field = new TField();
      if (__isset.opType) {
        field.Name = "opType"; field.Type = TType.I32; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (LevelId != null && __isset.levelId) {
        field.Name = "levelId"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(LevelId);
        oprot.WriteFieldEnd();
      }
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      // Value-type fields depend only on the flag. A StartTime never assigned is omitted, while a
      // StartTime set to 0 goes out as 0, and the reader tells these two cases apart through its
      // own flag.
      if (__isset.startTime) {
        field.Name = "startTime"; field.Type = TType.I64; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(StartTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.endTime) {
        field.Name = "endTime"; field.Type = TType.I64; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(EndTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.star) {
        field.Name = "star"; field.Type = TType.I32; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Star);
        oprot.WriteFieldEnd();
      }
      // A map is written only when it is non-null and flagged; an empty map still goes out with a
      // count of 0.
      if (TeamHpMap != null && __isset.teamHpMap) {
        field.Name = "teamHpMap"; field.Type = TType.Map; field.ID = 7;
        oprot.WriteFieldBegin(field);
        // The header records key type, value type and Count. The map must stay unchanged until the
        // loop ends, since changing a Dictionary during enumeration throws.
        oprot.WriteMapBegin(new TMap(TType.String, TType.Double, TeamHpMap.Count));
        // Entries go out in the dictionary's enumeration order, each key followed by a second
        // lookup for its value.
        foreach (string _iter22 in TeamHpMap.Keys)
        {
          oprot.WriteString(_iter22);
          oprot.WriteDouble(TeamHpMap[_iter22]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (TeamMpMap != null && __isset.teamMpMap) {
        field.Name = "teamMpMap"; field.Type = TType.Map; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteMapBegin(new TMap(TType.String, TType.Double, TeamMpMap.Count));
        foreach (string _iter23 in TeamMpMap.Keys)
        {
          oprot.WriteString(_iter23);
          oprot.WriteDouble(TeamMpMap[_iter23]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (MonsterHpMap != null && __isset.monsterHpMap) {
        field.Name = "monsterHpMap"; field.Type = TType.Map; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteMapBegin(new TMap(TType.String, TType.Double, MonsterHpMap.Count));
        foreach (string _iter24 in MonsterHpMap.Keys)
        {
          oprot.WriteString(_iter24);
          oprot.WriteDouble(MonsterHpMap[_iter24]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // Each nested struct writes its own fields and Stop marker between this field's begin and
      // end calls.
      if (Award != null && __isset.award) {
        field.Name = "award"; field.Type = TType.Struct; field.ID = 101;
        oprot.WriteFieldBegin(field);
        Award.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (CityProfile != null && __isset.cityProfile) {
        field.Name = "cityProfile"; field.Type = TType.Struct; field.ID = 102;
        oprot.WriteFieldBegin(field);
        CityProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile"; field.Type = TType.Struct; field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResSkyLevel != null && __isset.resSkyLevel) {
        field.Name = "resSkyLevel"; field.Type = TType.Struct; field.ID = 104;
        oprot.WriteFieldBegin(field);
        ResSkyLevel.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHeroList != null && __isset.resHeroList) {
        field.Name = "resHeroList"; field.Type = TType.List; field.ID = 105;
        oprot.WriteFieldBegin(field);
        // Elements are written as consecutive structs in list order, each ending with its own Stop
        // marker.
        oprot.WriteListBegin(new TList(TType.Struct, ResHeroList.Count));
        foreach (com.model.thrift.game.DHero _iter25 in ResHeroList)
        {
          _iter25.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ResLevelList != null && __isset.resLevelList) {
        field.Name = "resLevelList"; field.Type = TType.List; field.ID = 106;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, ResLevelList.Count));
        foreach (com.model.thrift.game.DLevel _iter26 in ResLevelList)
        {
          _iter26.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ResDungeon != null && __isset.resDungeon) {
        field.Name = "resDungeon"; field.Type = TType.Struct; field.ID = 107;
        oprot.WriteFieldBegin(field);
        ResDungeon.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension"; field.Type = TType.Map; field.ID = 1000;
        oprot.WriteFieldBegin(field);
        // The value type is declared as String while the values go out through WriteBinary. Thrift
        // encodes binary on the wire as its string type, which is why Read pairs this with
        // ReadBinary.
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
        foreach (string _iter27 in Extension.Keys)
        {
          oprot.WriteString(_iter27);
          oprot.WriteBinary(Extension[_iter27]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the reader's loop, and WriteStructEnd then closes the struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MFinishBattle(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",LevelId: ").Append(LevelId);
      __sb.Append(",CityId: ").Append(CityId);
      __sb.Append(",StartTime: ").Append(StartTime);
      __sb.Append(",EndTime: ").Append(EndTime);
      __sb.Append(",Star: ").Append(Star);
      // Dictionaries and lists print their type name here rather than their contents. Unset
      // scalars print their default 0 and null references print nothing.
      __sb.Append(",TeamHpMap: ").Append(TeamHpMap);
      __sb.Append(",TeamMpMap: ").Append(TeamMpMap);
      __sb.Append(",MonsterHpMap: ").Append(MonsterHpMap);
      __sb.Append(",Award: ").Append(Award);
      __sb.Append(",CityProfile: ").Append(CityProfile);
      __sb.Append(",ResPlayerProfile: ").Append(ResPlayerProfile);
      __sb.Append(",ResSkyLevel: ").Append(ResSkyLevel);
      __sb.Append(",ResHeroList: ").Append(ResHeroList);
      __sb.Append(",ResLevelList: ").Append(ResLevelList);
      __sb.Append(",ResDungeon: ").Append(ResDungeon);
      __sb.Append(",Extension: ").Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
