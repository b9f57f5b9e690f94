/*
 * Holds one dungeon record of 28 typed fields and converts it to and from the Thrift wire format.
 * Each property setter records in a shared Isset flag that the field was assigned. Write emits
 * only fields whose flag is set and, for reference types, whose value is non-null. Read walks the
 * incoming fields by numeric ID, assigns matching ones through the same setters so their flags
 * come on, and skips anything unknown or of the wrong type. The constructor sets four integer
 * fields up front, so those are sent even if a caller never touches them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.model.thrift.game
{
  /// <summary>
  /// Serializable Thrift struct whose field IDs 1 to 28 are fixed by the cases in Read and the ID
  /// assignments in Write; changing an ID on one side only breaks compatibility with peers.
  /// </summary>
  [Serializable]
  public class DDungeon : TBase
  {

    /// <summary>
    /// One flag per wire field, named after the lowercase wire name; a flag is true once the
    /// property was assigned, by a caller or by Read, and gates whether Write sends that field.
    /// </summary>
    [Serializable]
    public struct Isset {
      /// <summary>
      /// Set by the Id_I setter and by Read when field 1 arrives as a string.
      /// </summary>
      public bool id_I;
      public bool state;
      public bool heros;
      public bool city_id;
      public bool opentime;
      public bool layer;
      public bool refId;
      public bool mark;
      public bool monsterIdx;
      public bool monsterBlood;
      public bool fightTime;
      public bool fightState;
      public bool monsterDeadStamp;
      public bool startFight;
      public bool skillTime;
      public bool challenageState;
      public bool eleMatching;
      public bool startCollectExpTime;
      public bool collectTime;
      public bool tiredTime;
      public bool overTired;
      public bool kexp;
      public bool timeType;
      public bool boxNum;
      public bool startDropBoxTime;
      public bool refreshBox;
      public bool awardNum;
      public bool totalCollect;
    }

    #region Public Instance Fields

    /// <summary>
    /// Backing store for wire field 1; it stays null until assigned.
    /// </summary>
    private string _id_I;
    public string Id_I {
      get {
        return _id_I;
      }
      // Any assignment marks the field as set, including null or a repeat of the current value;
      // Write still skips it while the value is null.
      set {
        __isset.id_I = true;
        this._id_I = value;
      }
    }

    /// <summary>
    /// Wire field 2; the constructor initialises it to 0 and marks it set, so it is written by
    /// default.
    /// </summary>
    private int _state;
    public int State {
      get {
        return _state;
      }
      set {
        __isset.state = true;
        this._state = value;
      }
    }

    /// <summary>
    /// Wire field 3; the setter keeps the list reference it is given, so later changes to that list
    /// show up in the next Write.
    /// </summary>
    private List<DDungeonHero> _heros;
    public List<DDungeonHero> Heros {
      get {
        return _heros;
      }
      set {
        __isset.heros = true;
        this._heros = value;
      }
    }

    private string _city_id;
    public string City_id {
      get {
        return _city_id;
      }
      set {
        __isset.city_id = true;
        this._city_id = value;
      }
    }

    /// <summary>
    /// Wire field 5, written as a 64-bit integer; unlike the four constructor defaults it is
    /// omitted until assigned, even though it reads as 0.
    /// </summary>
    private long _opentime;
    public long Opentime {
      get {
        return _opentime;
      }
      set {
        __isset.opentime = true;
        this._opentime = value;
      }
    }

    /// <summary>
    /// Wire field 6; an unassigned Layer reads as 0 locally but is not sent at all, so a receiver
    /// keeps whatever value it already had.
    /// </summary>
    private int _layer;
    public int Layer {
      get {
        return _layer;
      }
      set {
        __isset.layer = true;
        this._layer = value;
      }
    }

    private string _refId;
    public string RefId {
      get {
        return _refId;
      }
      set {
        __isset.refId = true;
        this._refId = value;
      }
    }

    /// <summary>
    /// Wire field 8; preset to 0L and marked set by the constructor.
    /// </summary>
    private long _mark;
    public long Mark {
      get {
        return _mark;
      }
      set {
        __isset.mark = true;
        this._mark = value;
      }
    }

    private int _monsterIdx;
    public int MonsterIdx {
      get {
        return _monsterIdx;
      }
      set {
        __isset.monsterIdx = true;
        this._monsterIdx = value;
      }
    }

    private long _monsterBlood;
    public long MonsterBlood {
      get {
        return _monsterBlood;
      }
      set {
        __isset.monsterBlood = true;
        this._monsterBlood = value;
      }
    }

    private long _fightTime;
    public long FightTime {
      get {
        return _fightTime;
      }
      set {
        __isset.fightTime = true;
        this._fightTime = value;
      }
    }

    /// <summary>
    /// Wire field 12; preset to 0 and marked set by the constructor.
    /// </summary>
    private int _fightState;
    public int FightState {
      get {
        return _fightState;
      }
      set {
        __isset.fightState = true;
        this._fightState = value;
      }
    }

    /// <summary>
    /// Wire field 13, sent as a map of 32-bit keys to 64-bit values; null is never written even
    /// when flagged.
    /// </summary>
    private Dictionary<int, long> _monsterDeadStamp;
    public Dictionary<int, long> MonsterDeadStamp {
      get {
        return _monsterDeadStamp;
      }
      set {
        __isset.monsterDeadStamp = true;
        this._monsterDeadStamp = value;
      }
    }

    private long _startFight;
    public long StartFight {
      get {
        return _startFight;
      }
      set {
        __isset.startFight = true;
        this._startFight = value;
      }
    }

    private long _skillTime;
    public long SkillTime {
      get {
        return _skillTime;
      }
      set {
        __isset.skillTime = true;
        this._skillTime = value;
      }
    }

    /// <summary>
    /// Wire field 16; preset to 0 and marked set by the constructor, like State, Mark and
    /// FightState.
    /// </summary>
    private int _challenageState;
    public int ChallenageState {
      get {
        return _challenageState;
      }
      set {
        __isset.challenageState = true;
        this._challenageState = value;
      }
    }

    private int _eleMatching;
    public int EleMatching {
      get {
        return _eleMatching;
      }
      set {
        __isset.eleMatching = true;
        this._eleMatching = value;
      }
    }

    private long _startCollectExpTime;
    public long StartCollectExpTime {
      get {
        return _startCollectExpTime;
      }
      set {
        __isset.startCollectExpTime = true;
        this._startCollectExpTime = value;
      }
    }

    private long _collectTime;
    public long CollectTime {
      get {
        return _collectTime;
      }
      set {
        __isset.collectTime = true;
        this._collectTime = value;
      }
    }

    private long _tiredTime;
    public long TiredTime {
      get {
        return _tiredTime;
      }
      set {
        __isset.tiredTime = true;
        this._tiredTime = value;
      }
    }

    /// <summary>
    /// Wire field 21; false and unset are distinct on the wire: false is sent only after an
    /// explicit assignment or a Read of this field.
    /// </summary>
    private bool _overTired;
    public bool OverTired {
      get {
        return _overTired;
      }
      set {
        __isset.overTired = true;
        this._overTired = value;
      }
    }

    /// <summary>
    /// Wire field 22, carried as a double.
    /// </summary>
    private double _kexp;
    public double Kexp {
      get {
        return _kexp;
      }
      set {
        __isset.kexp = true;
        this._kexp = value;
      }
    }

    private int _timeType;
    public int TimeType {
      get {
        return _timeType;
      }
      set {
        __isset.timeType = true;
        this._timeType = value;
      }
    }

    private int _boxNum;
    public int BoxNum {
      get {
        return _boxNum;
      }
      set {
        __isset.boxNum = true;
        this._boxNum = value;
      }
    }

    private long _startDropBoxTime;
    public long StartDropBoxTime {
      get {
        return _startDropBoxTime;
      }
      set {
        __isset.startDropBoxTime = true;
        this._startDropBoxTime = value;
      }
    }

    /// <summary>
    /// Wire field 26; like OverTired, its default false is not sent unless the flag has been set.
    /// </summary>
    private bool _refreshBox;
    public bool RefreshBox {
      get {
        return _refreshBox;
      }
      set {
        __isset.refreshBox = true;
        this._refreshBox = value;
      }
    }

    /// <summary>
    /// Wire field 27, a list of doubles; an empty list is written as a zero-length list, while null
    /// is omitted.
    /// </summary>
    private List<double> _awardNum;
    public List<double> AwardNum {
      get {
        return _awardNum;
      }
      set {
        __isset.awardNum = true;
        this._awardNum = value;
      }
    }

    /// <summary>
    /// Wire field 28, a map from string keys to 64-bit values.
    /// </summary>
    private Dictionary<string, long> _totalCollect;
    public Dictionary<string, long> TotalCollect {
      get {
        return _totalCollect;
      }
      set {
        __isset.totalCollect = true;
        this._totalCollect = value;
      }
    }

    /// <summary>
    /// Public so callers can read the flags or clear one to stop Write from sending that field; the
    /// flags start false except the four the constructor sets.
    /// </summary>
    public Isset __isset;

    #endregion

    /// <summary>
    /// Presets State, Mark, FightState and ChallenageState to zero and flags them, so a fresh
    /// instance serialises exactly these four fields; every other field is absent until assigned.
    /// </summary>
    public DDungeon() {
      this._state = 0;
      this.__isset.state = true;
      this._mark = 0L;
      this.__isset.mark = true;
      this._fightState = 0;
      this.__isset.fightState = true;
      this._challenageState = 0;
      this.__isset.challenageState = true;
    }

    /// <summary>
    /// Reads fields until the protocol reports a Stop marker, dispatching on field ID. The fields
    /// are not reset first, so any field missing from the input keeps its current value and flag,
    /// including the constructor defaults. A field whose wire type does not match the expected one
    /// is skipped rather than rejected. For example, field 6 arriving as a string leaves Layer
    /// unchanged.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Each iteration consumes one field header; the matching ReadFieldEnd at the bottom of the
        // loop must run for every header, including skipped ones.
        field = iprot.ReadFieldBegin();
        // The Stop type is the only exit from the loop; Write always ends with WriteFieldStop to
        // produce it.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Id_I = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              State = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // A fresh list replaces any existing Heros, so repeated Reads do not append to an
            // earlier list.
            if (field.Type == TType.List) {
              {
                Heros = new List<DDungeonHero>();
                // The element count comes from the list header; a count of zero yields an empty,
                // flagged list rather than null.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  DDungeonHero _elem2 = new DDungeonHero();
                  _elem2 = new DDungeonHero();
                  // Each hero consumes its own nested struct from the same protocol, so the stream
                  // position advances past it before the next element.
                  _elem2.Read(iprot);
                  Heros.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              City_id = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              Opentime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Layer = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              RefId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I64) {
              Mark = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              MonsterIdx = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I64) {
              MonsterBlood = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I64) {
              FightTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              FightState = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.Map) {
              {
                // The dictionary is replaced, not merged, on each occurrence of field 13.
                MonsterDeadStamp = new Dictionary<int, long>();
                TMap _map3 = iprot.ReadMapBegin();
                for( int _i4 = 0; _i4 < _map3.Count; ++_i4)
                {
                  int _key5;
                  long _val6;
                  _key5 = iprot.ReadI32();
                  _val6 = iprot.ReadI64();
                  // Assignment through the indexer means a repeated key in the input keeps the
                  // last value instead of throwing as Add would; with keys 3, 3 and values 10, 20
                  // the map ends as {3: 20}.
                  MonsterDeadStamp[_key5] = _val6;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I64) {
              StartFight = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.I64) {
              SkillTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I32) {
              ChallenageState = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              EleMatching = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I64) {
              StartCollectExpTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I64) {
              CollectTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.I64) {
              TiredTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.Bool) {
              OverTired = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.Double) {
              Kexp = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.I32) {
              TimeType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.I32) {
              BoxNum = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.I64) {
              StartDropBoxTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == TType.Bool) {
              RefreshBox = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 27:
            if (field.Type == TType.List) {
              {
                // A new list replaces AwardNum; the header count decides how many doubles are
                // consumed.
                AwardNum = new List<double>();
                TList _list7 = iprot.ReadListBegin();
                for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
                {
                  double _elem9 = 0;
                  _elem9 = iprot.ReadDouble();
                  AwardNum.Add(_elem9);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 28:
            if (field.Type == TType.Map) {
              {
                // As with MonsterDeadStamp, the map is rebuilt from scratch and the indexer lets a
                // later duplicate key win.
                TotalCollect = new Dictionary<string, long>();
                TMap _map10 = iprot.ReadMapBegin();
                for( int _i11 = 0; _i11 < _map10.Count; ++_i11)
                {
                  string _key12;
                  long _val13;
                  _key12 = iprot.ReadString();
                  _val13 = iprot.ReadI64();
                  // Keys are read before values for each entry, matching the order Write emits
                  // them.
                  TotalCollect[_key12] = _val13;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs outside 1 to 28 are skipped by type, so input carrying extra fields still parses.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the struct header, then each eligible field in ascending ID order, then a Stop marker
    /// and the struct end. One TField instance is reused and overwritten for every field.
    /// Reference-typed fields need both a set flag and a non-null value; value-typed fields need
    /// only the flag. For example, a fresh instance with only Layer = 2 assigned writes fields 2,
    /// 6, 8, 12 and 16.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DDungeon");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An Id_I that was assigned null is flagged but still omitted here, so the receiver sees the
      // field as absent.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      // Value-typed fields check only the flag; State, Mark, FightState and ChallenageState pass
      // this test from construction.
      if (__isset.state) {
        field.Name = "state";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(State);
        oprot.WriteFieldEnd();
      }
      if (Heros != null && __isset.heros) {
        field.Name = "heros";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The list header carries the element type and count taken from Heros.Count; every
          // element must be non-null, since its Write is called directly.
          oprot.WriteListBegin(new TList(TType.Struct, Heros.Count));
          foreach (DDungeonHero _iter14 in Heros)
          {
            _iter14.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (City_id != null && __isset.city_id) {
        field.Name = "city_id";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(City_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.opentime) {
        field.Name = "opentime";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Opentime);
        oprot.WriteFieldEnd();
      }
      if (__isset.layer) {
        field.Name = "layer";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Layer);
        oprot.WriteFieldEnd();
      }
      if (RefId != null && __isset.refId) {
        field.Name = "refId";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RefId);
        oprot.WriteFieldEnd();
      }
      if (__isset.mark) {
        field.Name = "mark";
        field.Type = TType.I64;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Mark);
        oprot.WriteFieldEnd();
      }
      if (__isset.monsterIdx) {
        field.Name = "monsterIdx";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MonsterIdx);
        oprot.WriteFieldEnd();
      }
      if (__isset.monsterBlood) {
        field.Name = "monsterBlood";
        field.Type = TType.I64;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MonsterBlood);
        oprot.WriteFieldEnd();
      }
      if (__isset.fightTime) {
        field.Name = "fightTime";
        field.Type = TType.I64;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(FightTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.fightState) {
        field.Name = "fightState";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FightState);
        oprot.WriteFieldEnd();
      }
      if (MonsterDeadStamp != null && __isset.monsterDeadStamp) {
        field.Name = "monsterDeadStamp";
        field.Type = TType.Map;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        {
          // The map header declares 32-bit keys, 64-bit values and the entry count; entries follow
          // the dictionary's enumeration order, which Read does not depend on because it rebuilds
          // by key.
          oprot.WriteMapBegin(new TMap(TType.I32, TType.I64, MonsterDeadStamp.Count));
          foreach (int _iter15 in MonsterDeadStamp.Keys)
          {
            oprot.WriteI32(_iter15);
            // Each value is fetched by key inside the loop, so the dictionary must not be modified
            // while Write runs.
            oprot.WriteI64(MonsterDeadStamp[_iter15]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.startFight) {
        field.Name = "startFight";
        field.Type = TType.I64;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(StartFight);
        oprot.WriteFieldEnd();
      }
      if (__isset.skillTime) {
        field.Name = "skillTime";
        field.Type = TType.I64;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SkillTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.challenageState) {
        field.Name = "challenageState";
        field.Type = TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ChallenageState);
        oprot.WriteFieldEnd();
      }
      if (__isset.eleMatching) {
        field.Name = "eleMatching";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EleMatching);
        oprot.WriteFieldEnd();
      }
      if (__isset.startCollectExpTime) {
        field.Name = "startCollectExpTime";
        field.Type = TType.I64;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(StartCollectExpTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.collectTime) {
        field.Name = "collectTime";
        field.Type = TType.I64;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(CollectTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.tiredTime) {
        field.Name = "tiredTime";
        field.Type = TType.I64;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(TiredTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.overTired) {
        field.Name = "overTired";
        field.Type = TType.Bool;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(OverTired);
        oprot.WriteFieldEnd();
      }
      if (__isset.kexp) {
        field.Name = "kexp";
        field.Type = TType.Double;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Kexp);
        oprot.WriteFieldEnd();
      }
      if (__isset.timeType) {
        field.Name = "timeType";
        field.Type = TType.I32;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TimeType);
        oprot.WriteFieldEnd();
      }
      if (__isset.boxNum) {
        field.Name = "boxNum";
        field.Type = TType.I32;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BoxNum);
        oprot.WriteFieldEnd();
      }
      if (__isset.startDropBoxTime) {
        field.Name = "startDropBoxTime";
        field.Type = TType.I64;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(StartDropBoxTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.refreshBox) {
        field.Name = "refreshBox";
        field.Type = TType.Bool;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(RefreshBox);
        oprot.WriteFieldEnd();
      }
      if (AwardNum != null && __isset.awardNum) {
        field.Name = "awardNum";
        field.Type = TType.List;
        field.ID = 27;
        oprot.WriteFieldBegin(field);
        {
          // The header count must equal the number of doubles that follow, which holds because
          // both come from the same AwardNum list.
          oprot.WriteListBegin(new TList(TType.Double, AwardNum.Count));
          foreach (double _iter16 in AwardNum)
          {
            oprot.WriteDouble(_iter16);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (TotalCollect != null && __isset.totalCollect) {
        field.Name = "totalCollect";
        field.Type = TType.Map;
        field.ID = 28;
        oprot.WriteFieldBegin(field);
        {
          // String keys are each followed by their 64-bit value, in the key-then-value order that
          // Read expects.
          oprot.WriteMapBegin(new TMap(TType.String, TType.I64, TotalCollect.Count));
          foreach (string _iter17 in TotalCollect.Keys)
          {
            oprot.WriteString(_iter17);
            oprot.WriteI64(TotalCollect[_iter17]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends Read's loop on the receiving side; without it the reader
      // would treat the following bytes as another field header.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line dump of all 28 properties regardless of their Isset flags, so unset fields
    /// show their defaults. A null string adds nothing after its label, and lists and dictionaries
    /// print their type names rather than their contents. For a fresh instance the output begins
    /// "DDungeon(Id_I: ,State: 0,Heros: ,".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("DDungeon(");
      __sb.Append("Id_I: ");
      __sb.Append(this.Id_I);
      __sb.Append(",State: ");
      __sb.Append(this.State);
      __sb.Append(",Heros: ");
      // Appending a collection uses its ToString, so Heros contributes its type name, or nothing
      // when null.
      __sb.Append(this.Heros);
      __sb.Append(",City_id: ");
      __sb.Append(this.City_id);
      __sb.Append(",Opentime: ");
      __sb.Append(this.Opentime);
      __sb.Append(",Layer: ");
      __sb.Append(this.Layer);
      __sb.Append(",RefId: ");
      __sb.Append(this.RefId);
      __sb.Append(",Mark: ");
      __sb.Append(this.Mark);
      __sb.Append(",MonsterIdx: ");
      __sb.Append(this.MonsterIdx);
      __sb.Append(",MonsterBlood: ");
      __sb.Append(this.MonsterBlood);
      __sb.Append(",FightTime: ");
      __sb.Append(this.FightTime);
      __sb.Append(",FightState: ");
      __sb.Append(this.FightState);
      __sb.Append(",MonsterDeadStamp: ");
      __sb.Append(this.MonsterDeadStamp);
      __sb.Append(",StartFight: ");
      __sb.Append(this.StartFight);
      __sb.Append(",SkillTime: ");
      __sb.Append(this.SkillTime);
      __sb.Append(",ChallenageState: ");
      __sb.Append(this.ChallenageState);
      __sb.Append(",EleMatching: ");
      __sb.Append(this.EleMatching);
      __sb.Append(",StartCollectExpTime: ");
      __sb.Append(this.StartCollectExpTime);
      __sb.Append(",CollectTime: ");
      __sb.Append(this.CollectTime);
      __sb.Append(",TiredTime: ");
      __sb.Append(this.TiredTime);
      __sb.Append(",OverTired: ");
      __sb.Append(this.OverTired);
      __sb.Append(",Kexp: ");
      __sb.Append(this.Kexp);
      __sb.Append(",TimeType: ");
      __sb.Append(this.TimeType);
      __sb.Append(",BoxNum: ");
      __sb.Append(this.BoxNum);
      __sb.Append(",StartDropBoxTime: ");
      __sb.Append(this.StartDropBoxTime);
      __sb.Append(",RefreshBox: ");
      __sb.Append(this.RefreshBox);
      __sb.Append(",AwardNum: ");
      __sb.Append(this.AwardNum);
      __sb.Append(",TotalCollect: ");
      __sb.Append(this.TotalCollect);
      // The closing parenthesis pairs with the one opened in the StringBuilder's initial text.
      __sb.Append(")");
      return __sb.ToString();
    }
  }

}
