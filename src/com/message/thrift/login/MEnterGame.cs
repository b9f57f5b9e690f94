/*
 * Holds one message of thirty optional fields and converts it to and from the Thrift wire format:
 * two strings, eight single records, fourteen lists of records, five lists of strings and one
 * string-to-bytes map. Every property setter marks its field in the public __isset struct, and
 * Write emits a field only when that flag is true and the value is non-null. Read walks incoming
 * fields by numeric ID and assigns through the same setters, so a fresh instance ends up flagged
 * for exactly the fields that arrived with the expected wire type. Nested records are handled by
 * calling their own Read and Write on the same protocol object, so both ends must agree on every
 * ID and type used here. ToString builds a one-line dump of all thirty values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
namespace com.message.thrift.login
{
/// <summary>
/// Marked serializable so .NET serialization can carry the instance; the nested Isset struct is
/// marked too, so the presence flags travel with the values.
/// </summary>
[Serializable]
  public class MEnterGame : TBase
  {
    /// <summary>
    /// Backing fields for the properties below. They start null and are changed only through the
    /// property setters, which is what keeps each one in step with its flag in __isset.
    /// </summary>
    private string _worldId;
    private string _accountId;
    /// <summary>
    /// Single-record fields. Read fills each by creating a new instance and calling that record's
    /// own Read, and Write hands the protocol to that record's own Write.
    /// </summary>
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private com.model.thrift.game.DCity _cityProfile;
    /// <summary>
    /// List-of-record fields. Each list is decoded element by element, with a new record per
    /// element, and encoded with a list header whose element type is Struct.
    /// </summary>
    private List<com.model.thrift.game.DBuilding> _buildingList;
    private List<com.model.thrift.game.DHero> _heroList;
    private List<com.model.thrift.game.DDungeon> _dungeonList;
    private com.model.thrift.global.DGlobalProfile _globalProfile;
    private com.model.thrift.game.DBag _bagProfile;
    private List<com.model.thrift.game.DEquip> _equipList;
    private List<com.model.thrift.game.DHero> _heroBagList;
    private List<com.model.thrift.game.DChip> _equipChipList;
    private List<com.model.thrift.game.DChip> _heroChipList;
    private List<com.model.thrift.game.DGem> _gemList;
    private List<com.model.thrift.game.DMedica> _medicaList;
    private List<com.model.thrift.game.DFriend> _friendList;
    private List<com.model.thrift.game.DSkyland> _skyLevelList;
    /// <summary>
    /// Holds one record, while KingdomTenList below holds records of the same type under a
    /// different field ID; the two are read and written independently.
    /// </summary>
    private com.model.thrift.game.DKingdom _kingdom;
    private List<com.model.thrift.game.DLevel> _worldLevelList;
    private List<com.model.thrift.game.DKingdom> _kingdomTenList;
    private List<com.model.thrift.game.DProp> _propList;
    private com.model.thrift.game.DVip _vipData;
    /// <summary>
    /// String-list fields, encoded as lists whose element type is String and decoded with one
    /// ReadString per element.
    /// </summary>
    private List<string> _normalShopList;
    private List<string> _activityShopList;
    private List<string> _pvpShopList;
    private List<string> _kingdomShopList;
    private List<string> _guildShopList;
    private com.model.thrift.game.DShop _resShop;
    private com.model.thrift.game.DFriend _friend;
    /// <summary>
    /// String keys mapped to raw byte arrays; Write emits it last, under field ID 1000.
    /// </summary>
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// One flag per field, recording whether its setter has run. Write tests these flags alongside
    /// a null check, so a value stays off the wire until it has been assigned through its property.
    /// </summary>
    [Serializable]
    public struct Isset
    {
      /// <summary>
      /// Flags default to false on a new instance because the struct is a value type with no
      /// initializers.
      /// </summary>
      public bool worldId;
      public bool accountId;
      public bool playerProfile;
      public bool cityProfile;
      public bool buildingList;
      public bool heroList;
      public bool dungeonList;
      public bool globalProfile;
      public bool bagProfile;
      public bool equipList;
      public bool heroBagList;
      public bool equipChipList;
      public bool heroChipList;
      public bool gemList;
      public bool medicaList;
      public bool friendList;
      public bool skyLevelList;
      public bool kingdom;
      public bool worldLevelList;
      public bool kingdomTenList;
      public bool propList;
      public bool vipData;
      public bool normalShopList;
      public bool activityShopList;
      public bool pvpShopList;
      public bool kingdomShopList;
      public bool guildShopList;
      public bool resShop;
      public bool friend;
      public bool extension;
    }

    /// <summary>
    /// Leaves every field null and every flag false, so Write on a new, untouched instance emits
    /// only the struct framing and the stop marker.
    /// </summary>
    public MEnterGame() {
    }

    /// <summary>
    /// Each property follows the same pattern: the getter returns the stored value unchanged, and
    /// the setter raises the matching __isset flag before storing the value.
    /// </summary>
    public string WorldId
    {
      get
      {
        return _worldId;
      }
      set
      {
        // The flag is raised even when the value assigned is null. Write still skips the field in
        // that case, because it requires both the flag and a non-null value.
        __isset.worldId = true;
        this._worldId = value;
      }
    }

    public string AccountId
    {
      get
      {
        return _accountId;
      }
      set
      {
        __isset.accountId = true;
        this._accountId = value;
      }
    }

    /// <summary>
    /// The record instance is stored by reference, so later changes to that object by the caller
    /// show up when this message is written.
    /// </summary>
    public com.model.thrift.game.DPlayerProfile PlayerProfile
    {
      get
      {
        return _playerProfile;
      }
      set
      {
        __isset.playerProfile = true;
        this._playerProfile = value;
      }
    }

    public com.model.thrift.game.DCity CityProfile
    {
      get
      {
        return _cityProfile;
      }
      set
      {
        __isset.cityProfile = true;
        this._cityProfile = value;
      }
    }

    /// <summary>
    /// The list reference is stored as given, not copied. Elements added after assignment are still
    /// written, because Write reads the count and the elements only when it runs.
    /// </summary>
    public List<com.model.thrift.game.DBuilding> BuildingList
    {
      get
      {
        return _buildingList;
      }
      set
      {
        __isset.buildingList = true;
        this._buildingList = value;
      }
    }

    public List<com.model.thrift.game.DHero> HeroList
    {
      get
      {
        return _heroList;
      }
      set
      {
        __isset.heroList = true;
        this._heroList = value;
      }
    }

    public List<com.model.thrift.game.DDungeon> DungeonList
    {
      get
      {
        return _dungeonList;
      }
      set
      {
        __isset.dungeonList = true;
        this._dungeonList = value;
      }
    }

    /// <summary>
    /// The only record type here taken from the global model namespace; every other record type
    /// comes from the game namespace.
    /// </summary>
    public com.model.thrift.global.DGlobalProfile GlobalProfile
    {
      get
      {
        return _globalProfile;
      }
      set
      {
        __isset.globalProfile = true;
        this._globalProfile = value;
      }
    }

    public com.model.thrift.game.DBag BagProfile
    {
      get
      {
        return _bagProfile;
      }
      set
      {
        __isset.bagProfile = true;
        this._bagProfile = value;
      }
    }

    public List<com.model.thrift.game.DEquip> EquipList
    {
      get
      {
        return _equipList;
      }
      set
      {
        __isset.equipList = true;
        this._equipList = value;
      }
    }

    /// <summary>
    /// Uses the same element type as HeroList but is a separate field with its own ID (109 instead
    /// of 104).
    /// </summary>
    public List<com.model.thrift.game.DHero> HeroBagList
    {
      get
      {
        return _heroBagList;
      }
      set
      {
        __isset.heroBagList = true;
        this._heroBagList = value;
      }
    }

    /// <summary>
    /// EquipChipList and HeroChipList share an element type and differ only in field ID, 110 versus
    /// 111.
    /// </summary>
    public List<com.model.thrift.game.DChip> EquipChipList
    {
      get
      {
        return _equipChipList;
      }
      set
      {
        __isset.equipChipList = true;
        this._equipChipList = value;
      }
    }

    public List<com.model.thrift.game.DChip> HeroChipList
    {
      get
      {
        return _heroChipList;
      }
      set
      {
        __isset.heroChipList = true;
        this._heroChipList = value;
      }
    }

    public List<com.model.thrift.game.DGem> GemList
    {
      get
      {
        return _gemList;
      }
      set
      {
        __isset.gemList = true;
        this._gemList = value;
      }
    }

    public List<com.model.thrift.game.DMedica> MedicaList
    {
      get
      {
        return _medicaList;
      }
      set
      {
        __isset.medicaList = true;
        this._medicaList = value;
      }
    }

    public List<com.model.thrift.game.DFriend> FriendList
    {
      get
      {
        return _friendList;
      }
      set
      {
        __isset.friendList = true;
        this._friendList = value;
      }
    }

    public List<com.model.thrift.game.DSkyland> SkyLevelList
    {
      get
      {
        return _skyLevelList;
      }
      set
      {
        __isset.skyLevelList = true;
        this._skyLevelList = value;
      }
    }

    /// <summary>
    /// A single record; KingdomTenList holds a list of records of the same type.
    /// </summary>
    public com.model.thrift.game.DKingdom Kingdom
    {
      get
      {
        return _kingdom;
      }
      set
      {
        __isset.kingdom = true;
        this._kingdom = value;
      }
    }

    public List<com.model.thrift.game.DLevel> WorldLevelList
    {
      get
      {
        return _worldLevelList;
      }
      set
      {
        __isset.worldLevelList = true;
        this._worldLevelList = value;
      }
    }

    public List<com.model.thrift.game.DKingdom> KingdomTenList
    {
      get
      {
        return _kingdomTenList;
      }
      set
      {
        __isset.kingdomTenList = true;
        this._kingdomTenList = value;
      }
    }

    public List<com.model.thrift.game.DProp> PropList
    {
      get
      {
        return _propList;
      }
      set
      {
        __isset.propList = true;
        this._propList = value;
      }
    }

    public com.model.thrift.game.DVip VipData
    {
      get
      {
        return _vipData;
      }
      set
      {
        __isset.vipData = true;
        this._vipData = value;
      }
    }

    /// <summary>
    /// The five shop lists hold plain strings, not records, so they are written with a String
    /// element type.
    /// </summary>
    public List<string> NormalShopList
    {
      get
      {
        return _normalShopList;
      }
      set
      {
        __isset.normalShopList = true;
        this._normalShopList = value;
      }
    }

    public List<string> ActivityShopList
    {
      get
      {
        return _activityShopList;
      }
      set
      {
        __isset.activityShopList = true;
        this._activityShopList = value;
      }
    }

    public List<string> PvpShopList
    {
      get
      {
        return _pvpShopList;
      }
      set
      {
        __isset.pvpShopList = true;
        this._pvpShopList = value;
      }
    }

    public List<string> KingdomShopList
    {
      get
      {
        return _kingdomShopList;
      }
      set
      {
        __isset.kingdomShopList = true;
        this._kingdomShopList = value;
      }
    }

    public List<string> GuildShopList
    {
      get
      {
        return _guildShopList;
      }
      set
      {
        __isset.guildShopList = true;
        this._guildShopList = value;
      }
    }

    public com.model.thrift.game.DShop ResShop
    {
      get
      {
        return _resShop;
      }
      set
      {
        __isset.resShop = true;
        this._resShop = value;
      }
    }

    /// <summary>
    /// A single record under ID 127, separate from FriendList (ID 114), which holds a list of
    /// records of the same type.
    /// </summary>
    public com.model.thrift.game.DFriend Friend
    {
      get
      {
        return _friend;
      }
      set
      {
        __isset.friend = true;
        this._friend = value;
      }
    }

    /// <summary>
    /// Keys are strings and values are byte arrays. Values are sent as Thrift binary, which shares
    /// the String type code on the wire.
    /// </summary>
    public Dictionary<string, byte[]> Extension
    {
      get
      {
        return _extension;
      }
      set
      {
        __isset.extension = true;
        this._extension = value;
      }
    }

    /// <summary>
    /// Public, so callers can read the flags to see which fields were received, or clear one to
    /// keep an already assigned field out of the next Write.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Decodes one struct from the protocol, field by field, until the stop marker. Each recognised
    /// field is assigned through its property, which raises its flag. Fields that are absent keep
    /// whatever this instance already held, so a reused instance can mix old and new values.
    /// Unknown IDs and fields with an unexpected wire type are skipped rather than treated as
    /// errors.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      iprot.ReadStructBegin();
      // Loops until the stop marker, because the wire gives no field count up front and fields may
      // arrive in any order.
      while (true)
      {
        TField field = iprot.ReadFieldBegin();
        // A Stop-type header ends the struct; the loop exits here without calling ReadFieldEnd.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch is by field ID alone. If an ID repeats, the later occurrence replaces the
        // earlier value, since every case builds a new object or list.
        switch (field.ID)
        {
          case 1:
            // Decodes the field only when its wire type matches the expected one. A mismatch, for
            // example a struct sent under ID 1, goes to Skip so the stream stays aligned for the
            // next header.
            if (field.Type == TType.String) {
              WorldId = iprot.ReadString();
            } else { 
              // Skip consumes the whole value of the given type, nested content included, so
              // reading can continue with the next field.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              AccountId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // A new record is assigned first and then filled. The property is set, and its flag
              // raised, before the nested Read runs, so an exception inside that Read leaves a
              // partly filled record in place.
              PlayerProfile = new com.model.thrift.game.DPlayerProfile();
              PlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.Struct) {
              CityProfile = new com.model.thrift.game.DCity();
              CityProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            // For list fields, a non-List wire type is skipped whole. The element type in the list
            // header is not checked; every element is decoded as a record.
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one, so a repeated field ID does not append to
                // the list that was already read.
                BuildingList = new List<com.model.thrift.game.DBuilding>();
                // The list header supplies the element count. Each element is then read in turn,
                // with nothing between elements.
                TList _list0 = iprot.ReadListBegin();
                // A count of zero skips the loop and leaves an empty, non-null list with its flag
                // set, and Write will later send it back as an empty list.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  com.model.thrift.game.DBuilding _elem2;
                  _elem2 = new com.model.thrift.game.DBuilding();
                  // Each element reads its own fields and stop marker from the same protocol,
                  // leaving the stream positioned at the next element or at the list end.
                  _elem2.Read(iprot);
                  BuildingList.Add(_elem2);
                }
                // Called after exactly Count elements so that protocols needing a closing step
                // stay balanced with ReadListBegin.
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.List) {
              {
                HeroList = new List<com.model.thrift.game.DHero>();
                TList _list3 = iprot.ReadListBegin();
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  com.model.thrift.game.DHero _elem5;
                  _elem5 = new com.model.thrift.game.DHero();
                  _elem5.Read(iprot);
                  HeroList.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 105:
            if (field.Type == TType.List) {
              {
                DungeonList = new List<com.model.thrift.game.DDungeon>();
                TList _list6 = iprot.ReadListBegin();
                for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                {
                  com.model.thrift.game.DDungeon _elem8;
                  _elem8 = new com.model.thrift.game.DDungeon();
                  _elem8.Read(iprot);
                  DungeonList.Add(_elem8);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.Struct) {
              GlobalProfile = new com.model.thrift.global.DGlobalProfile();
              GlobalProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 107:
            if (field.Type == TType.Struct) {
              BagProfile = new com.model.thrift.game.DBag();
              BagProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 108:
            if (field.Type == TType.List) {
              {
                EquipList = new List<com.model.thrift.game.DEquip>();
                TList _list9 = iprot.ReadListBegin();
                for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                {
                  com.model.thrift.game.DEquip _elem11;
                  _elem11 = new com.model.thrift.game.DEquip();
                  _elem11.Read(iprot);
                  EquipList.Add(_elem11);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 109:
            if (field.Type == TType.List) {
              {
                HeroBagList = new List<com.model.thrift.game.DHero>();
                TList _list12 = iprot.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  com.model.thrift.game.DHero _elem14;
                  _elem14 = new com.model.thrift.game.DHero();
                  _elem14.Read(iprot);
                  HeroBagList.Add(_elem14);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 110:
            if (field.Type == TType.List) {
              {
                EquipChipList = new List<com.model.thrift.game.DChip>();
                TList _list15 = iprot.ReadListBegin();
                for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                {
                  com.model.thrift.game.DChip _elem17;
                  _elem17 = new com.model.thrift.game.DChip();
                  _elem17.Read(iprot);
                  EquipChipList.Add(_elem17);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 111:
            if (field.Type == TType.List) {
              {
                HeroChipList = new List<com.model.thrift.game.DChip>();
                TList _list18 = iprot.ReadListBegin();
                for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                {
                  com.model.thrift.game.DChip _elem20;
                  _elem20 = new com.model.thrift.game.DChip();
                  _elem20.Read(iprot);
                  HeroChipList.Add(_elem20);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 112:
            if (field.Type == TType.List) {
              {
                GemList = new List<com.model.thrift.game.DGem>();
                TList _list21 = iprot.ReadListBegin();
                for( int _i22 = 0; _i22 < _list21.Count; ++_i22)
                {
                  com.model.thrift.game.DGem _elem23;
                  _elem23 = new com.model.thrift.game.DGem();
                  _elem23.Read(iprot);
                  GemList.Add(_elem23);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 113:
            if (field.Type == TType.List) {
              {
                MedicaList = new List<com.model.thrift.game.DMedica>();
                TList _list24 = iprot.ReadListBegin();
                for( int _i25 = 0; _i25 < _list24.Count; ++_i25)
                {
                  com.model.thrift.game.DMedica _elem26;
                  _elem26 = new com.model.thrift.game.DMedica();
                  _elem26.Read(iprot);
                  MedicaList.Add(_elem26);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 114:
            if (field.Type == TType.List) {
              {
                FriendList = new List<com.model.thrift.game.DFriend>();
                TList _list27 = iprot.ReadListBegin();
                for( int _i28 = 0; _i28 < _list27.Count; ++_i28)
                {
                  com.model.thrift.game.DFriend _elem29;
                  _elem29 = new com.model.thrift.game.DFriend();
                  _elem29.Read(iprot);
                  FriendList.Add(_elem29);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 115:
            if (field.Type == TType.List) {
              {
                SkyLevelList = new List<com.model.thrift.game.DSkyland>();
                TList _list30 = iprot.ReadListBegin();
                for( int _i31 = 0; _i31 < _list30.Count; ++_i31)
                {
                  com.model.thrift.game.DSkyland _elem32;
                  _elem32 = new com.model.thrift.game.DSkyland();
                  _elem32.Read(iprot);
                  SkyLevelList.Add(_elem32);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 116:
            if (field.Type == TType.Struct) {
              Kingdom = new com.model.thrift.game.DKingdom();
              Kingdom.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 117:
            if (field.Type == TType.List) {
              {
                // These levels are decoded like every other record list; the field's only
                // difference is its ID, 117.
                WorldLevelList = new List<com.model.thrift.game.DLevel>();
                TList _list33 = iprot.ReadListBegin();
                for( int _i34 = 0; _i34 < _list33.Count; ++_i34)
                {
                  com.model.thrift.game.DLevel _elem35;
                  _elem35 = new com.model.thrift.game.DLevel();
                  _elem35.Read(iprot);
                  WorldLevelList.Add(_elem35);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 118:
            if (field.Type == TType.List) {
              {
                KingdomTenList = new List<com.model.thrift.game.DKingdom>();
                TList _list36 = iprot.ReadListBegin();
                for( int _i37 = 0; _i37 < _list36.Count; ++_i37)
                {
                  com.model.thrift.game.DKingdom _elem38;
                  _elem38 = new com.model.thrift.game.DKingdom();
                  _elem38.Read(iprot);
                  KingdomTenList.Add(_elem38);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 119:
            if (field.Type == TType.List) {
              {
                PropList = new List<com.model.thrift.game.DProp>();
                TList _list39 = iprot.ReadListBegin();
                for( int _i40 = 0; _i40 < _list39.Count; ++_i40)
                {
                  com.model.thrift.game.DProp _elem41;
                  _elem41 = new com.model.thrift.game.DProp();
                  _elem41.Read(iprot);
                  PropList.Add(_elem41);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 120:
            if (field.Type == TType.Struct) {
              VipData = new com.model.thrift.game.DVip();
              VipData.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 121:
            // String lists mirror the record lists but read each element with ReadString instead
            // of a nested Read.
            if (field.Type == TType.List) {
              {
                NormalShopList = new List<string>();
                TList _list42 = iprot.ReadListBegin();
                for( int _i43 = 0; _i43 < _list42.Count; ++_i43)
                {
                  string _elem44;
                  // The null assignment is overwritten at once by ReadString; it only gives the
                  // local a value before the call.
                  _elem44 = null;
                  _elem44 = iprot.ReadString();
                  NormalShopList.Add(_elem44);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 122:
            if (field.Type == TType.List) {
              {
                ActivityShopList = new List<string>();
                TList _list45 = iprot.ReadListBegin();
                for( int _i46 = 0; _i46 < _list45.Count; ++_i46)
                {
                  string _elem47;
                  _elem47 = null;
                  _elem47 = iprot.ReadString();
                  ActivityShopList.Add(_elem47);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 123:
            if (field.Type == TType.List) {
              {
                PvpShopList = new List<string>();
                TList _list48 = iprot.ReadListBegin();
                for( int _i49 = 0; _i49 < _list48.Count; ++_i49)
                {
                  string _elem50;
                  _elem50 = null;
                  _elem50 = iprot.ReadString();
                  PvpShopList.Add(_elem50);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 124:
            if (field.Type == TType.List) {
              {
                KingdomShopList = new List<string>();
                TList _list51 = iprot.ReadListBegin();
                for( int _i52 = 0; _i52 < _list51.Count; ++_i52)
                {
                  string _elem53;
                  _elem53 = null;
                  _elem53 = iprot.ReadString();
                  KingdomShopList.Add(_elem53);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 125:
            if (field.Type == TType.List) {
              {
                GuildShopList = new List<string>();
                TList _list54 = iprot.ReadListBegin();
                for( int _i55 = 0; _i55 < _list54.Count; ++_i55)
                {
                  string _elem56;
                  _elem56 = null;
                  _elem56 = iprot.ReadString();
                  GuildShopList.Add(_elem56);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 126:
            if (field.Type == TType.Struct) {
              ResShop = new com.model.thrift.game.DShop();
              ResShop.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 127:
            if (field.Type == TType.Struct) {
              Friend = new com.model.thrift.game.DFriend();
              Friend.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // The extension map must arrive with the Map wire type; anything else under ID 1000 is
          // skipped.
          case 1000:
            if (field.Type == TType.Map) {
              {
                // A fresh dictionary replaces any earlier map, so entries from a previous read are
                // not merged in.
                Extension = new Dictionary<string, byte[]>();
                TMap _map57 = iprot.ReadMapBegin();
                for( int _i58 = 0; _i58 < _map57.Count; ++_i58)
                {
                  string _key59;
                  byte[] _val60;
                  _key59 = null;
                  // Each entry is a key read as a string followed by a value read as binary, in
                  // that order, matching the order Write uses.
                  _key59 = iprot.ReadString();
                  _val60 = iprot.ReadBinary();
                  // Assigned through the indexer, so if a key repeats, the later value overwrites
                  // the earlier one instead of throwing as Add would. For example, three entries
                  // with keys a, b, a leave two keys, with the second value stored under a.
                  Extension[_key59] = _val60;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field IDs are skipped, so data from a peer that sends extra fields still
          // decodes the fields listed here.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes every field header that is not the stop marker, keeping the protocol balanced
        // with ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Encodes the struct in ascending field-ID order: 1, 2, then 101 through 127, then 1000. A
    /// field is written only when it is non-null and its flag is set. Lists and the map are written
    /// with a header carrying their current Count, followed by each element. The stop marker and
    /// the struct end are always written, even when no field qualifies.
    /// </summary>
    public void Write(TProtocol oprot) {
      // The struct name is passed to the protocol; binary-style protocols do not put it on the
      // wire, and only the numeric IDs identify fields.
      TStruct struc = new TStruct("MEnterGame");
      oprot.WriteStructBegin(struc);
      // One TField is reused for all thirty fields. Each block sets Name, Type and ID before
      // WriteFieldBegin, so a new block must set all three or it inherits the values left by the
      // previous one.
      TField field = new TField();
      // Both tests are needed: the flag alone is not enough because a setter may have stored null,
      // and a non-null value without a flag cannot occur here because the fields are private and
      // change only through the setters.
      if (WorldId != null && __isset.worldId) {
        field.Name = "worldId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(WorldId);
        oprot.WriteFieldEnd();
      }
      if (AccountId != null && __isset.accountId) {
        field.Name = "accountId";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AccountId);
        oprot.WriteFieldEnd();
      }
      if (PlayerProfile != null && __isset.playerProfile) {
        field.Name = "playerProfile";
        field.Type = TType.Struct;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        PlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (CityProfile != null && __isset.cityProfile) {
        field.Name = "cityProfile";
        field.Type = TType.Struct;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        CityProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // List fields use the List wire type in the field header and the element type in the list
      // header inside it.
      if (BuildingList != null && __isset.buildingList) {
        field.Name = "buildingList";
        field.Type = TType.List;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        {
          // The count is taken once for the header, and foreach then writes every element.
          // Changing the list while it is being written makes the enumerator throw, rather than
          // letting the header and the elements disagree.
          oprot.WriteListBegin(new TList(TType.Struct, BuildingList.Count));
          foreach (com.model.thrift.game.DBuilding _iter61 in BuildingList)
          {
            // Each element writes its own nested struct, including its own stop marker, through
            // the same protocol.
            _iter61.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (HeroList != null && __isset.heroList) {
        field.Name = "heroList";
        field.Type = TType.List;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, HeroList.Count));
          foreach (com.model.thrift.game.DHero _iter62 in HeroList)
          {
            _iter62.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (DungeonList != null && __isset.dungeonList) {
        field.Name = "dungeonList";
        field.Type = TType.List;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, DungeonList.Count));
          foreach (com.model.thrift.game.DDungeon _iter63 in DungeonList)
          {
            _iter63.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GlobalProfile != null && __isset.globalProfile) {
        field.Name = "globalProfile";
        field.Type = TType.Struct;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        GlobalProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (BagProfile != null && __isset.bagProfile) {
        field.Name = "bagProfile";
        field.Type = TType.Struct;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        BagProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (EquipList != null && __isset.equipList) {
        field.Name = "equipList";
        field.Type = TType.List;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, EquipList.Count));
          foreach (com.model.thrift.game.DEquip _iter64 in EquipList)
          {
            _iter64.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (HeroBagList != null && __isset.heroBagList) {
        field.Name = "heroBagList";
        field.Type = TType.List;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, HeroBagList.Count));
          foreach (com.model.thrift.game.DHero _iter65 in HeroBagList)
          {
            _iter65.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (EquipChipList != null && __isset.equipChipList) {
        field.Name = "equipChipList";
        field.Type = TType.List;
        field.ID = 110;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, EquipChipList.Count));
          foreach (com.model.thrift.game.DChip _iter66 in EquipChipList)
          {
            _iter66.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (HeroChipList != null && __isset.heroChipList) {
        field.Name = "heroChipList";
        field.Type = TType.List;
        field.ID = 111;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, HeroChipList.Count));
          foreach (com.model.thrift.game.DChip _iter67 in HeroChipList)
          {
            _iter67.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GemList != null && __isset.gemList) {
        field.Name = "gemList";
        field.Type = TType.List;
        field.ID = 112;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, GemList.Count));
          foreach (com.model.thrift.game.DGem _iter68 in GemList)
          {
            _iter68.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (MedicaList != null && __isset.medicaList) {
        field.Name = "medicaList";
        field.Type = TType.List;
        field.ID = 113;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, MedicaList.Count));
          foreach (com.model.thrift.game.DMedica _iter69 in MedicaList)
          {
            _iter69.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (FriendList != null && __isset.friendList) {
        field.Name = "friendList";
        field.Type = TType.List;
        field.ID = 114;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, FriendList.Count));
          foreach (com.model.thrift.game.DFriend _iter70 in FriendList)
          {
            _iter70.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (SkyLevelList != null && __isset.skyLevelList) {
        field.Name = "skyLevelList";
        field.Type = TType.List;
        field.ID = 115;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, SkyLevelList.Count));
          foreach (com.model.thrift.game.DSkyland _iter71 in SkyLevelList)
          {
            _iter71.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Written as a single struct under ID 116, separate from the list of the same record type
      // under ID 118.
      if (Kingdom != null && __isset.kingdom) {
        field.Name = "kingdom";
        field.Type = TType.Struct;
        field.ID = 116;
        oprot.WriteFieldBegin(field);
        Kingdom.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (WorldLevelList != null && __isset.worldLevelList) {
        field.Name = "worldLevelList";
        field.Type = TType.List;
        field.ID = 117;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, WorldLevelList.Count));
          foreach (com.model.thrift.game.DLevel _iter72 in WorldLevelList)
          {
            _iter72.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (KingdomTenList != null && __isset.kingdomTenList) {
        field.Name = "kingdomTenList";
        field.Type = TType.List;
        field.ID = 118;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, KingdomTenList.Count));
          foreach (com.model.thrift.game.DKingdom _iter73 in KingdomTenList)
          {
            _iter73.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (PropList != null && __isset.propList) {
        field.Name = "propList";
        field.Type = TType.List;
        field.ID = 119;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, PropList.Count));
          foreach (com.model.thrift.game.DProp _iter74 in PropList)
          {
            _iter74.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (VipData != null && __isset.vipData) {
        field.Name = "vipData";
        field.Type = TType.Struct;
        field.ID = 120;
        oprot.WriteFieldBegin(field);
        VipData.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (NormalShopList != null && __isset.normalShopList) {
        field.Name = "normalShopList";
        field.Type = TType.List;
        field.ID = 121;
        oprot.WriteFieldBegin(field);
        {
          // String lists declare String as the element type, matching the ReadString calls Read
          // uses for IDs 121 to 125.
          oprot.WriteListBegin(new TList(TType.String, NormalShopList.Count));
          foreach (string _iter75 in NormalShopList)
          {
            oprot.WriteString(_iter75);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ActivityShopList != null && __isset.activityShopList) {
        field.Name = "activityShopList";
        field.Type = TType.List;
        field.ID = 122;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, ActivityShopList.Count));
          foreach (string _iter76 in ActivityShopList)
          {
            oprot.WriteString(_iter76);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (PvpShopList != null && __isset.pvpShopList) {
        field.Name = "pvpShopList";
        field.Type = TType.List;
        field.ID = 123;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, PvpShopList.Count));
          foreach (string _iter77 in PvpShopList)
          {
            oprot.WriteString(_iter77);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (KingdomShopList != null && __isset.kingdomShopList) {
        field.Name = "kingdomShopList";
        field.Type = TType.List;
        field.ID = 124;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, KingdomShopList.Count));
          foreach (string _iter78 in KingdomShopList)
          {
            oprot.WriteString(_iter78);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (GuildShopList != null && __isset.guildShopList) {
        field.Name = "guildShopList";
        field.Type = TType.List;
        field.ID = 125;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, GuildShopList.Count));
          foreach (string _iter79 in GuildShopList)
          {
            oprot.WriteString(_iter79);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResShop != null && __isset.resShop) {
        field.Name = "resShop";
        field.Type = TType.Struct;
        field.ID = 126;
        oprot.WriteFieldBegin(field);
        ResShop.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Friend != null && __isset.friend) {
        field.Name = "friend";
        field.Type = TType.Struct;
        field.ID = 127;
        oprot.WriteFieldBegin(field);
        Friend.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The map is written last, under ID 1000, after all the 1xx fields.
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // Both key and value types are declared as String: keys are strings, and the byte-array
          // values are binary, which uses the same type code. Read relies on this by reading a
          // string and then binary for each entry.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          // Entries are written in the dictionary's own enumeration order, which is not sorted by
          // key, so the same contents may be encoded in a different order.
          foreach (string _iter80 in Extension.Keys)
          {
            oprot.WriteString(_iter80);
            // The value is looked up by key inside the loop; each key appears once in a
            // dictionary, so each entry is written exactly once.
            oprot.WriteBinary(Extension[_iter80]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker tells Read on the other end where this struct ends; without it the reader
      // would take the following bytes as another field header.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a single-line text with every field in declaration order, whether or not it is
    /// flagged. Records are expanded through their own ToString. Lists and the map are passed as
    /// objects, and the standard collection ToString gives the type name, not the elements. A null
    /// string or collection appends nothing, so it shows as an empty value after its label.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MEnterGame(");
      __sb.Append("WorldId: ");
      // A null WorldId appends nothing, so the output reads "WorldId: ,AccountId: ..." rather than
      // showing a null marker.
      __sb.Append(WorldId);
      __sb.Append(",AccountId: ");
      __sb.Append(AccountId);
      __sb.Append(",PlayerProfile: ");
      // Record fields are checked for null and shown as <null>, because calling ToString on a null
      // record would throw.
      __sb.Append(PlayerProfile== null ? "<null>" : PlayerProfile.ToString());
      __sb.Append(",CityProfile: ");
      __sb.Append(CityProfile== null ? "<null>" : CityProfile.ToString());
      __sb.Append(",BuildingList: ");
      // Shows the list's type name, not its contents or count.
      __sb.Append(BuildingList);
      __sb.Append(",HeroList: ");
      __sb.Append(HeroList);
      __sb.Append(",DungeonList: ");
      __sb.Append(DungeonList);
      __sb.Append(",GlobalProfile: ");
      __sb.Append(GlobalProfile== null ? "<null>" : GlobalProfile.ToString());
      __sb.Append(",BagProfile: ");
      __sb.Append(BagProfile== null ? "<null>" : BagProfile.ToString());
      __sb.Append(",EquipList: ");
      __sb.Append(EquipList);
      __sb.Append(",HeroBagList: ");
      __sb.Append(HeroBagList);
      __sb.Append(",EquipChipList: ");
      __sb.Append(EquipChipList);
      __sb.Append(",HeroChipList: ");
      __sb.Append(HeroChipList);
      __sb.Append(",GemList: ");
      __sb.Append(GemList);
      __sb.Append(",MedicaList: ");
      __sb.Append(MedicaList);
      __sb.Append(",FriendList: ");
      __sb.Append(FriendList);
      __sb.Append(",SkyLevelList: ");
      __sb.Append(SkyLevelList);
      __sb.Append(",Kingdom: ");
      __sb.Append(Kingdom== null ? "<null>" : Kingdom.ToString());
      __sb.Append(",WorldLevelList: ");
      __sb.Append(WorldLevelList);
      __sb.Append(",KingdomTenList: ");
      __sb.Append(KingdomTenList);
      __sb.Append(",PropList: ");
      __sb.Append(PropList);
      __sb.Append(",VipData: ");
      __sb.Append(VipData== null ? "<null>" : VipData.ToString());
      __sb.Append(",NormalShopList: ");
      __sb.Append(NormalShopList);
      __sb.Append(",ActivityShopList: ");
      __sb.Append(ActivityShopList);
      __sb.Append(",PvpShopList: ");
      __sb.Append(PvpShopList);
      __sb.Append(",KingdomShopList: ");
      __sb.Append(KingdomShopList);
      __sb.Append(",GuildShopList: ");
      __sb.Append(GuildShopList);
      __sb.Append(",ResShop: ");
      __sb.Append(ResShop== null ? "<null>" : ResShop.ToString());
      __sb.Append(",Friend: ");
      __sb.Append(Friend== null ? "<null>" : Friend.ToString());
      __sb.Append(",Extension: ");
      // Like the lists, the map shows only its type name, so the byte values never appear in the
      // text.
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
