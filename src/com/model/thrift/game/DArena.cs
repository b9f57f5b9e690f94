/*
 * Carries one arena entry over Thrift: a name, a player flag, three int values and a list of
 * DHero. Each property setter records presence in __isset. Read assigns through those setters as
 * it walks tagged fields until the stop marker. Write emits only present fields, in ascending ID
 * order 1 to 6, and hands each hero to DHero.Write. ToString gives a one-line debugging view.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DArena : TBase
  {
    private string _name;
    private bool _isPlayer;
    private int _ranking_K;
    private int _fightingCapacity;
    private int _challentNum;
    private List<DHero> _heroList;

    /// <summary>
    /// Holds one presence flag per field. A field assigned through its property is sent even when
    /// its value equals the type default, and one never assigned is left out. Because this is a
    /// public struct field, a flag can also be cleared directly to drop a field from output.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool name;
      public bool isPlayer;
      public bool ranking_K;
      public bool fightingCapacity;
      public bool challentNum;
      public bool heroList;
    }

    /// <summary>
    /// Every setter marks its field present before storing, even when the value is null. Write
    /// still leaves out a null Name or HeroList because it also checks for null.
    /// </summary>
    public string Name { get { return _name; } set { __isset.name = true; _name = value; } }
    public bool IsPlayer { get { return _isPlayer; } set { __isset.isPlayer = true; _isPlayer = value; } }
    public int Ranking_K { get { return _ranking_K; } set { __isset.ranking_K = true; _ranking_K = value; } }
    public int FightingCapacity { get { return _fightingCapacity; } set { __isset.fightingCapacity = true; _fightingCapacity = value; } }
    public int ChallentNum { get { return _challentNum; } set { __isset.challentNum = true; _challentNum = value; } }
    public List<DHero> HeroList { get { return _heroList; } set { __isset.heroList = true; _heroList = value; } }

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
        // Each case accepts its field only when the wire type matches and otherwise skips the
        // value. For example, if field 3 arrives as a string, it is skipped, Ranking_K stays 0
        // with its flag false, and a later Write omits it.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) Name = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.Bool) IsPlayer = iprot.ReadBool();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.I32) Ranking_K = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) FightingCapacity = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) ChallentNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.List) {
              // A new list replaces any earlier HeroList, so a repeated field 6 keeps only the
              // last list read. The declared count drives the loop, and each element reads itself
              // as a nested DHero.
              HeroList = new List<DHero>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                DHero _elem2;
                _elem2 = new DHero();
                _elem2.Read(iprot);
                HeroList.Add(_elem2);
              }
              iprot.ReadListEnd();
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
      TStruct struc = new TStruct("DArena");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Reference-typed fields need both a set flag and a non-null value; value-typed fields need
      // only the flag.
      if (Name != null && __isset.name) {
        field.Name = "name"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.isPlayer) {
        field.Name = "isPlayer"; field.Type = TType.Bool; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsPlayer);
        oprot.WriteFieldEnd();
      }
      if (__isset.ranking_K) {
        field.Name = "ranking_K"; field.Type = TType.I32; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ranking_K);
        oprot.WriteFieldEnd();
      }
      if (__isset.fightingCapacity) {
        field.Name = "fightingCapacity"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FightingCapacity);
        oprot.WriteFieldEnd();
      }
      if (__isset.challentNum) {
        field.Name = "challentNum"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ChallentNum);
        oprot.WriteFieldEnd();
      }
      if (HeroList != null && __isset.heroList) {
        field.Name = "heroList"; field.Type = TType.List; field.ID = 6;
        oprot.WriteFieldBegin(field);
        // The header records the element type and the count taken before iterating. Changing
        // HeroList during the foreach would throw.
        oprot.WriteListBegin(new TList(TType.Struct, HeroList.Count));
        foreach (DHero _iter3 in HeroList)
        {
          _iter3.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the field sequence; a reader loops until it sees it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DArena(");
      __sb.Append("Name: ").Append(Name);
      __sb.Append(",IsPlayer: ").Append(IsPlayer);
      __sb.Append(",Ranking_K: ").Append(Ranking_K);
      __sb.Append(",FightingCapacity: ").Append(FightingCapacity);
      __sb.Append(",ChallentNum: ").Append(ChallentNum);
      // The list is appended through its own ToString, which prints the list type rather than the
      // heroes. Unset value fields print their defaults.
      __sb.Append(",HeroList: ").Append(HeroList);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
