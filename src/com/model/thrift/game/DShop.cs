/*
 * Holds nine values and converts them to and from a Thrift protocol under field IDs 1–9: a 64-bit
 * mark, six lists of strings, a string-to-int dictionary and a 64-bit next refresh time. Property
 * setters flag each assignment in __isset. Read fills the object through those setters and builds
 * a fresh list or dictionary for every collection field it meets. Write emits each flagged field
 * in ID order and skips null collections. ToString produces a single text line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DShop : TBase
  {
    /// <summary>
    /// These backing fields are touched by Read and Write only through the properties below, which
    /// keeps each value and its __isset flag in step.
    /// </summary>
    private long _mark;
    private List<string> _generalAwardIdList;
    private List<string> _pvpAwardIdList;
    private List<string> _guildAwardIdList;
    private List<string> _activityAwardIdList;
    private List<string> _kingAwardIdList;
    private List<string> _heroSoulAwardIdList;
    private Dictionary<string, int> _perShopButTotalTimes;
    private long _nextRefreshTime;

    /// <summary>
    /// These are presence flags, one per field. Assigning a property sets its flag, even when the
    /// value is null or 0. Nothing here clears a flag, so a caller who wants a field left out of
    /// Write must set the flag to false directly.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool mark;
      public bool generalAwardIdList;
      public bool pvpAwardIdList;
      public bool guildAwardIdList;
      public bool activityAwardIdList;
      public bool kingAwardIdList;
      public bool heroSoulAwardIdList;
      public bool perShopButTotalTimes;
      public bool nextRefreshTime;
    }

    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    /// <summary>
    /// Setting a list stores the reference without copying it. Any later changes the caller makes
    /// to that list are therefore what Write sends.
    /// </summary>
    public List<string> GeneralAwardIdList { get { return _generalAwardIdList; } set { __isset.generalAwardIdList = true; _generalAwardIdList = value; } }
    public List<string> PvpAwardIdList { get { return _pvpAwardIdList; } set { __isset.pvpAwardIdList = true; _pvpAwardIdList = value; } }
    public List<string> GuildAwardIdList { get { return _guildAwardIdList; } set { __isset.guildAwardIdList = true; _guildAwardIdList = value; } }
    public List<string> ActivityAwardIdList { get { return _activityAwardIdList; } set { __isset.activityAwardIdList = true; _activityAwardIdList = value; } }
    public List<string> KingAwardIdList { get { return _kingAwardIdList; } set { __isset.kingAwardIdList = true; _kingAwardIdList = value; } }
    public List<string> HeroSoulAwardIdList { get { return _heroSoulAwardIdList; } set { __isset.heroSoulAwardIdList = true; _heroSoulAwardIdList = value; } }
    public Dictionary<string, int> PerShopButTotalTimes { get { return _perShopButTotalTimes; } set { __isset.perShopButTotalTimes = true; _perShopButTotalTimes = value; } }
    public long NextRefreshTime { get { return _nextRefreshTime; } set { __isset.nextRefreshTime = true; _nextRefreshTime = value; } }

    /// <summary>
    /// The loop runs over fields until TType.Stop. A known ID is read only if its wire type
    /// matches. Otherwise, and for any unknown ID, TProtocolUtil.Skip consumes the value so the
    /// stream stays aligned for the next field.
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
            if (field.Type == TType.I64) Mark = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.List) {
              // The property is replaced by a new empty list before it is filled, so an existing
              // list is discarded rather than appended to. If field 2 appears twice in one stream,
              // only the second copy survives.
              GeneralAwardIdList = new List<string>();
              TList _list0 = iprot.ReadListBegin();
              // The loop reads exactly the count announced by ReadListBegin, taking each element
              // as a string. A count of 0 leaves an empty but flagged list, which Write will send
              // back as an empty list.
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                string _elem2;
                _elem2 = iprot.ReadString();
                GeneralAwardIdList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.List) {
              PvpAwardIdList = new List<string>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                string _elem5;
                _elem5 = iprot.ReadString();
                PvpAwardIdList.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.List) {
              GuildAwardIdList = new List<string>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                string _elem8;
                _elem8 = iprot.ReadString();
                GuildAwardIdList.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.List) {
              ActivityAwardIdList = new List<string>();
              TList _list9 = iprot.ReadListBegin();
              for (int _i10 = 0; _i10 < _list9.Count; ++_i10)
              {
                string _elem11;
                _elem11 = iprot.ReadString();
                ActivityAwardIdList.Add(_elem11);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.List) {
              KingAwardIdList = new List<string>();
              TList _list12 = iprot.ReadListBegin();
              for (int _i13 = 0; _i13 < _list12.Count; ++_i13)
              {
                string _elem14;
                _elem14 = iprot.ReadString();
                KingAwardIdList.Add(_elem14);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.List) {
              HeroSoulAwardIdList = new List<string>();
              TList _list15 = iprot.ReadListBegin();
              for (int _i16 = 0; _i16 < _list15.Count; ++_i16)
              {
                string _elem17;
                _elem17 = iprot.ReadString();
                HeroSoulAwardIdList.Add(_elem17);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.Map) {
              // Entries go in through the indexer, so a key repeated in the stream overwrites the
              // earlier value instead of throwing. For example, entries ("a",1) then ("a",3) leave
              // "a" mapped to 3 with Count 1.
              PerShopButTotalTimes = new Dictionary<string, int>();
              TMap _map18 = iprot.ReadMapBegin();
              for (int _i19 = 0; _i19 < _map18.Count; ++_i19)
              {
                string _key20;
                int _val21;
                _key20 = iprot.ReadString();
                _val21 = iprot.ReadI32();
                PerShopButTotalTimes[_key20] = _val21;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I64) NextRefreshTime = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Field IDs outside 1–9 are consumed and discarded, which lets this class read data that
          // carries fields it does not know.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the struct header, then each flagged field in ascending ID order, then the Stop
    /// marker that ends Read's loop.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DShop");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field. Its name, type and ID are overwritten
      // before each WriteFieldBegin.
      TField field = new TField();
      // Numeric fields depend only on the flag. A Mark that was assigned 0 is written, while a
      // Mark that was never assigned is left out.
      if (__isset.mark) {
        field.Name = "mark"; field.Type = TType.I64; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Mark);
        oprot.WriteFieldEnd();
      }
      // Collections need both a non-null reference and the flag. A null list with its flag set
      // writes nothing for this field.
      if (GeneralAwardIdList != null && __isset.generalAwardIdList) {
        field.Name = "generalAwardIdList"; field.Type = TType.List; field.ID = 2;
        oprot.WriteFieldBegin(field);
        // The list header carries the element count taken from Count, and the loop then writes
        // that many strings in list order.
        oprot.WriteListBegin(new TList(TType.String, GeneralAwardIdList.Count));
        foreach (string _iter22 in GeneralAwardIdList)
        {
          oprot.WriteString(_iter22);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (PvpAwardIdList != null && __isset.pvpAwardIdList) {
        field.Name = "pvpAwardIdList"; field.Type = TType.List; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, PvpAwardIdList.Count));
        foreach (string _iter23 in PvpAwardIdList)
        {
          oprot.WriteString(_iter23);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (GuildAwardIdList != null && __isset.guildAwardIdList) {
        field.Name = "guildAwardIdList"; field.Type = TType.List; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, GuildAwardIdList.Count));
        foreach (string _iter24 in GuildAwardIdList)
        {
          oprot.WriteString(_iter24);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ActivityAwardIdList != null && __isset.activityAwardIdList) {
        field.Name = "activityAwardIdList"; field.Type = TType.List; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, ActivityAwardIdList.Count));
        foreach (string _iter25 in ActivityAwardIdList)
        {
          oprot.WriteString(_iter25);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (KingAwardIdList != null && __isset.kingAwardIdList) {
        field.Name = "kingAwardIdList"; field.Type = TType.List; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, KingAwardIdList.Count));
        foreach (string _iter26 in KingAwardIdList)
        {
          oprot.WriteString(_iter26);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (HeroSoulAwardIdList != null && __isset.heroSoulAwardIdList) {
        field.Name = "heroSoulAwardIdList"; field.Type = TType.List; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.String, HeroSoulAwardIdList.Count));
        foreach (string _iter27 in HeroSoulAwardIdList)
        {
          oprot.WriteString(_iter27);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (PerShopButTotalTimes != null && __isset.perShopButTotalTimes) {
        field.Name = "perShopButTotalTimes"; field.Type = TType.Map; field.ID = 8;
        oprot.WriteFieldBegin(field);
        // The map header declares string keys, 32-bit values and the entry count. Entries follow
        // in the dictionary's enumeration order, each key followed by the value looked up by that
        // key.
        oprot.WriteMapBegin(new TMap(TType.String, TType.I32, PerShopButTotalTimes.Count));
        foreach (string _iter28 in PerShopButTotalTimes.Keys)
        {
          oprot.WriteString(_iter28);
          oprot.WriteI32(PerShopButTotalTimes[_iter28]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.nextRefreshTime) {
        field.Name = "nextRefreshTime"; field.Type = TType.I64; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(NextRefreshTime);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Values are joined as "Name: value" pairs. The lists and the dictionary are appended as
    /// objects, so their own ToString output (the type name for List and Dictionary) appears rather
    /// than their elements. A null collection appends nothing after its label.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DShop(");
      __sb.Append("Mark: ").Append(Mark);
      __sb.Append(",GeneralAwardIdList: ").Append(GeneralAwardIdList);
      __sb.Append(",PvpAwardIdList: ").Append(PvpAwardIdList);
      __sb.Append(",GuildAwardIdList: ").Append(GuildAwardIdList);
      __sb.Append(",ActivityAwardIdList: ").Append(ActivityAwardIdList);
      __sb.Append(",KingAwardIdList: ").Append(KingAwardIdList);
      __sb.Append(",HeroSoulAwardIdList: ").Append(HeroSoulAwardIdList);
      __sb.Append(",PerShopButTotalTimes: ").Append(PerShopButTotalTimes);
      __sb.Append(",NextRefreshTime: ").Append(NextRefreshTime);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
