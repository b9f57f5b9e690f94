/*
 * Moves one building record over Thrift: a string Id_I, long Mark, string RefId, int Position and
 * State, long UpgradeTime, two int lists (OpenList, BuffList) and an int-to-string map StayHero.
 * Property setters record presence in __isset. Read walks tagged fields until the stop marker and
 * assigns through those setters. Write sends only present fields, ordered by ID 1 to 9.
 * Collections read from the wire always replace earlier instances instead of merging into them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DBuilding : TBase
  {
    private string _id_I;
    private long _mark;
    private string _refId;
    private int _position;
    private int _state;
    private long _upgradeTime;
    private List<int> _openList;
    private Dictionary<int, string> _stayHero;
    private List<int> _buffList;

    /// <summary>
    /// Write consults these flags, so only assigned fields travel. A Position deliberately set to 0
    /// is sent, while one never assigned is not.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool refId;
      public bool position;
      public bool state;
      public bool upgradeTime;
      public bool openList;
      public bool stayHero;
      public bool buffList;
    }

    /// <summary>
    /// Each setter sets its flag first. A null assigned to RefId or a collection is flagged but
    /// still dropped by Write's null check.
    /// </summary>
    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string RefId { get { return _refId; } set { __isset.refId = true; _refId = value; } }
    public int Position { get { return _position; } set { __isset.position = true; _position = value; } }
    public int State { get { return _state; } set { __isset.state = true; _state = value; } }
    public long UpgradeTime { get { return _upgradeTime; } set { __isset.upgradeTime = true; _upgradeTime = value; } }
    public List<int> OpenList { get { return _openList; } set { __isset.openList = true; _openList = value; } }
    public Dictionary<int, string> StayHero { get { return _stayHero; } set { __isset.stayHero = true; _stayHero = value; } }
    public List<int> BuffList { get { return _buffList; } set { __isset.buffList = true; _buffList = value; } }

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
        // The ID selects the field, and the wire type must also match. For example, if State (ID
        // 5) arrives as a string, it is skipped, State keeps its prior value, and its flag is
        // unchanged.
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
            if (field.Type == TType.String) RefId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) Position = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) State = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.I64) UpgradeTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.List) {
              // A new list replaces any previous OpenList. Elements are appended in wire order and
              // duplicates are kept, so [2, 2, 5] reads back as three entries.
              OpenList = new List<int>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                int _elem2;
                _elem2 = iprot.ReadI32();
                OpenList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.Map) {
              // StayHero keys are I32 and values strings. Assignment through the indexer lets a
              // repeated key overwrite the earlier value instead of throwing.
              StayHero = new Dictionary<int, string>();
              TMap _map3 = iprot.ReadMapBegin();
              for (int _i4 = 0; _i4 < _map3.Count; ++_i4)
              {
                int _key5;
                string _val6;
                // The int key is read before its string value because pairs are interleaved on the
                // wire.
                _key5 = iprot.ReadI32();
                _val6 = iprot.ReadString();
                StayHero[_key5] = _val6;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.List) {
              // BuffList is read the same way as OpenList, with order and duplicates preserved.
              BuffList = new List<int>();
              TList _list7 = iprot.ReadListBegin();
              for (int _i8 = 0; _i8 < _list7.Count; ++_i8)
              {
                int _elem9;
                _elem9 = iprot.ReadI32();
                BuffList.Add(_elem9);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown IDs are skipped by declared type, so extra fields from a peer do not disturb
          // parsing.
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
      TStruct struc = new TStruct("DBuilding");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Strings and collections need a set flag and a non-null value; ints and longs need only the
      // flag.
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
      if (__isset.position) {
        field.Name = "position"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Position);
        oprot.WriteFieldEnd();
      }
      if (__isset.state) {
        field.Name = "state"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(State);
        oprot.WriteFieldEnd();
      }
      if (__isset.upgradeTime) {
        field.Name = "upgradeTime"; field.Type = TType.I64; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(UpgradeTime);
        oprot.WriteFieldEnd();
      }
      if (OpenList != null && __isset.openList) {
        field.Name = "openList"; field.Type = TType.List; field.ID = 7;
        oprot.WriteFieldBegin(field);
        // The header declares I32 elements and the list count, which must equal the number of
        // WriteI32 calls that follow.
        oprot.WriteListBegin(new TList(TType.I32, OpenList.Count));
        foreach (int _iter10 in OpenList)
        {
          oprot.WriteI32(_iter10);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (StayHero != null && __isset.stayHero) {
        field.Name = "stayHero"; field.Type = TType.Map; field.ID = 8;
        oprot.WriteFieldBegin(field);
        // The map header declares I32 keys, string values and the entry count. Each key is
        // written, then its value is looked up by that key.
        oprot.WriteMapBegin(new TMap(TType.I32, TType.String, StayHero.Count));
        foreach (int _iter11 in StayHero.Keys)
        {
          oprot.WriteI32(_iter11);
          oprot.WriteString(StayHero[_iter11]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (BuffList != null && __isset.buffList) {
        field.Name = "buffList"; field.Type = TType.List; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.I32, BuffList.Count));
        // BuffList is written like OpenList, preserving element order.
        foreach (int _iter12 in BuffList)
        {
          oprot.WriteI32(_iter12);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // The stop marker terminates the struct for the reader's loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DBuilding(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",RefId: ").Append(RefId);
      __sb.Append(",Position: ").Append(Position);
      __sb.Append(",State: ").Append(State);
      __sb.Append(",UpgradeTime: ").Append(UpgradeTime);
      // The lists and map are appended through their own ToString, which names the collection type
      // rather than listing elements.
      __sb.Append(",OpenList: ").Append(OpenList);
      __sb.Append(",StayHero: ").Append(StayHero);
      __sb.Append(",BuffList: ").Append(BuffList);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
