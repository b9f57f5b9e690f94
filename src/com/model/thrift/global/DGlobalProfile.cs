/*
 * Holds a set of game-wide settings as a Thrift struct of 25 fields, each identified on the wire
 * by a numeric ID from 1 to 25. The constructor gives every field except the two lists a default
 * value and marks it present in the Isset flags, and every property setter marks its own flag too.
 * Read walks the fields of one incoming struct and assigns them through those setters, skipping
 * any field whose ID is unknown or whose wire type does not match. Write sends only fields whose
 * flag is set, and strings and lists only when non-null, then ends with a stop marker. ToString
 * renders all 25 values for display.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.model.thrift.global
{
  /// <summary>
  /// Marked serializable so the fields and the Isset flags can also go through .NET runtime
  /// serialization, alongside the Thrift Read and Write pair below.
  /// </summary>
  [Serializable]
  public class DGlobalProfile : TBase
  {
    /// <summary>
    /// Wire field 1, a string; the constructor gives it a default and marks it set, so a fresh
    /// instance writes it unless it is later assigned null or its flag is cleared.
    /// </summary>
    private string _id_I;
    /// <summary>
    /// Wire field 2, a list of 64-bit integers; the constructor leaves it null, so it is written
    /// only after a caller or Read assigns it.
    /// </summary>
    private List<long> _initRes;
    private long _mark;
    private string _activityName;
    /// <summary>
    /// Wire field 5, a list of strings; like the other list it is null by default and left out by
    /// Write until assigned.
    /// </summary>
    private List<string> _activityBuilding;
    private double _cityPos;
    private double _normalAwardOdds;
    private double _specialAwardOdds;
    private long _powerUpTime;
    private int _kingTable;
    private string _refreshTime;
    private long _skillUpTime;
    private int _openThridMonsterInterval;
    private int _specialLayer;
    private double _openThridOdds;
    private int _buildingLimit;
    private int _refreshShop;
    private int _meanwhileDungeonlimit;
    private int _equipQualityLimit;
    private int _dungeonCollectTime;
    private int _dungeonTiredTime;
    private double _rebirthHeroBackPercent;
    private int _dungeonBoxTime;
    private double _dungeonBoxOdd;
    private bool _testFlag;
    /// <summary>
    /// One flag per field that Write checks before sending it; it is public, so a caller can clear
    /// a flag to drop a field from the output without changing its stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
	public struct Isset {
	public bool id_I;
	public bool initRes;
	public bool mark;
	public bool activityName;
	public bool activityBuilding;
	public bool cityPos;
	public bool normalAwardOdds;
	public bool specialAwardOdds;
	public bool powerUpTime;
	public bool kingTable;
	public bool refreshTime;
	public bool skillUpTime;
	public bool openThridMonsterInterval;
	public bool specialLayer;
	public bool openThridOdds;
	public bool buildingLimit;
	public bool refreshShop;
	public bool meanwhileDungeonlimit;
	public bool equipQualityLimit;
	public bool dungeonCollectTime;
	public bool dungeonTiredTime;
	public bool rebirthHeroBackPercent;
	public bool dungeonBoxTime;
	public bool dungeonBoxOdd;
	public bool testFlag;
  }

    /// <summary>
    /// Sets 23 of the 25 fields to defaults and marks each as set, so an instance written with no
    /// further changes sends those 23 fields and leaves out both lists.
    /// </summary>
    public DGlobalProfile() {
	  this._id_I = "default";
	  this.__isset.id_I = true;
      this._mark = 0;
      this.__isset.mark = true;
	  this._activityName = "ActivityPlaza";
	  this.__isset.activityName = true;
      this._cityPos = 1700;
      this.__isset.cityPos = true;
      this._normalAwardOdds = 0.9;
      this.__isset.normalAwardOdds = true;
      this._specialAwardOdds = 0.6;
      this.__isset.specialAwardOdds = true;
      this._powerUpTime = 300000;
      this.__isset.powerUpTime = true;
      this._kingTable = 2;
      this.__isset.kingTable = true;
	  this._refreshTime = "000000";
	  this.__isset.refreshTime = true;
      this._skillUpTime = 300000;
      this.__isset.skillUpTime = true;
      this._openThridMonsterInterval = 1;
      this.__isset.openThridMonsterInterval = true;
      this._specialLayer = 6;
      this.__isset.specialLayer = true;
      this._openThridOdds = 0.9;
      this.__isset.openThridOdds = true;
      this._buildingLimit = 5;
      this.__isset.buildingLimit = true;
      this._refreshShop = 3;
      this.__isset.refreshShop = true;
      this._meanwhileDungeonlimit = 5;
      this.__isset.meanwhileDungeonlimit = true;
      this._equipQualityLimit = 20;
      this.__isset.equipQualityLimit = true;
      this._dungeonCollectTime = 1;
      this.__isset.dungeonCollectTime = true;
      this._dungeonTiredTime = 1;
      this.__isset.dungeonTiredTime = true;
      this._rebirthHeroBackPercent = 0.7;
      this.__isset.rebirthHeroBackPercent = true;
      this._dungeonBoxTime = 60;
      this.__isset.dungeonBoxTime = true;
      this._dungeonBoxOdd = 0.3;
      this.__isset.dungeonBoxOdd = true;
      // testFlag gets an explicit false along with its flag, so it is written as false rather than
      // left out.
      this._testFlag = false;
      this.__isset.testFlag = true;
    }

    /// <summary>
    /// Every property below works the same way: the getter returns the field as stored, and the
    /// setter marks the matching Isset flag before storing, even when the value is null or equal to
    /// the current one.
    /// </summary>
    public string Id_I
    {
      get
      {
        return _id_I;
      }
      set
      {
        __isset.id_I = true;
        this._id_I = value;
      }
    }

    /// <summary>
    /// Returns the stored list itself, so elements added through the getter go out with the next
    /// Write without passing through the setter; the flag changes only when a whole list is
    /// assigned.
    /// </summary>
    public List<long> InitRes
    {
      get
      {
        return _initRes;
      }
      set
      {
        __isset.initRes = true;
        this._initRes = value;
      }
    }

    /// <summary>
    /// Written as a 64-bit integer under field 3 whenever its flag is set, including the default 0.
    /// </summary>
    public long Mark
    {
      get
      {
        return _mark;
      }
      set
      {
        __isset.mark = true;
        this._mark = value;
      }
    }

    /// <summary>
    /// Assigning null still sets the flag, but the null check in Write then leaves field 4 out of
    /// the output.
    /// </summary>
    public string ActivityName
    {
      get
      {
        return _activityName;
      }
      set
      {
        __isset.activityName = true;
        this._activityName = value;
      }
    }

    public List<string> ActivityBuilding
    {
      get
      {
        return _activityBuilding;
      }
      set
      {
        __isset.activityBuilding = true;
        this._activityBuilding = value;
      }
    }

    /// <summary>
    /// Stored as a double and written as field 6, so the constructor default of 1700 goes out as
    /// 1700.0.
    /// </summary>
    public double CityPos
    {
      get
      {
        return _cityPos;
      }
      set
      {
        __isset.cityPos = true;
        this._cityPos = value;
      }
    }

    public double NormalAwardOdds
    {
      get
      {
        return _normalAwardOdds;
      }
      set
      {
        __isset.normalAwardOdds = true;
        this._normalAwardOdds = value;
      }
    }

    public double SpecialAwardOdds
    {
      get
      {
        return _specialAwardOdds;
      }
      set
      {
        __isset.specialAwardOdds = true;
        this._specialAwardOdds = value;
      }
    }

    public long PowerUpTime
    {
      get
      {
        return _powerUpTime;
      }
      set
      {
        __isset.powerUpTime = true;
        this._powerUpTime = value;
      }
    }

    public int KingTable
    {
      get
      {
        return _kingTable;
      }
      set
      {
        __isset.kingTable = true;
        this._kingTable = value;
      }
    }

    public string RefreshTime
    {
      get
      {
        return _refreshTime;
      }
      set
      {
        __isset.refreshTime = true;
        this._refreshTime = value;
      }
    }

    public long SkillUpTime
    {
      get
      {
        return _skillUpTime;
      }
      set
      {
        __isset.skillUpTime = true;
        this._skillUpTime = value;
      }
    }

    public int OpenThridMonsterInterval
    {
      get
      {
        return _openThridMonsterInterval;
      }
      set
      {
        __isset.openThridMonsterInterval = true;
        this._openThridMonsterInterval = value;
      }
    }

    public int SpecialLayer
    {
      get
      {
        return _specialLayer;
      }
      set
      {
        __isset.specialLayer = true;
        this._specialLayer = value;
      }
    }

    public double OpenThridOdds
    {
      get
      {
        return _openThridOdds;
      }
      set
      {
        __isset.openThridOdds = true;
        this._openThridOdds = value;
      }
    }

    public int BuildingLimit
    {
      get
      {
        return _buildingLimit;
      }
      set
      {
        __isset.buildingLimit = true;
        this._buildingLimit = value;
      }
    }

    public int RefreshShop
    {
      get
      {
        return _refreshShop;
      }
      set
      {
        __isset.refreshShop = true;
        this._refreshShop = value;
      }
    }

    public int MeanwhileDungeonlimit
    {
      get
      {
        return _meanwhileDungeonlimit;
      }
      set
      {
        __isset.meanwhileDungeonlimit = true;
        this._meanwhileDungeonlimit = value;
      }
    }

    public int EquipQualityLimit
    {
      get
      {
        return _equipQualityLimit;
      }
      set
      {
        __isset.equipQualityLimit = true;
        this._equipQualityLimit = value;
      }
    }

    public int DungeonCollectTime
    {
      get
      {
        return _dungeonCollectTime;
      }
      set
      {
        __isset.dungeonCollectTime = true;
        this._dungeonCollectTime = value;
      }
    }

    public int DungeonTiredTime
    {
      get
      {
        return _dungeonTiredTime;
      }
      set
      {
        __isset.dungeonTiredTime = true;
        this._dungeonTiredTime = value;
      }
    }

    public double RebirthHeroBackPercent
    {
      get
      {
        return _rebirthHeroBackPercent;
      }
      set
      {
        __isset.rebirthHeroBackPercent = true;
        this._rebirthHeroBackPercent = value;
      }
    }

    public int DungeonBoxTime
    {
      get
      {
        return _dungeonBoxTime;
      }
      set
      {
        __isset.dungeonBoxTime = true;
        this._dungeonBoxTime = value;
      }
    }

    public double DungeonBoxOdd
    {
      get
      {
        return _dungeonBoxOdd;
      }
      set
      {
        __isset.dungeonBoxOdd = true;
        this._dungeonBoxOdd = value;
      }
    }

    public bool TestFlag
    {
      get
      {
        return _testFlag;
      }
      set
      {
        __isset.testFlag = true;
        this._testFlag = value;
      }
    }

    /// <summary>
    /// Fills this instance from one struct on the protocol, using the property setters so every
    /// field that is read also gets its flag set. Fields absent from the input keep their current
    /// values and flags, so on a fresh instance they stay at the constructor defaults and Write
    /// sends them back out. For example, input holding only field 6 with 1200.0 gives CityPos 1200,
    /// leaves the other 22 defaults as they were, and keeps both lists null.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      iprot.ReadStructBegin();
      // Reads field by field until the stop marker; the order of fields in the input does not
      // matter because each one is matched by its ID.
      while (true)
      {
        // Each field header carries a numeric ID and a wire type; a Stop type ends the struct and
        // has no ID to match.
        TField field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          // Each case takes the value only when the wire type matches the declared one; otherwise
          // the value is skipped so the stream stays aligned, and the property keeps its earlier
          // value. For instance, field 3 arriving as I32 leaves Mark at 0.
          case 1:
            if (field.Type == TType.String) {
              Id_I = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one, so if field 2 appears twice only the
                // elements from its last occurrence remain.
                InitRes = new List<long>();
                // The list header gives the element count that bounds the loop; a count of 0
                // leaves an empty, non-null list, which Write then sends as an empty list.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  long _elem2;
                  _elem2 = iprot.ReadI64();
                  InitRes.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              Mark = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              ActivityName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                // Handled like field 2, with string elements read one by one up to the header's
                // count.
                ActivityBuilding = new List<string>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  string _elem5;
                  _elem5 = iprot.ReadString();
                  ActivityBuilding.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Double) {
              CityPos = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Double) {
              NormalAwardOdds = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Double) {
              SpecialAwardOdds = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I64) {
              PowerUpTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              KingTable = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.String) {
              RefreshTime = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I64) {
              SkillUpTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I32) {
              OpenThridMonsterInterval = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              SpecialLayer = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.Double) {
              OpenThridOdds = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I32) {
              BuildingLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              RefreshShop = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I32) {
              MeanwhileDungeonlimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              EquipQualityLimit = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == TType.I32) {
              DungeonCollectTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.I32) {
              DungeonTiredTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.Double) {
              RebirthHeroBackPercent = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.I32) {
              DungeonBoxTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.Double) {
              DungeonBoxOdd = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.Bool) {
              TestFlag = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs outside 1 to 25 are skipped according to their wire type, so input that carries
          // extra fields still parses.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes the current field before the next header is read, as protocols that frame each
        // field require.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Serializes the struct, sending each present field under its fixed ID and wire type in
    /// ascending ID order. A value-type field goes out whenever its flag is set, even when it is
    /// zero or false; a string or list must also be non-null. Read expects the same IDs and types,
    /// so reading the output into a fresh instance restores every written value.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("DGlobalProfile");
      oprot.WriteStructBegin(struc);
      // A single TField is reused for all fields; Name, Type and ID are reassigned before each
      // WriteFieldBegin, so all three must be set for every field.
      TField field = new TField();
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      // Writes the list header with element type and count, then each element, then the list end;
      // an empty list still writes its header with count 0.
      if (InitRes != null && __isset.initRes) {
        field.Name = "initRes";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I64, InitRes.Count));
          foreach (long _iter6 in InitRes)
          {
            oprot.WriteI64(_iter6);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // There is no null check here because Mark is a long, so only the flag decides whether it is
      // written.
      if (__isset.mark) {
        field.Name = "mark";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Mark);
        oprot.WriteFieldEnd();
      }
      if (ActivityName != null && __isset.activityName) {
        field.Name = "activityName";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ActivityName);
        oprot.WriteFieldEnd();
      }
      if (ActivityBuilding != null && __isset.activityBuilding) {
        field.Name = "activityBuilding";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The header declares String elements, which is the element type Read expects for field
          // 5.
          oprot.WriteListBegin(new TList(TType.String, ActivityBuilding.Count));
          foreach (string _iter7 in ActivityBuilding)
          {
            oprot.WriteString(_iter7);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.cityPos) {
        field.Name = "cityPos";
        field.Type = TType.Double;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(CityPos);
        oprot.WriteFieldEnd();
      }
      if (__isset.normalAwardOdds) {
        field.Name = "normalAwardOdds";
        field.Type = TType.Double;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(NormalAwardOdds);
        oprot.WriteFieldEnd();
      }
      if (__isset.specialAwardOdds) {
        field.Name = "specialAwardOdds";
        field.Type = TType.Double;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(SpecialAwardOdds);
        oprot.WriteFieldEnd();
      }
      if (__isset.powerUpTime) {
        field.Name = "powerUpTime";
        field.Type = TType.I64;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(PowerUpTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.kingTable) {
        field.Name = "kingTable";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(KingTable);
        oprot.WriteFieldEnd();
      }
      // RefreshTime is a string, so like fields 1 and 4 it needs both a non-null value and its
      // flag to be written.
      if (RefreshTime != null && __isset.refreshTime) {
        field.Name = "refreshTime";
        field.Type = TType.String;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RefreshTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.skillUpTime) {
        field.Name = "skillUpTime";
        field.Type = TType.I64;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SkillUpTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.openThridMonsterInterval) {
        field.Name = "openThridMonsterInterval";
        field.Type = TType.I32;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpenThridMonsterInterval);
        oprot.WriteFieldEnd();
      }
      if (__isset.specialLayer) {
        field.Name = "specialLayer";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SpecialLayer);
        oprot.WriteFieldEnd();
      }
      if (__isset.openThridOdds) {
        field.Name = "openThridOdds";
        field.Type = TType.Double;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(OpenThridOdds);
        oprot.WriteFieldEnd();
      }
      if (__isset.buildingLimit) {
        field.Name = "buildingLimit";
        field.Type = TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BuildingLimit);
        oprot.WriteFieldEnd();
      }
      if (__isset.refreshShop) {
        field.Name = "refreshShop";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RefreshShop);
        oprot.WriteFieldEnd();
      }
      if (__isset.meanwhileDungeonlimit) {
        field.Name = "meanwhileDungeonlimit";
        field.Type = TType.I32;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MeanwhileDungeonlimit);
        oprot.WriteFieldEnd();
      }
      if (__isset.equipQualityLimit) {
        field.Name = "equipQualityLimit";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EquipQualityLimit);
        oprot.WriteFieldEnd();
      }
      if (__isset.dungeonCollectTime) {
        field.Name = "dungeonCollectTime";
        field.Type = TType.I32;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DungeonCollectTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.dungeonTiredTime) {
        field.Name = "dungeonTiredTime";
        field.Type = TType.I32;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DungeonTiredTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.rebirthHeroBackPercent) {
        field.Name = "rebirthHeroBackPercent";
        field.Type = TType.Double;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(RebirthHeroBackPercent);
        oprot.WriteFieldEnd();
      }
      if (__isset.dungeonBoxTime) {
        field.Name = "dungeonBoxTime";
        field.Type = TType.I32;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DungeonBoxTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.dungeonBoxOdd) {
        field.Name = "dungeonBoxOdd";
        field.Type = TType.Double;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(DungeonBoxOdd);
        oprot.WriteFieldEnd();
      }
      if (__isset.testFlag) {
        field.Name = "testFlag";
        field.Type = TType.Bool;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(TestFlag);
        oprot.WriteFieldEnd();
      }
      // This stop marker is what ends the loop in Read on the receiving side; without it, a reader
      // would keep parsing whatever follows as fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds one line of text showing all 25 values in ID order, whatever their Isset flags, so an
    /// unset field shows its current stored value. A null string or list adds nothing after its
    /// label, and doubles are formatted with the current culture.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("DGlobalProfile(");
      __sb.Append("Id_I: ");
      __sb.Append(Id_I);
      __sb.Append(",InitRes: ");
      __sb.Append(InitRes);
      __sb.Append(",Mark: ");
      __sb.Append(Mark);
      __sb.Append(",ActivityName: ");
      __sb.Append(ActivityName);
      __sb.Append(",ActivityBuilding: ");
      __sb.Append(ActivityBuilding);
      __sb.Append(",CityPos: ");
      __sb.Append(CityPos);
      __sb.Append(",NormalAwardOdds: ");
      __sb.Append(NormalAwardOdds);
      __sb.Append(",SpecialAwardOdds: ");
      __sb.Append(SpecialAwardOdds);
      __sb.Append(",PowerUpTime: ");
      __sb.Append(PowerUpTime);
      __sb.Append(",KingTable: ");
      __sb.Append(KingTable);
      __sb.Append(",RefreshTime: ");
      __sb.Append(RefreshTime);
      __sb.Append(",SkillUpTime: ");
      __sb.Append(SkillUpTime);
      __sb.Append(",OpenThridMonsterInterval: ");
      __sb.Append(OpenThridMonsterInterval);
      __sb.Append(",SpecialLayer: ");
      __sb.Append(SpecialLayer);
      __sb.Append(",OpenThridOdds: ");
      __sb.Append(OpenThridOdds);
      __sb.Append(",BuildingLimit: ");
      __sb.Append(BuildingLimit);
      __sb.Append(",RefreshShop: ");
      __sb.Append(RefreshShop);
      __sb.Append(",MeanwhileDungeonlimit: ");
      __sb.Append(MeanwhileDungeonlimit);
      __sb.Append(",EquipQualityLimit: ");
      __sb.Append(EquipQualityLimit);
      __sb.Append(",DungeonCollectTime: ");
      __sb.Append(DungeonCollectTime);
      __sb.Append(",DungeonTiredTime: ");
      __sb.Append(DungeonTiredTime);
      __sb.Append(",RebirthHeroBackPercent: ");
      __sb.Append(RebirthHeroBackPercent);
      __sb.Append(",DungeonBoxTime: ");
      __sb.Append(DungeonBoxTime);
      __sb.Append(",DungeonBoxOdd: ");
      __sb.Append(DungeonBoxOdd);
      __sb.Append(",TestFlag: ");
      __sb.Append(TestFlag);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
