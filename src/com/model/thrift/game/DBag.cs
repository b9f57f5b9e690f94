/*
 * Transfers a bag's contents over Thrift: a string Id_I, a long Mark, four string-to-string
 * dictionaries (HeroList, DheroList, HeroChipList, PropList) and three int counters NewBag,
 * NewHero and NewChip. Setters mark presence in __isset. Read walks tagged fields until the stop
 * marker and assigns through those setters. Write emits present fields in ascending ID order 1 to
 * 9. The four dictionaries share one wire shape, a map of string keys to string values, so the
 * same read and write steps repeat for IDs 3 to 6.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DBag : TBase
  {
    private string _id_I;
    private long _mark;
    private Dictionary<string, string> _heroList;
    private Dictionary<string, string> _dheroList;
    private Dictionary<string, string> _heroChipList;
    private Dictionary<string, string> _propList;
    private int _newBag;
    private int _newHero;
    private int _newChip;

    /// <summary>
    /// Holds presence flags checked by Write. Assigning a property sets its flag, so a counter
    /// deliberately set to 0 is still sent, while one never assigned is omitted.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool heroList;
      public bool dheroList;
      public bool heroChipList;
      public bool propList;
      public bool newBag;
      public bool newHero;
      public bool newChip;
    }

    /// <summary>
    /// Setters flag the field before storing. Assigning null still sets the flag, but Write skips
    /// null references anyway.
    /// </summary>
    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public Dictionary<string, string> HeroList { get { return _heroList; } set { __isset.heroList = true; _heroList = value; } }
    public Dictionary<string, string> DheroList { get { return _dheroList; } set { __isset.dheroList = true; _dheroList = value; } }
    public Dictionary<string, string> HeroChipList { get { return _heroChipList; } set { __isset.heroChipList = true; _heroChipList = value; } }
    public Dictionary<string, string> PropList { get { return _propList; } set { __isset.propList = true; _propList = value; } }
    public int NewBag { get { return _newBag; } set { __isset.newBag = true; _newBag = value; } }
    public int NewHero { get { return _newHero; } set { __isset.newHero = true; _newHero = value; } }
    public int NewChip { get { return _newChip; } set { __isset.newChip = true; _newChip = value; } }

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
        // A field is taken only when both ID and wire type match. For example, if Mark (ID 2)
        // arrives as I32 instead of I64, it is skipped, Mark stays 0 with its flag false, and it
        // will not be echoed by Write.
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
            if (field.Type == TType.Map) {
              // A fresh dictionary replaces any earlier one. Keys are stored with the indexer, so
              // duplicates overwrite instead of throwing. If key "a" arrives twice with "x" then
              // "y", HeroList ends with one entry "a" → "y", although the header count was 2.
              HeroList = new Dictionary<string, string>();
              TMap _map0 = iprot.ReadMapBegin();
              for (int _i1 = 0; _i1 < _map0.Count; ++_i1)
              {
                string _key2;
                string _val3;
                // The key must be read before its value because the map stream interleaves them
                // pair by pair. Swapping these reads would misalign every later pair.
                _key2 = iprot.ReadString();
                _val3 = iprot.ReadString();
                HeroList[_key2] = _val3;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.Map) {
              // Field 4 follows the same replace-and-overwrite rules as field 3, into DheroList.
              DheroList = new Dictionary<string, string>();
              TMap _map4 = iprot.ReadMapBegin();
              for (int _i5 = 0; _i5 < _map4.Count; ++_i5)
              {
                string _key6;
                string _val7;
                _key6 = iprot.ReadString();
                _val7 = iprot.ReadString();
                DheroList[_key6] = _val7;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.Map) {
              // Field 5 fills HeroChipList the same way. A type mismatch skips the whole map and
              // leaves any earlier dictionary and flag untouched.
              HeroChipList = new Dictionary<string, string>();
              TMap _map8 = iprot.ReadMapBegin();
              for (int _i9 = 0; _i9 < _map8.Count; ++_i9)
              {
                string _key10;
                string _val11;
                _key10 = iprot.ReadString();
                _val11 = iprot.ReadString();
                HeroChipList[_key10] = _val11;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.Map) {
              // Field 6 fills PropList with the same string-to-string pairs.
              PropList = new Dictionary<string, string>();
              TMap _map12 = iprot.ReadMapBegin();
              for (int _i13 = 0; _i13 < _map12.Count; ++_i13)
              {
                string _key14;
                string _val15;
                _key14 = iprot.ReadString();
                _val15 = iprot.ReadString();
                PropList[_key14] = _val15;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            // Fields 7 to 9 are plain I32 values. The value is read only when the wire type is
            // I32.
            if (field.Type == TType.I32) NewBag = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.I32) NewHero = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I32) NewChip = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown IDs are skipped by their declared type, so newer peers can add fields without
          // breaking this reader.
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
      TStruct struc = new TStruct("DBag");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A string or dictionary field is written only if it is both flagged and non-null.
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
      if (HeroList != null && __isset.heroList) {
        field.Name = "heroList"; field.Type = TType.Map; field.ID = 3;
        oprot.WriteFieldBegin(field);
        // The map header carries key and value types plus the entry count, which must match the
        // pairs written next.
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, HeroList.Count));
        // Each key is written and then used to look up its value, keeping the key-then-value order
        // that Read expects.
        foreach (string _iter16 in HeroList.Keys)
        {
          oprot.WriteString(_iter16);
          oprot.WriteString(HeroList[_iter16]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (DheroList != null && __isset.dheroList) {
        field.Name = "dheroList"; field.Type = TType.Map; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, DheroList.Count));
        foreach (string _iter17 in DheroList.Keys)
        {
          oprot.WriteString(_iter17);
          oprot.WriteString(DheroList[_iter17]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (HeroChipList != null && __isset.heroChipList) {
        field.Name = "heroChipList"; field.Type = TType.Map; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, HeroChipList.Count));
        foreach (string _iter18 in HeroChipList.Keys)
        {
          oprot.WriteString(_iter18);
          oprot.WriteString(HeroChipList[_iter18]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (PropList != null && __isset.propList) {
        field.Name = "propList"; field.Type = TType.Map; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, PropList.Count));
        foreach (string _iter19 in PropList.Keys)
        {
          oprot.WriteString(_iter19);
          oprot.WriteString(PropList[_iter19]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // The three counters depend only on their flags. An unset counter is never written, even if
      // its backing field holds a value.
      if (__isset.newBag) {
        field.Name = "newBag"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NewBag);
        oprot.WriteFieldEnd();
      }
      if (__isset.newHero) {
        field.Name = "newHero"; field.Type = TType.I32; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NewHero);
        oprot.WriteFieldEnd();
      }
      if (__isset.newChip) {
        field.Name = "newChip"; field.Type = TType.I32; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NewChip);
        oprot.WriteFieldEnd();
      }
      // The stop marker closes the struct; Read's loop ends on it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DBag(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      // Dictionaries are appended through their own ToString, which shows the collection type
      // rather than the entries.
      __sb.Append(",HeroList: ").Append(HeroList);
      __sb.Append(",DheroList: ").Append(DheroList);
      __sb.Append(",HeroChipList: ").Append(HeroChipList);
      __sb.Append(",PropList: ").Append(PropList);
      __sb.Append(",NewBag: ").Append(NewBag);
      __sb.Append(",NewHero: ").Append(NewHero);
      __sb.Append(",NewChip: ").Append(NewChip);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
