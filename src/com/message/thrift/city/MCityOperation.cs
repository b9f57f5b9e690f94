/*
 * Holds one city-operation message and moves it to and from a Thrift protocol. It has an int and a
 * string under IDs 1 and 2, nested structs under 101 to 104, lists of structs and of ints under
 * 105 to 108, and a string-to-bytes map under 1000. Property setters raise flags in __isset, and
 * Read assigns through them, so whatever arrives becomes present. Write sends only flagged fields
 * whose references are non-null, in ascending ID order. Read starts from the object's current
 * state, so fields the input lacks keep earlier values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.city
{
  [Serializable]
  public class MCityOperation : TBase
  {
    private int _opType;
    private string _id;
    private com.model.thrift.game.DCity _resCity;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    /// <summary>
    /// A second DPlayerProfile slot, separate from ResPlayerProfile: it uses ID 103 against 102,
    /// each with its own flag.
    /// </summary>
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private com.model.thrift.game.DKingdom _resKingdom;
    private List<com.model.thrift.game.DHero> _resHeroList;
    private List<com.model.thrift.game.DBuilding> _resBuildingList;
    private List<com.model.thrift.game.DDungeon> _resDungeonList;
    /// <summary>
    /// Plain 32-bit integers, carried as a List of I32 under ID 108.
    /// </summary>
    private List<int> _haveBoxDungeonLayer;
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// Per-field presence flags, raised by setters and never lowered here. Because this is a public
    /// struct field, a caller can clear one directly to keep a field out of Write.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool id;
      public bool resCity;
      public bool resPlayerProfile;
      public bool playerProfile;
      public bool resKingdom;
      public bool resHeroList;
      public bool resBuildingList;
      public bool resDungeonList;
      public bool haveBoxDungeonLayer;
      public bool extension;
    }

    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    /// <summary>
    /// Assigning null raises the flag too; Write still omits Id then because it also tests for
    /// null.
    /// </summary>
    public string Id { get { return _id; } set { __isset.id = true; _id = value; } }
    public com.model.thrift.game.DCity ResCity { get { return _resCity; } set { __isset.resCity = true; _resCity = value; } }
    public com.model.thrift.game.DPlayerProfile ResPlayerProfile { get { return _resPlayerProfile; } set { __isset.resPlayerProfile = true; _resPlayerProfile = value; } }
    public com.model.thrift.game.DPlayerProfile PlayerProfile { get { return _playerProfile; } set { __isset.playerProfile = true; _playerProfile = value; } }
    public com.model.thrift.game.DKingdom ResKingdom { get { return _resKingdom; } set { __isset.resKingdom = true; _resKingdom = value; } }
    public List<com.model.thrift.game.DHero> ResHeroList { get { return _resHeroList; } set { __isset.resHeroList = true; _resHeroList = value; } }
    public List<com.model.thrift.game.DBuilding> ResBuildingList { get { return _resBuildingList; } set { __isset.resBuildingList = true; _resBuildingList = value; } }
    public List<com.model.thrift.game.DDungeon> ResDungeonList { get { return _resDungeonList; } set { __isset.resDungeonList = true; _resDungeonList = value; } }
    public List<int> HaveBoxDungeonLayer { get { return _haveBoxDungeonLayer; } set { __isset.haveBoxDungeonLayer = true; _haveBoxDungeonLayer = value; } }
    public Dictionary<string, byte[]> Extension { get { return _extension; } set { __isset.extension = true; _extension = value; } }

    public void Read(TProtocol iprot)
    {
      TField field;
      // Opens the struct; the loop below reads field headers until a Stop field.
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) {
          break;
        }
        // Recognised IDs are 1, 2, 101 to 108 and 1000. Anything else, or a recognised ID with the
        // wrong wire type, is skipped whole so reading resumes at the next field header.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) OpType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) Id = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 101:
            if (field.Type == TType.Struct) {
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 103:
            if (field.Type == TType.Struct) {
              // PlayerProfile is rebuilt as a new instance on each arrival, and the nested Read
              // consumes through the inner Stop marker.
              PlayerProfile = new com.model.thrift.game.DPlayerProfile();
              PlayerProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 104:
            if (field.Type == TType.Struct) {
              // The kingdom struct is read into a new instance by its own Read, so a reference
              // held to an earlier ResKingdom is not updated.
              ResKingdom = new com.model.thrift.game.DKingdom();
              ResKingdom.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 105:
            if (field.Type == TType.List) {
              // Lists are replaced, not appended, when their field repeats. Each DHero is read in
              // wire order, so element order matches the sender's.
              ResHeroList = new List<com.model.thrift.game.DHero>();
              TList _list0 = iprot.ReadListBegin();
              // The count from the list header bounds the loop; a count of 0 leaves an empty,
              // non-null list with its flag raised.
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                com.model.thrift.game.DHero _elem2;
                _elem2 = new com.model.thrift.game.DHero();
                _elem2.Read(iprot);
                ResHeroList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 106:
            if (field.Type == TType.List) {
              ResBuildingList = new List<com.model.thrift.game.DBuilding>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                com.model.thrift.game.DBuilding _elem5;
                _elem5 = new com.model.thrift.game.DBuilding();
                _elem5.Read(iprot);
                ResBuildingList.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 107:
            if (field.Type == TType.List) {
              ResDungeonList = new List<com.model.thrift.game.DDungeon>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                com.model.thrift.game.DDungeon _elem8;
                _elem8 = new com.model.thrift.game.DDungeon();
                _elem8.Read(iprot);
                ResDungeonList.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 108:
            if (field.Type == TType.List) {
              // Integer elements are read with ReadI32 one after another, with no deduplication,
              // so 3, 3, 5 becomes a three-element list.
              HaveBoxDungeonLayer = new List<int>();
              TList _list9 = iprot.ReadListBegin();
              for (int _i10 = 0; _i10 < _list9.Count; ++_i10)
              {
                int _elem11;
                _elem11 = iprot.ReadI32();
                HaveBoxDungeonLayer.Add(_elem11);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 1000:
            if (field.Type == TType.Map) {
              Extension = new Dictionary<string, byte[]>();
              TMap _map12 = iprot.ReadMapBegin();
              for (int _i13 = 0; _i13 < _map12.Count; ++_i13)
              {
                string _key14;
                byte[] _val15;
                _key14 = iprot.ReadString();
                _val15 = iprot.ReadBinary();
                // Keys are set through the indexer, so a duplicate key in the input keeps only its
                // last byte array.
                Extension[_key14] = _val15;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Skipping unknown IDs lets input from senders with extra fields still parse.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Paired with every ReadFieldBegin, whether the field was read or skipped.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MCityOperation");
      oprot.WriteStructBegin(struc);
      // One TField is reused, overwritten with name, type and ID before each header.
      TField field = new TField();
      // OpType, an int, is gated only by its flag: if it was never assigned it is omitted, while
      // an explicit 0 is written.
      if (__isset.opType) {
        field.Name = "opType"; field.Type = TType.I32; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (Id != null && __isset.id) {
        field.Name = "id"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id);
        oprot.WriteFieldEnd();
      }
      if (ResCity != null && __isset.resCity) {
        field.Name = "resCity"; field.Type = TType.Struct; field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResCity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile"; field.Type = TType.Struct; field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (PlayerProfile != null && __isset.playerProfile) {
        field.Name = "playerProfile"; field.Type = TType.Struct; field.ID = 103;
        oprot.WriteFieldBegin(field);
        PlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResKingdom != null && __isset.resKingdom) {
        field.Name = "resKingdom"; field.Type = TType.Struct; field.ID = 104;
        oprot.WriteFieldBegin(field);
        ResKingdom.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResHeroList != null && __isset.resHeroList) {
        field.Name = "resHeroList"; field.Type = TType.List; field.ID = 105;
        oprot.WriteFieldBegin(field);
        // The header gives element type Struct and the current Count. The reader uses that count
        // as its loop bound, so the list must hold exactly these elements through the loop.
        oprot.WriteListBegin(new TList(TType.Struct, ResHeroList.Count));
        foreach (com.model.thrift.game.DHero _iter16 in ResHeroList)
        {
          _iter16.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ResBuildingList != null && __isset.resBuildingList) {
        field.Name = "resBuildingList"; field.Type = TType.List; field.ID = 106;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, ResBuildingList.Count));
        foreach (com.model.thrift.game.DBuilding _iter17 in ResBuildingList)
        {
          _iter17.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ResDungeonList != null && __isset.resDungeonList) {
        field.Name = "resDungeonList"; field.Type = TType.List; field.ID = 107;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, ResDungeonList.Count));
        foreach (com.model.thrift.game.DDungeon _iter18 in ResDungeonList)
        {
          _iter18.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // A null or unflagged list is omitted entirely; an empty flagged list goes out with a count
      // of 0.
      if (HaveBoxDungeonLayer != null && __isset.haveBoxDungeonLayer) {
        field.Name = "haveBoxDungeonLayer"; field.Type = TType.List; field.ID = 108;
        oprot.WriteFieldBegin(field);
        // Element type is I32 here, matching the ReadI32 loop on the reading side.
        oprot.WriteListBegin(new TList(TType.I32, HaveBoxDungeonLayer.Count));
        foreach (int _iter19 in HaveBoxDungeonLayer)
        {
          oprot.WriteI32(_iter19);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension"; field.Type = TType.Map; field.ID = 1000;
        oprot.WriteFieldBegin(field);
        // Binary values are declared under the String wire type, which is how Thrift encodes
        // binary, and each key is followed by its array via WriteBinary.
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
        // Entries follow the dictionary's enumeration order, with a second lookup per key for the
        // value.
        foreach (string _iter20 in Extension.Keys)
        {
          oprot.WriteString(_iter20);
          oprot.WriteBinary(Extension[_iter20]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the reader's field loop; without it Read would keep consuming
      // whatever follows.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MCityOperation(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",Id: ").Append(Id);
      __sb.Append(",ResCity: ").Append(ResCity);
      __sb.Append(",ResPlayerProfile: ").Append(ResPlayerProfile);
      __sb.Append(",PlayerProfile: ").Append(PlayerProfile);
      __sb.Append(",ResKingdom: ").Append(ResKingdom);
      // Lists and the Extension map print their type names, not their contents. Null references
      // print nothing and an unset OpType prints 0.
      __sb.Append(",ResHeroList: ").Append(ResHeroList);
      __sb.Append(",ResBuildingList: ").Append(ResBuildingList);
      __sb.Append(",ResDungeonList: ").Append(ResDungeonList);
      __sb.Append(",HaveBoxDungeonLayer: ").Append(HaveBoxDungeonLayer);
      __sb.Append(",Extension: ").Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
