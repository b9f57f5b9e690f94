/*
 * Holds one award's contents as a Thrift struct and moves it to and from a TProtocol: Read fills
 * the properties from numbered fields, Write emits them under the same numbers, and ToString
 * prints them. Every property setter also raises its matching __isset flag, and those flags are
 * the state Read and Write share. Read assigns only through the setters, so anything it reads is
 * marked set. Write sends a field only when its flag is up and, for reference types, its value is
 * non-null. Field numbers 1 to 12 follow property order, from awardIdList to bagProfile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.fennodex.framework.message.common
{
  [Serializable]
  public class AwardWrapper : TBase
  {
    /// <summary>
    /// These are backing fields and should be assigned through the properties, or __isset stays
    /// false and Write leaves the value out.
    /// </summary>
    private List<string> _awardIdList;
    /// <summary>
    /// Indexed by ResourceType, whose slot 0 is GOLD.
    /// </summary>
    private List<int> _res;
    private int _kingExp;
    private List<com.model.thrift.game.DHero> _bagHeroList;
    private List<com.model.thrift.game.DChip> _heroChipList;
    private List<com.model.thrift.game.DChip> _equipChipList;
    private List<com.model.thrift.game.DEquip> _equipList;
    private List<com.model.thrift.game.DGem> _gemList;
    private List<com.model.thrift.game.DMedica> _medicaList;
    private List<com.model.thrift.game.DProp> _propList;
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private com.model.thrift.game.DBag _bagProfile;

    /// <summary>
    /// There is one flag per field, and all are false on a new instance. Flags are only ever set to
    /// true, so assigning null through a setter still raises the flag; Write then leaves that field
    /// out only because of its null check.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool awardIdList;
      public bool res;
      public bool kingExp;
      public bool bagHeroList;
      public bool heroChipList;
      public bool equipChipList;
      public bool equipList;
      public bool gemList;
      public bool medicaList;
      public bool propList;
      public bool playerProfile;
      public bool bagProfile;
    }

    public List<string> AwardIdList { get { return _awardIdList; } set { __isset.awardIdList = true; _awardIdList = value; } }
    public List<int> Res { get { return _res; } set { __isset.res = true; _res = value; } }
    /// <summary>
    /// KingExp is an int, so 0 is a real value: Write sends it whenever the flag is set, even when
    /// it is 0, and skips it otherwise.
    /// </summary>
    public int KingExp { get { return _kingExp; } set { __isset.kingExp = true; _kingExp = value; } }
    public List<com.model.thrift.game.DHero> BagHeroList { get { return _bagHeroList; } set { __isset.bagHeroList = true; _bagHeroList = value; } }
    public List<com.model.thrift.game.DChip> HeroChipList { get { return _heroChipList; } set { __isset.heroChipList = true; _heroChipList = value; } }
    public List<com.model.thrift.game.DChip> EquipChipList { get { return _equipChipList; } set { __isset.equipChipList = true; _equipChipList = value; } }
    public List<com.model.thrift.game.DEquip> EquipList { get { return _equipList; } set { __isset.equipList = true; _equipList = value; } }
    public List<com.model.thrift.game.DGem> GemList { get { return _gemList; } set { __isset.gemList = true; _gemList = value; } }
    public List<com.model.thrift.game.DMedica> MedicaList { get { return _medicaList; } set { __isset.medicaList = true; _medicaList = value; } }
    public List<com.model.thrift.game.DProp> PropList { get { return _propList; } set { __isset.propList = true; _propList = value; } }
    public com.model.thrift.game.DPlayerProfile PlayerProfile { get { return _playerProfile; } set { __isset.playerProfile = true; _playerProfile = value; } }
    public com.model.thrift.game.DBag BagProfile { get { return _bagProfile; } set { __isset.bagProfile = true; _bagProfile = value; } }

    /// <summary>
    /// Reads fields in whatever order they arrive, until the Stop marker. An unknown field ID, or a
    /// known ID with an unexpected wire type, is passed over with TProtocolUtil.Skip instead of
    /// failing the read. Fields missing from the stream keep their earlier values and flags.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      // ReadStructBegin and ReadStructEnd bracket the loop, matching the WriteStructBegin and
      // WriteStructEnd pair in Write.
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) {
          break;
        }
        switch (field.ID)
        {
          // Each list case builds a fresh list and replaces the old one, so if the same ID arrives
          // twice the later list wins. A wire count of 0 leaves an empty, non-null list with its
          // flag set.
          case 1:
            if (field.Type == TType.List) {
              AwardIdList = new List<string>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                string _elem2;
                _elem2 = iprot.ReadString();
                AwardIdList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.List) {
              Res = new List<int>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                int _elem5;
                _elem5 = iprot.ReadI32();
                Res.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            // Only an I32 is accepted for ID 3; any other wire type is skipped, and KingExp keeps
            // its value.
            if (field.Type == TType.I32) KingExp = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.List) {
              BagHeroList = new List<com.model.thrift.game.DHero>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                com.model.thrift.game.DHero _elem8;
                // Each element is a new DHero that reads itself from iprot before the loop moves
                // on, so the elements come off the stream in list order.
                _elem8 = new com.model.thrift.game.DHero();
                _elem8.Read(iprot);
                BagHeroList.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.List) {
              HeroChipList = new List<com.model.thrift.game.DChip>();
              TList _list9 = iprot.ReadListBegin();
              for (int _i10 = 0; _i10 < _list9.Count; ++_i10)
              {
                com.model.thrift.game.DChip _elem11;
                _elem11 = new com.model.thrift.game.DChip();
                _elem11.Read(iprot);
                HeroChipList.Add(_elem11);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.List) {
              // HeroChipList and EquipChipList share the element type DChip; only the field ID, 5
              // or 6, tells them apart.
              EquipChipList = new List<com.model.thrift.game.DChip>();
              TList _list12 = iprot.ReadListBegin();
              for (int _i13 = 0; _i13 < _list12.Count; ++_i13)
              {
                com.model.thrift.game.DChip _elem14;
                _elem14 = new com.model.thrift.game.DChip();
                _elem14.Read(iprot);
                EquipChipList.Add(_elem14);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.List) {
              EquipList = new List<com.model.thrift.game.DEquip>();
              TList _list15 = iprot.ReadListBegin();
              for (int _i16 = 0; _i16 < _list15.Count; ++_i16)
              {
                com.model.thrift.game.DEquip _elem17;
                _elem17 = new com.model.thrift.game.DEquip();
                _elem17.Read(iprot);
                EquipList.Add(_elem17);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.List) {
              GemList = new List<com.model.thrift.game.DGem>();
              TList _list18 = iprot.ReadListBegin();
              for (int _i19 = 0; _i19 < _list18.Count; ++_i19)
              {
                com.model.thrift.game.DGem _elem20;
                _elem20 = new com.model.thrift.game.DGem();
                _elem20.Read(iprot);
                GemList.Add(_elem20);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.List) {
              MedicaList = new List<com.model.thrift.game.DMedica>();
              TList _list21 = iprot.ReadListBegin();
              for (int _i22 = 0; _i22 < _list21.Count; ++_i22)
              {
                com.model.thrift.game.DMedica _elem23;
                _elem23 = new com.model.thrift.game.DMedica();
                _elem23.Read(iprot);
                MedicaList.Add(_elem23);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 10:
            if (field.Type == TType.List) {
              PropList = new List<com.model.thrift.game.DProp>();
              TList _list24 = iprot.ReadListBegin();
              for (int _i25 = 0; _i25 < _list24.Count; ++_i25)
              {
                com.model.thrift.game.DProp _elem26;
                _elem26 = new com.model.thrift.game.DProp();
                _elem26.Read(iprot);
                PropList.Add(_elem26);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 11:
            if (field.Type == TType.Struct) {
              // Struct fields are replaced the same way: a fresh object reads itself, so nothing
              // from a previous PlayerProfile is merged in.
              PlayerProfile = new com.model.thrift.game.DPlayerProfile();
              PlayerProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 12:
            if (field.Type == TType.Struct) {
              BagProfile = new com.model.thrift.game.DBag();
              BagProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Skip consumes one whole value of the given type, including nested lists and structs,
          // which keeps the stream aligned for the next field header.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd follows every field, whether it was read or skipped, matching each
        // ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the set fields in ID order from 1 to 12, then the Stop marker that ends Read's loop.
    /// A field whose property was never assigned is left out entirely rather than written empty.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("AwardWrapper");
      oprot.WriteStructBegin(struc);
      // One TField is refilled before each WriteFieldBegin, so name, type and ID must all be set
      // again every time.
      TField field = new TField();
      // A list assigned null through its setter has its flag up but is skipped here. A reader of
      // this stream then keeps whatever value it already had for that field.
      if (AwardIdList != null && __isset.awardIdList) {
        field.Name = "awardIdList"; field.Type = TType.List; field.ID = 1;
        oprot.WriteFieldBegin(field);
        // The header gives the element type and Count first; Read's loop uses that count to know
        // how many elements follow.
        oprot.WriteListBegin(new TList(TType.String, AwardIdList.Count));
        foreach (string _iter27 in AwardIdList)
        {
          oprot.WriteString(_iter27);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (Res != null && __isset.res) {
        field.Name = "res"; field.Type = TType.List; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.I32, Res.Count));
        foreach (int _iter28 in Res)
        {
          oprot.WriteI32(_iter28);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.kingExp) {
        field.Name = "kingExp"; field.Type = TType.I32; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(KingExp);
        oprot.WriteFieldEnd();
      }
      if (BagHeroList != null && __isset.bagHeroList) {
        field.Name = "bagHeroList"; field.Type = TType.List; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, BagHeroList.Count));
        foreach (com.model.thrift.game.DHero _iter29 in BagHeroList)
        {
          _iter29.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (HeroChipList != null && __isset.heroChipList) {
        field.Name = "heroChipList"; field.Type = TType.List; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, HeroChipList.Count));
        foreach (com.model.thrift.game.DChip _iter30 in HeroChipList)
        {
          _iter30.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (EquipChipList != null && __isset.equipChipList) {
        field.Name = "equipChipList"; field.Type = TType.List; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, EquipChipList.Count));
        foreach (com.model.thrift.game.DChip _iter31 in EquipChipList)
        {
          _iter31.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (EquipList != null && __isset.equipList) {
        field.Name = "equipList"; field.Type = TType.List; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, EquipList.Count));
        foreach (com.model.thrift.game.DEquip _iter32 in EquipList)
        {
          _iter32.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (GemList != null && __isset.gemList) {
        field.Name = "gemList"; field.Type = TType.List; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, GemList.Count));
        foreach (com.model.thrift.game.DGem _iter33 in GemList)
        {
          _iter33.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (MedicaList != null && __isset.medicaList) {
        field.Name = "medicaList"; field.Type = TType.List; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, MedicaList.Count));
        foreach (com.model.thrift.game.DMedica _iter34 in MedicaList)
        {
          _iter34.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (PropList != null && __isset.propList) {
        field.Name = "propList"; field.Type = TType.List; field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, PropList.Count));
        foreach (com.model.thrift.game.DProp _iter35 in PropList)
        {
          _iter35.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // A struct field is written by the nested object's own Write, between this field's begin and
      // end.
      if (PlayerProfile != null && __isset.playerProfile) {
        field.Name = "playerProfile"; field.Type = TType.Struct; field.ID = 11;
        oprot.WriteFieldBegin(field);
        PlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (BagProfile != null && __isset.bagProfile) {
        field.Name = "bagProfile"; field.Type = TType.Struct; field.ID = 12;
        oprot.WriteFieldBegin(field);
        BagProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // WriteFieldStop is what ends Read's loop; without it a reader would go on reading field
      // headers past the struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every property whether it is set or not. Append(object) uses each value's ToString,
    /// so the lists show as their type name rather than their elements, and a null value adds
    /// nothing after its label.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("AwardWrapper(");
      __sb.Append("AwardIdList: ").Append(AwardIdList);
      __sb.Append(",Res: ").Append(Res);
      __sb.Append(",KingExp: ").Append(KingExp);
      __sb.Append(",BagHeroList: ").Append(BagHeroList);
      __sb.Append(",HeroChipList: ").Append(HeroChipList);
      __sb.Append(",EquipChipList: ").Append(EquipChipList);
      __sb.Append(",EquipList: ").Append(EquipList);
      __sb.Append(",GemList: ").Append(GemList);
      __sb.Append(",MedicaList: ").Append(MedicaList);
      __sb.Append(",PropList: ").Append(PropList);
      __sb.Append(",PlayerProfile: ").Append(PlayerProfile);
      __sb.Append(",BagProfile: ").Append(BagProfile);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
