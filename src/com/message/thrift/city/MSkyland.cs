/*
 * Holds one message of eleven optional fields and converts it to and from the Thrift wire format
 * through a TProtocol. Each property setter raises a matching flag in __isset, and Write consults
 * those flags, so only fields that were assigned, or that Read found in the input, are emitted.
 * Read stores values through the same setters, so a decoded message keeps its presence flags when
 * it is written out again. Fields 1 to 7 are integers, longs and strings, 101 to 103 are nested
 * structs that read and write themselves, and 1000 is a map from strings to raw bytes.
 */
namespace com.message.thrift.city {
  using System;
  using System.Collections.Generic;
  using System.Text;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  [Serializable]
  public class MSkyland : TBase
  {
    /// <summary>
    /// Value-type fields start at 0, and Write emits them only when their flag is set, so an unset
    /// field and one explicitly set to 0 look different on the wire.
    /// </summary>
    private int _opType;
    private string _skylandId;
    private int _difficulty;
    private string _cityId;
    private string _bagId;
    private long _startTime;
    private long _endTime;
    /// <summary>
    /// Nested struct fields start null; Write leaves them out while null, even if the flag is set.
    /// </summary>
    private com.model.thrift.game.DSkyland _resSkyLevel;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    /// <summary>
    /// Field 1000 on the wire: string keys mapped to uninterpreted byte arrays.
    /// </summary>
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// Public presence flags; clearing one hides that field from Write without touching its value,
    /// and setting one directly makes Write emit whatever value the field holds, including 0.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool opType;
      public bool skylandId;
      public bool difficulty;
      public bool cityId;
      public bool bagId;
      public bool startTime;
      public bool endTime;
      public bool resSkyLevel;
      public bool resPlayerProfile;
      public bool award;
      public bool extension;
    }

    /// <summary>
    /// All flags start false, so a freshly built instance writes only an empty struct: the begin
    /// marker, the stop marker and the end.
    /// </summary>
    public MSkyland() {
    }

    public int OpType {
      get {
        return _opType;
      }
      // The flag is raised even when the value equals the default, so OpType = 0 still makes Write
      // emit field 1 with value 0.
      set {
        __isset.opType = true;
        this._opType = value;
      }
    }

    public string SkylandId {
      get {
        return _skylandId;
      }
      // Assigning null still raises the flag, but Write also checks for null, so a null SkylandId
      // is left out.
      set {
        __isset.skylandId = true;
        this._skylandId = value;
      }
    }

    public int Difficulty {
      get {
        return _difficulty;
      }
      set {
        __isset.difficulty = true;
        this._difficulty = value;
      }
    }

    public string CityId {
      get {
        return _cityId;
      }
      set {
        __isset.cityId = true;
        this._cityId = value;
      }
    }

    public string BagId {
      get {
        return _bagId;
      }
      set {
        __isset.bagId = true;
        this._bagId = value;
      }
    }

    public long StartTime {
      get {
        return _startTime;
      }
      set {
        __isset.startTime = true;
        this._startTime = value;
      }
    }

    public long EndTime {
      get {
        return _endTime;
      }
      set {
        __isset.endTime = true;
        this._endTime = value;
      }
    }

    public com.model.thrift.game.DSkyland ResSkyLevel {
      get {
        return _resSkyLevel;
      }
      set {
        __isset.resSkyLevel = true;
        this._resSkyLevel = value;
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

    public com.fennodex.framework.message.common.AwardWrapper Award {
      get {
        return _award;
      }
      set {
        __isset.award = true;
        this._award = value;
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
    /// Reads field headers until the stop marker, and assigns each known ID that arrives with the
    /// expected type through its property. Unknown IDs and type mismatches are skipped, so input
    /// carrying extra fields still decodes. Read does not reset the object first, so fields missing
    /// from the input keep any earlier values and flags.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker ends the struct; without this break the loop would go on reading bytes
        // that belong to whatever follows.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // If a sender uses another type for ID 1, the value is skipped as a whole instead of
            // being read as an I32, which would throw the stream out of step.
            if (field.Type == TType.I32) {
              OpType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              SkylandId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Difficulty = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              CityId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              BagId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              StartTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I64) {
              EndTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // A new instance is made for each occurrence, so if field 101 appears twice the
              // second value replaces the first.
              ResSkyLevel = new com.model.thrift.game.DSkyland();
              ResSkyLevel.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                // Any existing Extension is replaced. A key repeated inside the map keeps its last
                // value because the indexer overwrites, where Add would throw.
                Extension = new Dictionary<string, byte[]>();
                TMap _map6 = iprot.ReadMapBegin();
                // The loop count comes from the map header, so a header count of 3 reads exactly
                // three key/value pairs.
                for( int _i7 = 0; _i7 < _map6.Count; ++_i7)
                {
                  string _key8;
                  byte[] _val9;
                  _key8 = iprot.ReadString();
                  _val9 = iprot.ReadBinary();
                  Extension[_key8] = _val9;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, skipped ones included, so the protocol stays in step before the
        // next header is read.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits fields in ID order. Value fields are guarded only by their flag, reference fields also
    /// by a null check. The stop marker at the end is what Read's loop waits for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MSkyland");
      oprot.WriteStructBegin(struc);
      // One TField is reused, and each block overwrites its name, type and ID before
      // WriteFieldBegin.
      TField field = new TField();
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (SkylandId != null && __isset.skylandId) {
        field.Name = "skylandId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SkylandId);
        oprot.WriteFieldEnd();
      }
      if (__isset.difficulty) {
        field.Name = "difficulty";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Difficulty);
        oprot.WriteFieldEnd();
      }
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      if (BagId != null && __isset.bagId) {
        field.Name = "bagId";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagId);
        oprot.WriteFieldEnd();
      }
      if (__isset.startTime) {
        field.Name = "startTime";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(StartTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.endTime) {
        field.Name = "endTime";
        field.Type = TType.I64;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(EndTime);
        oprot.WriteFieldEnd();
      }
      if (ResSkyLevel != null && __isset.resSkyLevel) {
        field.Name = "resSkyLevel";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResSkyLevel.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Award != null && __isset.award) {
        field.Name = "award";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        Award.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // The value type is declared as String because Thrift carries binary data with the
          // string wire type. The count comes from Extension.Count and must match the number of
          // pairs the loop writes.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter10 in Extension.Keys)
          {
            oprot.WriteString(_iter10);
            oprot.WriteBinary(Extension[_iter10]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Without the stop marker a reader of this struct would not know where it ends.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whatever its flag. A null string appends nothing, null nested structs
    /// print "&lt;null&gt;", and Extension is shown through the dictionary's own ToString, which
    /// gives its type name rather than its entries.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MSkyland(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",SkylandId: ");
      __sb.Append(SkylandId);
      __sb.Append(",Difficulty: ");
      __sb.Append(Difficulty);
      __sb.Append(",CityId: ");
      __sb.Append(CityId);
      __sb.Append(",BagId: ");
      __sb.Append(BagId);
      __sb.Append(",StartTime: ");
      __sb.Append(StartTime);
      __sb.Append(",EndTime: ");
      __sb.Append(EndTime);
      __sb.Append(",ResSkyLevel: ");
      __sb.Append(ResSkyLevel== null ? "<null>" : ResSkyLevel.ToString());
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",Award: ");
      __sb.Append(Award== null ? "<null>" : Award.ToString());
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
