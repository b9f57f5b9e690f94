/*
 * Holds one battle-entry message and moves it to and from a Thrift protocol: an int, three
 * strings, a string list and two nested structs. Every property setter raises its flag in __isset,
 * and Read fills fields through those setters. Write emits fields in ascending ID order, but only
 * those whose flag is on and, for reference types, whose value is non-null. Read does not clear
 * anything first, so a reused object keeps any field the new input lacks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.battle
{
  [Serializable]
  public class MEnterBattle : TBase
  {
    private int _opType;
    private string _levelId;
    private string _cityId;
    private string _dungeonId;
    private List<string> _teamList;
    private com.model.thrift.game.DLevel _resLevel;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;

    /// <summary>
    /// One presence flag per field. Nothing here turns a flag off, but callers can clear one
    /// directly through this public field to keep a value out of Write.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool levelId;
      public bool cityId;
      public bool dungeonId;
      public bool teamList;
      public bool resLevel;
      public bool resPlayerProfile;
    }

    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    /// <summary>
    /// Assigning null still raises the flag; Write then leaves the field out because of its null
    /// check.
    /// </summary>
    public string LevelId { get { return _levelId; } set { __isset.levelId = true; _levelId = value; } }
    public string CityId { get { return _cityId; } set { __isset.cityId = true; _cityId = value; } }
    public string DungeonId { get { return _dungeonId; } set { __isset.dungeonId = true; _dungeonId = value; } }
    public List<string> TeamList { get { return _teamList; } set { __isset.teamList = true; _teamList = value; } }
    public com.model.thrift.game.DLevel ResLevel { get { return _resLevel; } set { __isset.resLevel = true; _resLevel = value; } }
    public com.model.thrift.game.DPlayerProfile ResPlayerProfile { get { return _resPlayerProfile; } set { __isset.resPlayerProfile = true; _resPlayerProfile = value; } }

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
        // IDs 1 to 5 and 101 to 102 are recognised. Any other ID, or a known ID with the wrong
        // wire type, is skipped whole, so the next ReadFieldBegin starts at a field boundary.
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
            if (field.Type == TType.String) DungeonId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.List) {
              // A new list is built each time field 5 appears, so a repeated field replaces the
              // earlier one. A count of 0 leaves an empty, non-null list.
              TeamList = new List<string>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                string _elem2;
                _elem2 = iprot.ReadString();
                TeamList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 101:
            if (field.Type == TType.Struct) {
              ResLevel = new com.model.thrift.game.DLevel();
              // The nested Read consumes the inner struct through its own Stop marker and returns
              // with the stream at this struct's next field.
              ResLevel.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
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

    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MEnterBattle");
      oprot.WriteStructBegin(struc);
      // One TField is reused, with its name, type and ID overwritten before each WriteFieldBegin.
      TField field = new TField();
      // An int has no null, so only the flag decides: an OpType never assigned is omitted, while
      // one explicitly set to 0 is written.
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
      if (DungeonId != null && __isset.dungeonId) {
        field.Name = "dungeonId"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DungeonId);
        oprot.WriteFieldEnd();
      }
      if (TeamList != null && __isset.teamList) {
        field.Name = "teamList"; field.Type = TType.List; field.ID = 5;
        oprot.WriteFieldBegin(field);
        // The header states the element type and the count taken here, and the reader uses that
        // count as its loop bound.
        oprot.WriteListBegin(new TList(TType.String, TeamList.Count));
        foreach (string _iter3 in TeamList)
        {
          oprot.WriteString(_iter3);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ResLevel != null && __isset.resLevel) {
        field.Name = "resLevel"; field.Type = TType.Struct; field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResLevel.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile"; field.Type = TType.Struct; field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // This Stop marker is what ends the reader's field loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MEnterBattle(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",LevelId: ").Append(LevelId);
      __sb.Append(",CityId: ").Append(CityId);
      __sb.Append(",DungeonId: ").Append(DungeonId);
      // Append(object) uses the list's ToString, which gives its type name, not its elements; a
      // null appends nothing.
      __sb.Append(",TeamList: ").Append(TeamList);
      __sb.Append(",ResLevel: ").Append(ResLevel);
      __sb.Append(",ResPlayerProfile: ").Append(ResPlayerProfile);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
