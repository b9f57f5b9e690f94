/*
 * Converts one record of city, hero, bag, profile, VIP and award data to and from the Thrift wire
 * format. Each property setter also raises a matching flag in __isset, and Write consults those
 * flags, together with null checks for reference types, to decide which fields go on the wire.
 * Read loops over tagged fields until the stop marker and assigns through the same setters, so a
 * field that was read ends up both stored and flagged. Unknown field IDs and fields with an
 * unexpected wire type are skipped, so peers with more or fewer fields can still exchange this
 * record. ToString builds a one-line debug dump.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
	/// <summary>
	/// Plain static ints rather than const, read at run time. OpType is an ordinary int, and
	/// nothing in this class checks it against these values, so any int survives a Read/Write round
	/// trip unchanged.
	/// </summary>
	public static class MHotelOperationConstants {
		public static int SUMMON_HERO = 1;
		public static int SUMMON_TEN_HERO = 2;
		public static int GIFT_CERTIFICATE = 3;
		public static int PREVIEW_HEROLIST = 4;
		public static int SOUL_BOX = 5;
		public static int RAND_SOUL_HERO = 6;
	}

  [Serializable]
  public class MHotelOperation : TBase
  {
    /// <summary>
    /// Backing fields are only touched through their properties in Read, Write and ToString;
    /// assigning a backing field directly inside the class would store a value without raising its
    /// __isset flag, and Write would then drop it.
    /// </summary>
    private string _cityId;
    private int _opType;
    private int _job;
    private string _propId;
    private string _soulBoxSelectHero;
    private com.model.thrift.game.DHero _resHero;
    private com.model.thrift.game.DCity _resCity;
    private List<com.model.thrift.game.DChip> _heroChipList;
    private com.model.thrift.game.DBag _bagProfile;
    private com.model.thrift.game.DPlayerProfile _resPlayerProfile;
    private List<string> _previewHeroList;
    private List<com.model.thrift.game.DHero> _resTenHeroList;
    private List<com.model.thrift.game.DHero> _trueHeroList;
    private com.model.thrift.game.DHero _hero;
    private com.model.thrift.game.DVip _vip;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    private List<string> _awardIdList;
    /// <summary>
    /// Field 1000 is a string-to-raw-bytes map, kept apart from the typed fields 1–5 and 101–112 in
    /// the ID space.
    /// </summary>
    private Dictionary<string, byte[]> _extension;

	  /// <summary>
	  /// One flag per field, named after it. A default struct has every flag false, meaning nothing
	  /// has been assigned yet.
	  /// </summary>
	  [Serializable]
	  public struct Isset {
	    public bool cityId;
	    public bool opType;
	    public bool job;
	    public bool propId;
	    public bool soulBoxSelectHero;
	    public bool resHero;
	    public bool resCity;
	    public bool heroChipList;
	    public bool bagProfile;
	    public bool resPlayerProfile;
	    public bool previewHeroList;
	    public bool resTenHeroList;
	    public bool trueHeroList;
	    public bool hero;
	    public bool vip;
	    public bool award;
	    public bool awardIdList;
	    public bool extension;
	  }

    /// <summary>
    /// Leaves every field at its default and every flag false, so Write on a fresh instance emits
    /// only the stop marker.
    /// </summary>
    public MHotelOperation() {
    }

    public string CityId {
      get {
        return _cityId;
      }
      set {
        // The flag is raised even when null is assigned; Write still omits the field then because
        // it also checks for null.
        __isset.cityId = true;
        this._cityId = value;
      }
    }

    public int OpType {
      get {
        return _opType;
      }
      set {
        // For a value-typed field the flag is the only record of assignment: after OpType = 0 the
        // flag is true and Write sends 0, while an untouched instance also reads 0 but sends
        // nothing.
        __isset.opType = true;
        this._opType = value;
      }
    }

    public int Job {
      get {
        return _job;
      }
      set {
        __isset.job = true;
        this._job = value;
      }
    }

    public string PropId {
      get {
        return _propId;
      }
      set {
        __isset.propId = true;
        this._propId = value;
      }
    }

    public string SoulBoxSelectHero {
      get {
        return _soulBoxSelectHero;
      }
      set {
        __isset.soulBoxSelectHero = true;
        this._soulBoxSelectHero = value;
      }
    }

    public com.model.thrift.game.DHero ResHero {
      get {
        return _resHero;
      }
      set {
        __isset.resHero = true;
        this._resHero = value;
      }
    }

    public com.model.thrift.game.DCity ResCity {
      get {
        return _resCity;
      }
      set {
        __isset.resCity = true;
        this._resCity = value;
      }
    }

    public List<com.model.thrift.game.DChip> HeroChipList {
      get {
        return _heroChipList;
      }
      set {
        __isset.heroChipList = true;
        this._heroChipList = value;
      }
    }

    public com.model.thrift.game.DBag BagProfile {
      get {
        return _bagProfile;
      }
      set {
        __isset.bagProfile = true;
        this._bagProfile = value;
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

    public List<string> PreviewHeroList {
      get {
        return _previewHeroList;
      }
      set {
        __isset.previewHeroList = true;
        this._previewHeroList = value;
      }
    }

    public List<com.model.thrift.game.DHero> ResTenHeroList {
      get {
        return _resTenHeroList;
      }
      set {
        __isset.resTenHeroList = true;
        this._resTenHeroList = value;
      }
    }

    public List<com.model.thrift.game.DHero> TrueHeroList {
      get {
        return _trueHeroList;
      }
      set {
        __isset.trueHeroList = true;
        this._trueHeroList = value;
      }
    }

    public com.model.thrift.game.DHero Hero {
      get {
        return _hero;
      }
      set {
        __isset.hero = true;
        this._hero = value;
      }
    }

    public com.model.thrift.game.DVip Vip {
      get {
        return _vip;
      }
      set {
        __isset.vip = true;
        this._vip = value;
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

    public List<string> AwardIdList {
      get {
        return _awardIdList;
      }
      set {
        __isset.awardIdList = true;
        this._awardIdList = value;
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
    /// A public mutable struct, so callers can clear a flag to keep a field out of Write; copying
    /// __isset to a local variable copies the struct, and changes to that copy do not affect this
    /// object.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Fills this object from the protocol's current struct. Fields absent from the input are left
    /// as they were, flags included, so reading into a reused instance can mix old and new values.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Ends only on a Stop field; the reader itself decides when input is exhausted or malformed.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Each case accepts a field only if its wire type matches the declared one; a mismatch
        // such as ID 2 arriving as a string is skipped whole rather than misread.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              CityId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // Assigning through the property raises __isset.opType, so a value read from input,
              // even 0, is written again by Write.
              OpType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Job = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              PropId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              SoulBoxSelectHero = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // A fresh instance is created before reading; the nested Read consumes the inner
              // struct up to its own stop marker and leaves the stream at the next outer field.
              ResHero = new com.model.thrift.game.DHero();
              ResHero.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResCity = new com.model.thrift.game.DCity();
              ResCity.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.List) {
              {
                // A new list is allocated each time this field appears, so a repeated field 103
                // replaces the earlier list instead of appending to it.
                HeroChipList = new List<com.model.thrift.game.DChip>();
                TList _list0 = iprot.ReadListBegin();
                // The element count comes from the list header; with a count of 0 the loop body
                // never runs and the property holds an empty, non-null list.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  com.model.thrift.game.DChip _elem2;
                  _elem2 = new com.model.thrift.game.DChip();
                  _elem2.Read(iprot);
                  HeroChipList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.Struct) {
              BagProfile = new com.model.thrift.game.DBag();
              BagProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.Struct) {
              ResPlayerProfile = new com.model.thrift.game.DPlayerProfile();
              ResPlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.List) {
              {
                PreviewHeroList = new List<string>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  string _elem5;
                  _elem5 = null;
                  _elem5 = iprot.ReadString();
                  PreviewHeroList.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.List) {
              {
                ResTenHeroList = new List<com.model.thrift.game.DHero>();
                TList _list6 = iprot.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  com.model.thrift.game.DHero _elem8;
                  _elem8 = new com.model.thrift.game.DHero();
                  _elem8.Read(iprot);
                  ResTenHeroList.Add(_elem8);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 108:
            if (field.Type == TType.List) {
              {
                TrueHeroList = new List<com.model.thrift.game.DHero>();
                TList _list9 = iprot.ReadListBegin();
                for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                {
                  com.model.thrift.game.DHero _elem11;
                  _elem11 = new com.model.thrift.game.DHero();
                  _elem11.Read(iprot);
                  TrueHeroList.Add(_elem11);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 109:
            if (field.Type == TType.Struct) {
              Hero = new com.model.thrift.game.DHero();
              Hero.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 110:
            if (field.Type == TType.Struct) {
              Vip = new com.model.thrift.game.DVip();
              Vip.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 111:
            if (field.Type == TType.Struct) {
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 112:
            if (field.Type == TType.List) {
              {
                AwardIdList = new List<string>();
                TList _list12 = iprot.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  string _elem14;
                  _elem14 = null;
                  _elem14 = iprot.ReadString();
                  AwardIdList.Add(_elem14);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                // The map is rebuilt from scratch for each occurrence of field 1000.
                Extension = new Dictionary<string, byte[]>();
                TMap _map15 = iprot.ReadMapBegin();
                for( int _i16 = 0; _i16 < _map15.Count; ++_i16)
                {
                  string _key17;
                  byte[] _val18;
                  _key17 = iprot.ReadString();
                  _val18 = iprot.ReadBinary();
                  // Uses the indexer, not Add, so a repeated key in the input overwrites the
                  // earlier value instead of throwing; keys "a","a" with values X then Y leave one
                  // entry a→Y.
                  Extension[_key17] = _val18;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are consumed and discarded, which lets this reader accept records from
          // peers that define extra fields.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes the field; it is called after every case, skipped fields included, keeping
        // begin/end pairs balanced.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the fields in ascending ID order (1–5, 101–112, then 1000), each guarded by its
    /// __isset flag and, for reference types, by a null check. It finishes with the stop marker
    /// that ends Read's loop on the other side.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MHotelOperation");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; Name, Type and ID are all overwritten before each
      // WriteFieldBegin, so no value leaks from one field to the next.
      TField field = new TField();
      // Both conditions are required: a flagged null is omitted, and a non-null value whose flag
      // was cleared is omitted too.
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      // Only the flag is checked because an int cannot be null.
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (__isset.job) {
        field.Name = "job";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Job);
        oprot.WriteFieldEnd();
      }
      if (PropId != null && __isset.propId) {
        field.Name = "propId";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PropId);
        oprot.WriteFieldEnd();
      }
      if (SoulBoxSelectHero != null && __isset.soulBoxSelectHero) {
        field.Name = "soulBoxSelectHero";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SoulBoxSelectHero);
        oprot.WriteFieldEnd();
      }
      if (ResHero != null && __isset.resHero) {
        field.Name = "resHero";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResHero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResCity != null && __isset.resCity) {
        field.Name = "resCity";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResCity.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (HeroChipList != null && __isset.heroChipList) {
        field.Name = "heroChipList";
        field.Type = TType.List;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken from the list before iterating, so the list must not change
          // during the write; a null element would throw at the Write call.
          oprot.WriteListBegin(new TList(TType.Struct, HeroChipList.Count));
          foreach (com.model.thrift.game.DChip _iter19 in HeroChipList)
          {
            _iter19.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (BagProfile != null && __isset.bagProfile) {
        field.Name = "bagProfile";
        field.Type = TType.Struct;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        BagProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPlayerProfile != null && __isset.resPlayerProfile) {
        field.Name = "resPlayerProfile";
        field.Type = TType.Struct;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        ResPlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (PreviewHeroList != null && __isset.previewHeroList) {
        field.Name = "previewHeroList";
        field.Type = TType.List;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, PreviewHeroList.Count));
          foreach (string _iter20 in PreviewHeroList)
          {
            oprot.WriteString(_iter20);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResTenHeroList != null && __isset.resTenHeroList) {
        field.Name = "resTenHeroList";
        field.Type = TType.List;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResTenHeroList.Count));
          foreach (com.model.thrift.game.DHero _iter21 in ResTenHeroList)
          {
            _iter21.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (TrueHeroList != null && __isset.trueHeroList) {
        field.Name = "trueHeroList";
        field.Type = TType.List;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, TrueHeroList.Count));
          foreach (com.model.thrift.game.DHero _iter22 in TrueHeroList)
          {
            _iter22.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Hero != null && __isset.hero) {
        field.Name = "hero";
        field.Type = TType.Struct;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        Hero.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Vip != null && __isset.vip) {
        field.Name = "vip";
        field.Type = TType.Struct;
        field.ID = 110;
        oprot.WriteFieldBegin(field);
        Vip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Award != null && __isset.award) {
        field.Name = "award";
        field.Type = TType.Struct;
        field.ID = 111;
        oprot.WriteFieldBegin(field);
        Award.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (AwardIdList != null && __isset.awardIdList) {
        field.Name = "awardIdList";
        field.Type = TType.List;
        field.ID = 112;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, AwardIdList.Count));
          foreach (string _iter23 in AwardIdList)
          {
            oprot.WriteString(_iter23);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // Thrift encodes binary with the string type ID, so String is declared for the values
          // even though they are written with WriteBinary, matching ReadBinary in Read.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          // Dictionary enumeration order is unspecified, so entry order on the wire can vary
          // between runs; Read does not depend on that order.
          foreach (string _iter24 in Extension.Keys)
          {
            oprot.WriteString(_iter24);
            oprot.WriteBinary(Extension[_iter24]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Without this marker a reader would run past the end of the struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists are skipped by Read and Write whenever their flags are off, but ToString prints every
    /// field whatever its flag state. Null nested structs print as "&lt;null&gt;", while null
    /// strings print as nothing.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MHotelOperation(");
      __sb.Append("CityId: ");
      __sb.Append(CityId);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",Job: ");
      __sb.Append(Job);
      __sb.Append(",PropId: ");
      __sb.Append(PropId);
      __sb.Append(",SoulBoxSelectHero: ");
      __sb.Append(SoulBoxSelectHero);
      __sb.Append(",ResHero: ");
      __sb.Append(ResHero== null ? "<null>" : ResHero.ToString());
      __sb.Append(",ResCity: ");
      __sb.Append(ResCity== null ? "<null>" : ResCity.ToString());
      __sb.Append(",HeroChipList: ");
      // StringBuilder.Append(object) calls the list's ToString, which prints the generic type name
      // rather than the elements; the same holds for the other lists and the Extension map.
      __sb.Append(HeroChipList);
      __sb.Append(",BagProfile: ");
      __sb.Append(BagProfile== null ? "<null>" : BagProfile.ToString());
      __sb.Append(",ResPlayerProfile: ");
      __sb.Append(ResPlayerProfile== null ? "<null>" : ResPlayerProfile.ToString());
      __sb.Append(",PreviewHeroList: ");
      __sb.Append(PreviewHeroList);
      __sb.Append(",ResTenHeroList: ");
      __sb.Append(ResTenHeroList);
      __sb.Append(",TrueHeroList: ");
      __sb.Append(TrueHeroList);
      __sb.Append(",Hero: ");
      __sb.Append(Hero== null ? "<null>" : Hero.ToString());
      __sb.Append(",Vip: ");
      __sb.Append(Vip== null ? "<null>" : Vip.ToString());
      __sb.Append(",Award: ");
      __sb.Append(Award== null ? "<null>" : Award.ToString());
      __sb.Append(",AwardIdList: ");
      __sb.Append(AwardIdList);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
