/*
 * Holds thirteen values and carries them over a Thrift protocol under field IDs 1–13: a 64-bit
 * mark, ten 32-bit counters and levels, a string-to-int dictionary and a string list. Each
 * property setter flags its field in __isset. Read dispatches on field ID, accepts a value only
 * when its wire type matches, and assigns through the setters. Write emits flagged fields in ID
 * order and closes with Stop. ToString renders all values on one line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DVip : TBase
  {
    private long _mark;
    private int _vipLevel;
    private int _vipExp;
    private int _powerBuyTimes;
    private int _goldBuyTimes;
    private int _kingBuyTimes;
    private int _arenaBuyTimes;
    private int _skyResetTimes;
    private int _summonTimes;
    private int _vipBuySkillPointTimes;
    private int _freeRefreshTimes;
    private Dictionary<string, int> _perShopFreeRefreshTimes;
    private List<string> _purchasedProducts;

    /// <summary>
    /// Flags start false and are set by any assignment, including 0 or null. For a numeric counter,
    /// only the flag tells Write whether it was given, because a value of 0 looks the same as an
    /// unassigned one.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool mark;
      public bool vipLevel;
      public bool vipExp;
      public bool powerBuyTimes;
      public bool goldBuyTimes;
      public bool kingBuyTimes;
      public bool arenaBuyTimes;
      public bool skyResetTimes;
      public bool summonTimes;
      public bool vipBuySkillPointTimes;
      public bool freeRefreshTimes;
      public bool perShopFreeRefreshTimes;
      public bool purchasedProducts;
    }

    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public int VipLevel { get { return _vipLevel; } set { __isset.vipLevel = true; _vipLevel = value; } }
    public int VipExp { get { return _vipExp; } set { __isset.vipExp = true; _vipExp = value; } }
    public int PowerBuyTimes { get { return _powerBuyTimes; } set { __isset.powerBuyTimes = true; _powerBuyTimes = value; } }
    public int GoldBuyTimes { get { return _goldBuyTimes; } set { __isset.goldBuyTimes = true; _goldBuyTimes = value; } }
    public int KingBuyTimes { get { return _kingBuyTimes; } set { __isset.kingBuyTimes = true; _kingBuyTimes = value; } }
    public int ArenaBuyTimes { get { return _arenaBuyTimes; } set { __isset.arenaBuyTimes = true; _arenaBuyTimes = value; } }
    public int SkyResetTimes { get { return _skyResetTimes; } set { __isset.skyResetTimes = true; _skyResetTimes = value; } }
    public int SummonTimes { get { return _summonTimes; } set { __isset.summonTimes = true; _summonTimes = value; } }
    public int VipBuySkillPointTimes { get { return _vipBuySkillPointTimes; } set { __isset.vipBuySkillPointTimes = true; _vipBuySkillPointTimes = value; } }
    public int FreeRefreshTimes { get { return _freeRefreshTimes; } set { __isset.freeRefreshTimes = true; _freeRefreshTimes = value; } }
    /// <summary>
    /// The dictionary and list are stored by reference. Any changes made to them after assignment
    /// are what Write sends.
    /// </summary>
    public Dictionary<string, int> PerShopFreeRefreshTimes { get { return _perShopFreeRefreshTimes; } set { __isset.perShopFreeRefreshTimes = true; _perShopFreeRefreshTimes = value; } }
    public List<string> PurchasedProducts { get { return _purchasedProducts; } set { __isset.purchasedProducts = true; _purchasedProducts = value; } }

    /// <summary>
    /// Reads until Stop. Each scalar ID needs its exact type: I64 for ID 1 and I32 for IDs 2–11. A
    /// mismatch or an unknown ID is skipped and leaves the current value and flag untouched.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The Stop type marks the end of the struct, and its field ID is never consulted.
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
            if (field.Type == TType.I32) VipLevel = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.I32) VipExp = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) PowerBuyTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) GoldBuyTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.I32) KingBuyTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I32) ArenaBuyTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.I32) SkyResetTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I32) SummonTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 10:
            if (field.Type == TType.I32) VipBuySkillPointTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 11:
            if (field.Type == TType.I32) FreeRefreshTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 12:
            if (field.Type == TType.Map) {
              // A fresh dictionary replaces any existing one, so incoming entries are not merged
              // with earlier contents.
              PerShopFreeRefreshTimes = new Dictionary<string, int>();
              TMap _map0 = iprot.ReadMapBegin();
              // Each of the Count entries is a string key followed by an I32 value. A repeated key
              // keeps the last value: ("s",2) then ("s",5) leaves one entry mapping "s" to 5.
              for (int _i1 = 0; _i1 < _map0.Count; ++_i1)
              {
                string _key2;
                int _val3;
                _key2 = iprot.ReadString();
                _val3 = iprot.ReadI32();
                PerShopFreeRefreshTimes[_key2] = _val3;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 13:
            if (field.Type == TType.List) {
              // A new list replaces the old one. Elements are appended in stream order, so order
              // and duplicates are kept; for example, ["p","p"] stays two entries.
              PurchasedProducts = new List<string>();
              TList _list4 = iprot.ReadListBegin();
              for (int _i5 = 0; _i5 < _list4.Count; ++_i5)
              {
                string _elem6;
                _elem6 = iprot.ReadString();
                PurchasedProducts.Add(_elem6);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown IDs, including any above 13, are skipped, so data with extra fields can still
          // be read.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the struct header, then the flagged fields in ascending ID order, then the Stop field
    /// that ends Read's loop.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DVip");
      oprot.WriteStructBegin(struc);
      // The single TField is refilled with name, type and ID before each WriteFieldBegin.
      TField field = new TField();
      // Scalars depend on the flag alone. A VipLevel assigned 0 is written as field 2 with value
      // 0, while a VipLevel that was never assigned is left out.
      if (__isset.mark) {
        field.Name = "mark"; field.Type = TType.I64; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Mark);
        oprot.WriteFieldEnd();
      }
      if (__isset.vipLevel) {
        field.Name = "vipLevel"; field.Type = TType.I32; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VipLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.vipExp) {
        field.Name = "vipExp"; field.Type = TType.I32; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VipExp);
        oprot.WriteFieldEnd();
      }
      if (__isset.powerBuyTimes) {
        field.Name = "powerBuyTimes"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PowerBuyTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.goldBuyTimes) {
        field.Name = "goldBuyTimes"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GoldBuyTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.kingBuyTimes) {
        field.Name = "kingBuyTimes"; field.Type = TType.I32; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(KingBuyTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.arenaBuyTimes) {
        field.Name = "arenaBuyTimes"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ArenaBuyTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.skyResetTimes) {
        field.Name = "skyResetTimes"; field.Type = TType.I32; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SkyResetTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.summonTimes) {
        field.Name = "summonTimes"; field.Type = TType.I32; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SummonTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.vipBuySkillPointTimes) {
        field.Name = "vipBuySkillPointTimes"; field.Type = TType.I32; field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VipBuySkillPointTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.freeRefreshTimes) {
        field.Name = "freeRefreshTimes"; field.Type = TType.I32; field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FreeRefreshTimes);
        oprot.WriteFieldEnd();
      }
      // Collections need a non-null reference as well as the flag.
      if (PerShopFreeRefreshTimes != null && __isset.perShopFreeRefreshTimes) {
        field.Name = "perShopFreeRefreshTimes"; field.Type = TType.Map; field.ID = 12;
        oprot.WriteFieldBegin(field);
        // The map header gives string keys, I32 values and the entry count. Entries follow in the
        // dictionary's enumeration order, each value fetched by its key.
        oprot.WriteMapBegin(new TMap(TType.String, TType.I32, PerShopFreeRefreshTimes.Count));
        foreach (string _iter7 in PerShopFreeRefreshTimes.Keys)
        {
          oprot.WriteString(_iter7);
          oprot.WriteI32(PerShopFreeRefreshTimes[_iter7]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (PurchasedProducts != null && __isset.purchasedProducts) {
        field.Name = "purchasedProducts"; field.Type = TType.List; field.ID = 13;
        oprot.WriteFieldBegin(field);
        // The list header carries Count, and the strings follow in list order.
        oprot.WriteListBegin(new TList(TType.String, PurchasedProducts.Count));
        foreach (string _iter8 in PurchasedProducts)
        {
          oprot.WriteString(_iter8);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Counters print as numbers. The dictionary and list are appended as objects, so their type
    /// name shows rather than their entries, and a null collection adds nothing after its label.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DVip(");
      __sb.Append("Mark: ").Append(Mark);
      __sb.Append(",VipLevel: ").Append(VipLevel);
      __sb.Append(",VipExp: ").Append(VipExp);
      __sb.Append(",PowerBuyTimes: ").Append(PowerBuyTimes);
      __sb.Append(",GoldBuyTimes: ").Append(GoldBuyTimes);
      __sb.Append(",KingBuyTimes: ").Append(KingBuyTimes);
      __sb.Append(",ArenaBuyTimes: ").Append(ArenaBuyTimes);
      __sb.Append(",SkyResetTimes: ").Append(SkyResetTimes);
      __sb.Append(",SummonTimes: ").Append(SummonTimes);
      __sb.Append(",VipBuySkillPointTimes: ").Append(VipBuySkillPointTimes);
      __sb.Append(",FreeRefreshTimes: ").Append(FreeRefreshTimes);
      __sb.Append(",PerShopFreeRefreshTimes: ").Append(PerShopFreeRefreshTimes);
      __sb.Append(",PurchasedProducts: ").Append(PurchasedProducts);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
