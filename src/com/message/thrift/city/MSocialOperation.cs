/*
 * Declares ten integer codes and a fifteen-field message that converts to and from the Thrift wire
 * format through a TProtocol. Property setters raise flags in __isset. Write emits only flagged
 * fields, skips reference fields that are null, and ends with a stop marker. Read walks field
 * headers until the stop marker, assigns known IDs that carry the expected type through the same
 * setters, and skips everything else, so a decoded message keeps its presence flags for
 * re-encoding. Lists of strings and of nested structs travel as an element-type and count header
 * followed by the elements.
 */
namespace com.message.thrift.city {
  using System;
  using System.Collections.Generic;
  using System.Text;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  /// <summary>
  /// Ten distinct codes, 1 through 10. They are static fields rather than const, so they are read
  /// at run time and can be reassigned.
  /// </summary>
  public static class MSocialOperationConstants {

    public static int RANDOMFRIEND = 1;

    public static int DELETEFRIEND = 2;

    public static int FINDFRIEND = 3;

    public static int FINDASSISTLIST = 4;

    public static int ASSIST_CHANGE_STATE = 5;

    public static int UPDATE_FRIENDLIST = 6;

    public static int GET_INFO = 7;

    public static int GIVE_DIAMOND = 8;

    public static int GET_DIAMOND = 9;

    public static int GET_GIVE_DIAMOND = 10;

  }

  [Serializable]
  public class MSocialOperation : TBase
  {
    /// <summary>
    /// Reference fields start null, and Write leaves them out while null, whatever their flag says.
    /// </summary>
    private string _playerId;
    /// <summary>
    /// Starts at 0 and is written only when its flag is set, so an explicit 0 reaches the wire and
    /// an unset value does not.
    /// </summary>
    private int _opType;
    /// <summary>
    /// Lists keep wire order and any duplicates; Read builds a new list each time the field
    /// appears.
    /// </summary>
    private List<string> _mailIdList;
    private List<string> _friendIdList;
    private string _nickName;
    private string _friendPlayerId;
    private com.model.thrift.game.DFriend _friend;
    private List<com.model.thrift.game.DFriend> _friendList;
    private List<com.model.thrift.game.DMail> _mailList;
    private List<com.model.thrift.game.DFriend> _randFriendList;
    private List<com.model.thrift.game.DHero> _assistList;
    private com.model.thrift.game.DKingdom _kingdom;
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    private com.model.thrift.game.DCity _city;
    private Dictionary<string, byte[]> _extension;

    /// <summary>
    /// Public presence flags; clearing one suppresses that field in Write, and setting one directly
    /// makes Write emit the current value, including 0.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool playerId;
      public bool opType;
      public bool mailIdList;
      public bool friendIdList;
      public bool nickName;
      public bool friendPlayerId;
      public bool friend;
      public bool friendList;
      public bool mailList;
      public bool randFriendList;
      public bool assistList;
      public bool kingdom;
      public bool playerProfile;
      public bool city;
      public bool extension;
    }

    /// <summary>
    /// All flags start false, so a new instance writes only the struct markers and the stop marker.
    /// </summary>
    public MSocialOperation() {
    }

    public string PlayerId {
      get {
        return _playerId;
      }
      set {
        __isset.playerId = true;
        this._playerId = value;
      }
    }

    public int OpType {
      get {
        return _opType;
      }
      // The flag is raised even for 0, so OpType = 0 still puts field 2 on the wire.
      set {
        __isset.opType = true;
        this._opType = value;
      }
    }

    public List<string> MailIdList {
      get {
        return _mailIdList;
      }
      // The list reference is stored as given, so later changes the caller makes to that list show
      // up in the next Write.
      set {
        __isset.mailIdList = true;
        this._mailIdList = value;
      }
    }

    public List<string> FriendIdList {
      get {
        return _friendIdList;
      }
      set {
        __isset.friendIdList = true;
        this._friendIdList = value;
      }
    }

    public string NickName {
      get {
        return _nickName;
      }
      set {
        __isset.nickName = true;
        this._nickName = value;
      }
    }

    public string FriendPlayerId {
      get {
        return _friendPlayerId;
      }
      set {
        __isset.friendPlayerId = true;
        this._friendPlayerId = value;
      }
    }

    public com.model.thrift.game.DFriend Friend {
      get {
        return _friend;
      }
      set {
        __isset.friend = true;
        this._friend = value;
      }
    }

    public List<com.model.thrift.game.DFriend> FriendList {
      get {
        return _friendList;
      }
      set {
        __isset.friendList = true;
        this._friendList = value;
      }
    }

    public List<com.model.thrift.game.DMail> MailList {
      get {
        return _mailList;
      }
      set {
        __isset.mailList = true;
        this._mailList = value;
      }
    }

    public List<com.model.thrift.game.DFriend> RandFriendList {
      get {
        return _randFriendList;
      }
      set {
        __isset.randFriendList = true;
        this._randFriendList = value;
      }
    }

    public List<com.model.thrift.game.DHero> AssistList {
      get {
        return _assistList;
      }
      set {
        __isset.assistList = true;
        this._assistList = value;
      }
    }

    public com.model.thrift.game.DKingdom Kingdom {
      get {
        return _kingdom;
      }
      set {
        __isset.kingdom = true;
        this._kingdom = value;
      }
    }

    public com.model.thrift.game.DPlayerProfile PlayerProfile {
      get {
        return _playerProfile;
      }
      set {
        __isset.playerProfile = true;
        this._playerProfile = value;
      }
    }

    public com.model.thrift.game.DCity City {
      get {
        return _city;
      }
      set {
        __isset.city = true;
        this._city = value;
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
    /// Reads field headers until the stop marker. Each case checks the wire type before reading, so
    /// a mismatched type is skipped whole instead of being misread. The object is not cleared
    /// first, so fields missing from the input keep earlier values and flags.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker closes this struct; breaking here leaves the bytes after it for the
        // caller.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              PlayerId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              OpType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // A list sent under ID 3 is the only form accepted; any other type for this ID is
            // skipped.
            if (field.Type == TType.List) {
              {
                // Each occurrence of field 3 installs a new list, so if the field appears twice
                // only the second list survives.
                MailIdList = new List<string>();
                TList _list98 = iprot.ReadListBegin();
                // The element count comes from the list header; a count of 2 reads two strings,
                // appended in order.
                for( int _i99 = 0; _i99 < _list98.Count; ++_i99)
                {
                  string _elem100;
                  _elem100 = null;
                  _elem100 = iprot.ReadString();
                  MailIdList.Add(_elem100);
                }
                // Closes the list so that the ReadFieldEnd that follows lines up with the
                // protocol's position.
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                FriendIdList = new List<string>();
                TList _list101 = iprot.ReadListBegin();
                for( int _i102 = 0; _i102 < _list101.Count; ++_i102)
                {
                  string _elem103;
                  _elem103 = null;
                  _elem103 = iprot.ReadString();
                  FriendIdList.Add(_elem103);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              NickName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              FriendPlayerId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.Struct) {
              Friend = new com.model.thrift.game.DFriend();
              Friend.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 104:
            if (field.Type == TType.List) {
              {
                // Each element is a new DFriend whose own Read consumes that struct's bytes up to
                // its stop marker, leaving the stream at the next element.
                FriendList = new List<com.model.thrift.game.DFriend>();
                TList _list104 = iprot.ReadListBegin();
                for( int _i105 = 0; _i105 < _list104.Count; ++_i105)
                {
                  com.model.thrift.game.DFriend _elem106;
                  // The element is created twice before Read; the second instance is the one
                  // filled and added.
                  _elem106 = new com.model.thrift.game.DFriend();
                  _elem106 = new com.model.thrift.game.DFriend();
                  _elem106.Read(iprot);
                  FriendList.Add(_elem106);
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
                MailList = new List<com.model.thrift.game.DMail>();
                TList _list107 = iprot.ReadListBegin();
                for( int _i108 = 0; _i108 < _list107.Count; ++_i108)
                {
                  com.model.thrift.game.DMail _elem109;
                  _elem109 = new com.model.thrift.game.DMail();
                  _elem109 = new com.model.thrift.game.DMail();
                  _elem109.Read(iprot);
                  MailList.Add(_elem109);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 106:
            if (field.Type == TType.List) {
              {
                RandFriendList = new List<com.model.thrift.game.DFriend>();
                TList _list110 = iprot.ReadListBegin();
                for( int _i111 = 0; _i111 < _list110.Count; ++_i111)
                {
                  com.model.thrift.game.DFriend _elem112;
                  _elem112 = new com.model.thrift.game.DFriend();
                  _elem112 = new com.model.thrift.game.DFriend();
                  _elem112.Read(iprot);
                  RandFriendList.Add(_elem112);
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
                // Same pattern as the friend lists, with DHero elements, one new instance per
                // entry in the header count.
                AssistList = new List<com.model.thrift.game.DHero>();
                TList _list113 = iprot.ReadListBegin();
                for( int _i114 = 0; _i114 < _list113.Count; ++_i114)
                {
                  com.model.thrift.game.DHero _elem115;
                  _elem115 = new com.model.thrift.game.DHero();
                  _elem115 = new com.model.thrift.game.DHero();
                  _elem115.Read(iprot);
                  AssistList.Add(_elem115);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 108:
            // A new DKingdom is built for each occurrence, so a repeated field 108 replaces the
            // earlier value.
            if (field.Type == TType.Struct) {
              Kingdom = new com.model.thrift.game.DKingdom();
              Kingdom.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 109:
            if (field.Type == TType.Struct) {
              PlayerProfile = new com.model.thrift.game.DPlayerProfile();
              PlayerProfile.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 110:
            if (field.Type == TType.Struct) {
              City = new com.model.thrift.game.DCity();
              City.Read(iprot);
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
                TMap _map116 = iprot.ReadMapBegin();
                // Reads as many string-key/binary-value pairs as the map header states, e.g. a
                // count of 2 reads two keys and two byte arrays alternately.
                for( int _i117 = 0; _i117 < _map116.Count; ++_i117)
                {
                  string _key118;
                  byte[] _val119;
                  _key118 = iprot.ReadString();
                  _val119 = iprot.ReadBinary();
                  Extension[_key118] = _val119;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs with no case, such as 7 or 101, are skipped whatever their type, so input carrying
          // extra fields still decodes.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, skipped ones included, so the next ReadFieldBegin starts at a
        // field header.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes fields in ID order through one reused TField, each guarded by its flag and, for
    /// references, a null check, then writes the stop marker Read depends on.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MSocialOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A string that was set to null has its flag raised but is still left out here.
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PlayerId);
        oprot.WriteFieldEnd();
      }
      // Value fields have no null state, so only the flag decides whether they are written.
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (MailIdList != null && __isset.mailIdList) {
        field.Name = "mailIdList";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The header declares String elements and takes its count from MailIdList.Count; that
          // count must equal the number of strings the loop writes, or a reader loses its place.
          oprot.WriteListBegin(new TList(TType.String, MailIdList.Count));
          foreach (string _iter120 in MailIdList)
          {
            oprot.WriteString(_iter120);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (FriendIdList != null && __isset.friendIdList) {
        field.Name = "friendIdList";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, FriendIdList.Count));
          foreach (string _iter121 in FriendIdList)
          {
            oprot.WriteString(_iter121);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (NickName != null && __isset.nickName) {
        field.Name = "nickName";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NickName);
        oprot.WriteFieldEnd();
      }
      if (FriendPlayerId != null && __isset.friendPlayerId) {
        field.Name = "friendPlayerId";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(FriendPlayerId);
        oprot.WriteFieldEnd();
      }
      // A nested struct writes its own fields and stop marker between this field's begin and end
      // calls.
      if (Friend != null && __isset.friend) {
        field.Name = "friend";
        field.Type = TType.Struct;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        Friend.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (FriendList != null && __isset.friendList) {
        field.Name = "friendList";
        field.Type = TType.List;
        field.ID = 104;
        oprot.WriteFieldBegin(field);
        {
          // The header declares Struct elements; each DFriend then writes a complete struct of its
          // own, which the reader rebuilds with one new instance per element.
          oprot.WriteListBegin(new TList(TType.Struct, FriendList.Count));
          foreach (com.model.thrift.game.DFriend _iter122 in FriendList)
          {
            _iter122.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (MailList != null && __isset.mailList) {
        field.Name = "mailList";
        field.Type = TType.List;
        field.ID = 105;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, MailList.Count));
          foreach (com.model.thrift.game.DMail _iter123 in MailList)
          {
            _iter123.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RandFriendList != null && __isset.randFriendList) {
        field.Name = "randFriendList";
        field.Type = TType.List;
        field.ID = 106;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, RandFriendList.Count));
          foreach (com.model.thrift.game.DFriend _iter124 in RandFriendList)
          {
            _iter124.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Heroes are written the same way as friends, with a Struct element header and then one
      // self-written struct per element.
      if (AssistList != null && __isset.assistList) {
        field.Name = "assistList";
        field.Type = TType.List;
        field.ID = 107;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, AssistList.Count));
          foreach (com.model.thrift.game.DHero _iter125 in AssistList)
          {
            _iter125.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Kingdom != null && __isset.kingdom) {
        field.Name = "kingdom";
        field.Type = TType.Struct;
        field.ID = 108;
        oprot.WriteFieldBegin(field);
        Kingdom.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (PlayerProfile != null && __isset.playerProfile) {
        field.Name = "playerProfile";
        field.Type = TType.Struct;
        field.ID = 109;
        oprot.WriteFieldBegin(field);
        PlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (City != null && __isset.city) {
        field.Name = "city";
        field.Type = TType.Struct;
        field.ID = 110;
        oprot.WriteFieldBegin(field);
        City.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // The value type is declared as String because Thrift carries binary data with the
          // string wire type. The count comes from Extension.Count and matches the pairs the loop
          // writes.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter126 in Extension.Keys)
          {
            oprot.WriteString(_iter126);
            oprot.WriteBinary(Extension[_iter126]);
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
    /// Prints every field whatever its flags. Null strings append nothing, null nested structs
    /// print "&lt;null&gt;", and lists and the dictionary appear through their own ToString, which
    /// gives the collection type rather than its elements.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MSocialOperation(");
      __sb.Append("PlayerId: ");
      __sb.Append(PlayerId);
      __sb.Append(",OpType: ");
      __sb.Append(OpType);
      __sb.Append(",MailIdList: ");
      __sb.Append(MailIdList);
      __sb.Append(",FriendIdList: ");
      __sb.Append(FriendIdList);
      __sb.Append(",NickName: ");
      __sb.Append(NickName);
      __sb.Append(",FriendPlayerId: ");
      __sb.Append(FriendPlayerId);
      __sb.Append(",Friend: ");
      __sb.Append(Friend== null ? "<null>" : Friend.ToString());
      __sb.Append(",FriendList: ");
      __sb.Append(FriendList);
      __sb.Append(",MailList: ");
      __sb.Append(MailList);
      __sb.Append(",RandFriendList: ");
      __sb.Append(RandFriendList);
      __sb.Append(",AssistList: ");
      __sb.Append(AssistList);
      __sb.Append(",Kingdom: ");
      __sb.Append(Kingdom== null ? "<null>" : Kingdom.ToString());
      __sb.Append(",PlayerProfile: ");
      __sb.Append(PlayerProfile== null ? "<null>" : PlayerProfile.ToString());
      __sb.Append(",City: ");
      __sb.Append(City== null ? "<null>" : City.ToString());
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
