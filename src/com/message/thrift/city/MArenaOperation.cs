/*
 * Carries one message of player and enemy ids, a DArena record, two DArena lists, a hero list, a
 * profile struct, three ints and an extension map, converted to and from the Thrift wire format.
 * Read fills the fields from a TProtocol, Write emits them, and ToString renders them as text.
 * Every property setter raises its matching flag in __isset, and Write checks those flags, so a
 * field reaches the wire only after caller code or Read has assigned it. Fields are keyed by IDs 1
 * to 10 plus 1000, and Read and Write must agree on each ID and wire type.
 */
namespace com.message.thrift.city
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  /// <summary>
  /// Marked Serializable so .NET serialization can copy instances; the nested Isset struct carries
  /// the same attribute so the presence flags travel with the values.
  /// </summary>
  [Serializable]
  public class MArenaOperation : TBase
  {
    private int _opType;
    private string _playerId;
    private string _enemyId;
    private com.model.thrift.game.DArena _reArena;
    private List<com.model.thrift.game.DArena> _reArenaList;
    private List<com.model.thrift.game.DArena> _tenArenaList;
    private int _buyNum;
    private List<com.model.thrift.game.DHero> _heroList;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private int _ranking;
    private Dictionary<string, byte[]> _extension;
    /// <summary>
    /// One flag per field, all false at construction; a flag turns true only through its setter,
    /// and nothing in this class turns it back to false.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool opType;
      public bool playerId;
      public bool enemyId;
      public bool reArena;
      public bool reArenaList;
      public bool tenArenaList;
      public bool buyNum;
      public bool heroList;
      public bool resPlayerProfile;
      public bool ranking;
      public bool extension;
    }

    /// <summary>
    /// Leaves every field at 0 or null and every flag false, so Write on a fresh instance emits
    /// only the stop marker.
    /// </summary>
    public MArenaOperation() {
    }

    public int OpType {
      get {
        return _opType;
      }
      // Assigning marks the field present even for 0; for example OpType = 0 makes Write emit
      // field 1 with value 0, whereas never assigning it emits nothing for ID 1.
      set {
        __isset.opType = true;
        this._opType = value;
      }
    }

    public string PlayerId {
      get {
        return _playerId;
      }
      // For reference fields the flag is raised even when null is assigned; Write still skips them
      // because it also checks for null.
      set {
        __isset.playerId = true;
        this._playerId = value;
      }
    }

    public string EnemyId {
      get {
        return _enemyId;
      }
      set {
        __isset.enemyId = true;
        this._enemyId = value;
      }
    }

    public com.model.thrift.game.DArena ReArena {
      get {
        return _reArena;
      }
      set {
        __isset.reArena = true;
        this._reArena = value;
      }
    }

    public List<com.model.thrift.game.DArena> ReArenaList {
      get {
        return _reArenaList;
      }
      set {
        __isset.reArenaList = true;
        this._reArenaList = value;
      }
    }

    public List<com.model.thrift.game.DArena> TenArenaList {
      get {
        return _tenArenaList;
      }
      set {
        __isset.tenArenaList = true;
        this._tenArenaList = value;
      }
    }

    public int BuyNum {
      get {
        return _buyNum;
      }
      set {
        __isset.buyNum = true;
        this._buyNum = value;
      }
    }

    public List<com.model.thrift.game.DHero> HeroList {
      get {
        return _heroList;
      }
      set {
        __isset.heroList = true;
        this._heroList = value;
      }
    }

    public com.model.thrift.game.DPlayerProfile ResPlayerProfile {
      get {
        return _resPlayerProfile;
      }
      set {
        __isset.resPlayerProfile = true;
        this._resPlayerProfile = value;
      }
    }

    public int Ranking {
      get {
        return _ranking;
      }
      set {
        __isset.ranking = true;
        this._ranking = value;
      }
    }

    public Dictionary<string, byte[]> Extension {
      get {
        return _extension;
      }
      set {
        __isset.extension = true;
        this._extension = value;
      }
    }

    /// <summary>
    /// Consumes one struct by looping over field headers until the stop marker, assigning each
    /// recognised field through its property so the matching flag is raised. Fields absent from the
    /// input keep whatever value and flag this instance already held, so reading into a reused
    /// object can mix old and new data.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker is the only way out of the loop; Write ends every struct with
        // WriteFieldStop to match this check.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatches on the numeric ID alone; the field name in the header is not consulted.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              OpType = iprot.ReadI32();
            } else { 
              // A known ID arriving with an unexpected wire type is skipped rather than failing,
              // which leaves the old value and flag untouched.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              PlayerId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              EnemyId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              // A fresh DArena is built and then filled from the stream, so any object held before
              // is replaced, not updated in place.
              ReArena = new com.model.thrift.game.DArena();
              ReArena.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                // A new list replaces any existing one and elements are appended in stream order;
                // an empty list on the wire yields an empty, non-null list with its flag set.
                ReArenaList = new List<com.model.thrift.game.DArena>();
                // The list header supplies the count that bounds the loop; the element type it
                // carries is not checked here.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  com.model.thrift.game.DArena _elem2;
                  _elem2 = new com.model.thrift.game.DArena();
                  _elem2.Read(iprot);
                  ReArenaList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                TenArenaList = new List<com.model.thrift.game.DArena>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  com.model.thrift.game.DArena _elem5;
                  _elem5 = new com.model.thrift.game.DArena();
                  _elem5.Read(iprot);
                  TenArenaList.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              BuyNum = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.List) {
              {
                HeroList = new List<com.model.thrift.game.DHero>();
                TList _list6 = iprot.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  com.model.thrift.game.DHero _elem8;
                  _elem8 = new com.model.thrift.game.DHero();
                  _elem8.Read(iprot);
                  HeroList.Add(_elem8);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              Ranking = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // ID 1000 sits apart from the numbered message fields and holds the string-to-bytes
          // extension map.
          case 1000:
            if (field.Type == TType.Map) {
              {
                Extension = new Dictionary<string, byte[]>();
                TMap _map9 = iprot.ReadMapBegin();
                for( int _i10 = 0; _i10 < _map9.Count; ++_i10)
                {
                  string _key11;
                  byte[] _val12;
                  _key11 = iprot.ReadString();
                  _val12 = iprot.ReadBinary();
                  // Indexer assignment lets a repeated key overwrite the earlier value, so the
                  // last occurrence wins rather than throwing as Add would.
                  Extension[_key11] = _val12;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so input carrying extra fields still reads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Each field must be closed before the next ReadFieldBegin, for handled and skipped fields
        // alike.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits only the flagged fields in ascending ID order, then the stop marker, inside a struct
    /// named after the class.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MArenaOperation");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; its Name, Type and ID are overwritten before each
      // WriteFieldBegin.
      TField field = new TField();
      // Int fields have no null state, so the flag alone decides whether they are written, and a
      // flagged 0 is written.
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      // Reference fields need both a raised flag and a non-null value; for example PlayerId = null
      // raises the flag, yet nothing is written for ID 2.
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PlayerId);
        oprot.WriteFieldEnd();
      }
      if (EnemyId != null && __isset.enemyId) {
        field.Name = "enemyId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(EnemyId);
        oprot.WriteFieldEnd();
      }
      if (ReArena != null && __isset.reArena) {
        field.Name = "reArena";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        ReArena.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ReArenaList != null && __isset.reArenaList) {
        field.Name = "reArenaList";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The header states element type and count ahead of the elements, which is how Read
          // knows how many DArena structs follow; each element then writes itself as a nested
          // struct.
          oprot.WriteListBegin(new TList(TType.Struct, ReArenaList.Count));
          foreach (com.model.thrift.game.DArena _iter13 in ReArenaList)
          {
            _iter13.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (TenArenaList != null && __isset.tenArenaList) {
        field.Name = "tenArenaList";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, TenArenaList.Count));
          foreach (com.model.thrift.game.DArena _iter14 in TenArenaList)
          {
            _iter14.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.buyNum) {
        field.Name = "buyNum";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BuyNum);
        oprot.WriteFieldEnd();
      }
      if (HeroList != null && __isset.heroList) {
        field.Name = "heroList";
        field.Type = TType.List;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, HeroList.Count));
          foreach (com.model.thrift.game.DHero _iter15 in HeroList)
          {
            _iter15.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.ranking) {
        field.Name = "ranking";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ranking);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // Values are declared with the string wire type but written with WriteBinary; Thrift
          // encodes binary under that same type, and Read pairs it with ReadBinary.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          // Keys come out in dictionary enumeration order, and each key is looked up again to
          // fetch its value.
          foreach (string _iter16 in Extension.Keys)
          {
            oprot.WriteString(_iter16);
            oprot.WriteBinary(Extension[_iter16]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker closes the field list; without it Read would keep treating the following
      // bytes as field headers.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds one line of text from every field regardless of its flag, so an unset int shows as 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MArenaOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",PlayerId: ");
      __sb.Append(PlayerId);
      __sb.Append(",EnemyId: ");
      __sb.Append(EnemyId);
      __sb.Append(",ReArena: ");
      // Nested structs render through their own ToString, with <null> for an absent one.
      __sb.Append(ReArena == null ? "<null>" : ReArena.ToString());
      __sb.Append(",ReArenaList: ");
      // Lists and the map are appended as objects, so the text is the collection's own ToString
      // rather than its elements; a null string or collection appends nothing.
      __sb.Append(ReArenaList);
      __sb.Append(",TenArenaList: ");
      __sb.Append(TenArenaList);
      __sb.Append(",BuyNum: ");
      __sb.Append(BuyNum);
      __sb.Append(",HeroList: ");
      __sb.Append(HeroList);
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile == null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",Ranking: ");
      __sb.Append(Ranking);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
