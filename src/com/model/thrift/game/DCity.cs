/*
 * Moves a city record over Thrift: string Id_I and BagId, long Mark, three string lists
 * (BuildingList, DungeonList, FightDungeon), int FinishDungeonLayer, ChallenageState, SlotType and
 * WaitHeroType, a string-to-double MonsterHpMap and a nested DHero in WaitHero. Property setters
 * record presence in __isset. Read walks tagged fields until the stop marker, assigns through
 * those setters and lets DHero read its own nested struct. Write emits only present fields in ID
 * order 1 to 12 and delegates WaitHero to DHero.Write. Collections and the nested hero read from
 * the wire replace earlier instances instead of merging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DCity : TBase
  {
    private string _id_I;
    private long _mark;
    private string _bagId;
    private List<string> _buildingList;
    private List<string> _dungeonList;
    private List<string> _fightDungeon;
    private int _finishDungeonLayer;
    private int _challenageState;
    private int _slotType;
    private Dictionary<string, double> _monsterHpMap;
    private DHero _waitHero;
    private int _waitHeroType;

    /// <summary>
    /// Holds one presence flag per field. Write sends a field only when its flag is set, so an int
    /// deliberately assigned 0 is sent but one never assigned is not.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool bagId;
      public bool buildingList;
      public bool dungeonList;
      public bool fightDungeon;
      public bool finishDungeonLayer;
      public bool challenageState;
      public bool slotType;
      public bool monsterHpMap;
      public bool waitHero;
      public bool waitHeroType;
    }

    /// <summary>
    /// Every setter flags its field before storing. A null assigned to a string, collection or
    /// WaitHero is flagged but still skipped by Write's null check.
    /// </summary>
    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string BagId { get { return _bagId; } set { __isset.bagId = true; _bagId = value; } }
    public List<string> BuildingList { get { return _buildingList; } set { __isset.buildingList = true; _buildingList = value; } }
    public List<string> DungeonList { get { return _dungeonList; } set { __isset.dungeonList = true; _dungeonList = value; } }
    public List<string> FightDungeon { get { return _fightDungeon; } set { __isset.fightDungeon = true; _fightDungeon = value; } }
    public int FinishDungeonLayer { get { return _finishDungeonLayer; } set { __isset.finishDungeonLayer = true; _finishDungeonLayer = value; } }
    public int ChallenageState { get { return _challenageState; } set { __isset.challenageState = true; _challenageState = value; } }
    public int SlotType { get { return _slotType; } set { __isset.slotType = true; _slotType = value; } }
    public Dictionary<string, double> MonsterHpMap { get { return _monsterHpMap; } set { __isset.monsterHpMap = true; _monsterHpMap = value; } }
    /// <summary>
    /// Holds the nested hero struct. Assigning it stores the reference passed in, so later changes
    /// to that DHero appear in a subsequent Write.
    /// </summary>
    public DHero WaitHero { get { return _waitHero; } set { __isset.waitHero = true; _waitHero = value; } }
    public int WaitHeroType { get { return _waitHeroType; } set { __isset.waitHeroType = true; _waitHeroType = value; } }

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
        // The field ID picks the target, and a wrong wire type causes a skip. For example, if
        // SlotType (ID 9) arrives as a string, it is skipped, SlotType keeps its prior value, and
        // its flag is unchanged.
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
            if (field.Type == TType.String) BagId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.List) {
              // A new list replaces any earlier BuildingList. Strings are appended in wire order
              // with duplicates kept.
              BuildingList = new List<string>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                string _elem2;
                _elem2 = iprot.ReadString();
                BuildingList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.List) {
              // DungeonList is read the same way, replacing the previous list.
              DungeonList = new List<string>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                string _elem5;
                _elem5 = iprot.ReadString();
                DungeonList.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.List) {
              // FightDungeon is read the same way, replacing the previous list.
              FightDungeon = new List<string>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                string _elem8;
                _elem8 = iprot.ReadString();
                FightDungeon.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I32) FinishDungeonLayer = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.I32) ChallenageState = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I32) SlotType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 10:
            // Keys are strings and values doubles. The indexer lets a repeated key overwrite, so
            // "m1" sent twice with 40.0 then 25.5 leaves one entry of 25.5.
            if (field.Type == TType.Map) {
              MonsterHpMap = new Dictionary<string, double>();
              TMap _map9 = iprot.ReadMapBegin();
              for (int _i10 = 0; _i10 < _map9.Count; ++_i10)
              {
                string _key11;
                double _val12;
                _key11 = iprot.ReadString();
                _val12 = iprot.ReadDouble();
                MonsterHpMap[_key11] = _val12;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 11:
            // A fresh DHero is created and reads the nested struct itself, consuming its fields up
            // to its own stop marker before the outer loop resumes.
            if (field.Type == TType.Struct) {
              WaitHero = new DHero();
              WaitHero.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 12:
            if (field.Type == TType.I32) WaitHeroType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown IDs are skipped by their declared type, so extra fields from a peer do not
          // break parsing.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DCity");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Reference-typed fields are written only when both flagged and non-null.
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
      if (BagId != null && __isset.bagId) {
        field.Name = "bagId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagId);
        oprot.WriteFieldEnd();
      }
      if (BuildingList != null && __isset.buildingList) {
        field.Name = "buildingList"; field.Type = TType.List; field.ID = 4;
        oprot.WriteFieldBegin(field);
        // The list header declares string elements and the count, which must match the strings
        // written next.
        oprot.WriteListBegin(new TList(TType.String, BuildingList.Count));
        foreach (string _iter13 in BuildingList)
        {
          oprot.WriteString(_iter13);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (DungeonList != null && __isset.dungeonList) {
        field.Name = "dungeonList"; field.Type = TType.List; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, DungeonList.Count));
        foreach (string _iter14 in DungeonList)
        {
          oprot.WriteString(_iter14);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (FightDungeon != null && __isset.fightDungeon) {
        field.Name = "fightDungeon"; field.Type = TType.List; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, FightDungeon.Count));
        foreach (string _iter15 in FightDungeon)
        {
          oprot.WriteString(_iter15);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.finishDungeonLayer) {
        field.Name = "finishDungeonLayer"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FinishDungeonLayer);
        oprot.WriteFieldEnd();
      }
      if (__isset.challenageState) {
        field.Name = "challenageState"; field.Type = TType.I32; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ChallenageState);
        oprot.WriteFieldEnd();
      }
      if (__isset.slotType) {
        field.Name = "slotType"; field.Type = TType.I32; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotType);
        oprot.WriteFieldEnd();
      }
      if (MonsterHpMap != null && __isset.monsterHpMap) {
        field.Name = "monsterHpMap"; field.Type = TType.Map; field.ID = 10;
        oprot.WriteFieldBegin(field);
        // The map header declares string keys, double values and the entry count. Each key is
        // written, then its value is looked up by that key.
        oprot.WriteMapBegin(new TMap(TType.String, TType.Double, MonsterHpMap.Count));
        foreach (string _iter16 in MonsterHpMap.Keys)
        {
          oprot.WriteString(_iter16);
          oprot.WriteDouble(MonsterHpMap[_iter16]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // WaitHero is framed as a struct field, and DHero.Write writes its contents and its own stop
      // marker.
      if (WaitHero != null && __isset.waitHero) {
        field.Name = "waitHero"; field.Type = TType.Struct; field.ID = 11;
        oprot.WriteFieldBegin(field);
        WaitHero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // WaitHeroType is written only when flagged, regardless of whether WaitHero is present.
      if (__isset.waitHeroType) {
        field.Name = "waitHeroType"; field.Type = TType.I32; field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WaitHeroType);
        oprot.WriteFieldEnd();
      }
      // The outer stop marker ends the city struct after any nested struct has closed.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DCity(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",BagId: ").Append(BagId);
      __sb.Append(",BuildingList: ").Append(BuildingList);
      __sb.Append(",DungeonList: ").Append(DungeonList);
      __sb.Append(",FightDungeon: ").Append(FightDungeon);
      __sb.Append(",FinishDungeonLayer: ").Append(FinishDungeonLayer);
      __sb.Append(",ChallenageState: ").Append(ChallenageState);
      __sb.Append(",SlotType: ").Append(SlotType);
      __sb.Append(",MonsterHpMap: ").Append(MonsterHpMap);
      // WaitHero is appended through its own ToString; a null appends nothing. Collections show
      // their type rather than their contents.
      __sb.Append(",WaitHero: ").Append(WaitHero);
      __sb.Append(",WaitHeroType: ").Append(WaitHeroType);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
