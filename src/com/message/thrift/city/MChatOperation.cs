/*
 * Defines integer codes for chat operations and a chat message struct that converts to and from a
 * Thrift protocol stream. The property setters of MChatOperation raise flags in __isset. Write
 * emits only flagged fields, and for reference types only non-null ones. Read fills properties
 * from the stream, so every decoded field comes back flagged. Fields 1 to 4 are an operation code
 * and three strings, 101 to 103 are lists of DChat, and 1000 is a string-to-bytes map.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
  /// <summary>
  /// The four codes are static int fields, not const, so they can be reassigned at runtime and
  /// cannot serve as switch case labels; nothing in MChatOperation checks OpType against them.
  /// </summary>
  public static class MChatOperationConstants {
    public static int SEND_WORLD_CHAT = 1;
    public static int SEND_PLAYER_CHAT = 2;
    public static int SEND_GUILD_CHAT = 3;
    public static int UPDATE_CHAT = 4;
  }
  /// <summary>
  /// Serializable carries the __isset flags along with the values, since Isset is marked the same
  /// way.
  /// </summary>
  [Serializable]
  public class MChatOperation : TBase
  {
    /// <summary>
    /// Private backing fields; setting any property, even to null or zero, also raises its presence
    /// flag.
    /// </summary>
    private int _opType;
    private string _chatContent;
    private string _receiverId;
    private string _kingHead;
    /// <summary>
    /// The three DChat lists, IDs 101 to 103, start null and are filled only by a caller or by
    /// Read.
    /// </summary>
    private List<com.model.thrift.game.DChat> _resChatWorldList;
    private List<com.model.thrift.game.DChat> _resChatPlayerList;
    private List<com.model.thrift.game.DChat> _resChatGuildList;
    private Dictionary<string, byte[]> _extension;

    public int OpType
    {
      get
      {
        return _opType;
      }
      set
      {
        // The flag is raised before the value is stored, so an explicit OpType = 0 still counts as
        // present and Write sends field 1 with 0 rather than leaving it out.
        __isset.opType = true;
        this._opType = value;
      }
    }

    public string ChatContent
    {
      get
      {
        return _chatContent;
      }
      set
      {
        __isset.chatContent = true;
        this._chatContent = value;
      }
    }

    public string ReceiverId
    {
      get
      {
        return _receiverId;
      }
      set
      {
        __isset.receiverId = true;
        this._receiverId = value;
      }
    }

    public string KingHead
    {
      get
      {
        return _kingHead;
      }
      set
      {
        __isset.kingHead = true;
        this._kingHead = value;
      }
    }

    public List<com.model.thrift.game.DChat> ResChatWorldList
    {
      get
      {
        return _resChatWorldList;
      }
      set
      {
        __isset.resChatWorldList = true;
        this._resChatWorldList = value;
      }
    }

    public List<com.model.thrift.game.DChat> ResChatPlayerList
    {
      get
      {
        return _resChatPlayerList;
      }
      set
      {
        __isset.resChatPlayerList = true;
        this._resChatPlayerList = value;
      }
    }

    public List<com.model.thrift.game.DChat> ResChatGuildList
    {
      get
      {
        return _resChatGuildList;
      }
      set
      {
        __isset.resChatGuildList = true;
        this._resChatGuildList = value;
      }
    }

    public Dictionary<string, byte[]> Extension
    {
      get
      {
        return _extension;
      }
      set
      {
        __isset.@extension = true;
        this._extension = value;
      }
    }


    /// <summary>
    /// Public presence flags, all false on a new instance; clearing one keeps a set value out of
    /// Write without changing the value itself.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool opType;
      public bool chatContent;
      public bool receiverId;
      public bool kingHead;
      public bool resChatWorldList;
      public bool resChatPlayerList;
      public bool resChatGuildList;
      public bool @extension;
    }

    /// <summary>
    /// Reads fields until the stop marker, dispatching on ID and checking the wire type; mismatched
    /// or unknown fields are skipped by consuming their bytes. Fields absent from the stream leave
    /// existing values and flags unchanged, so a reused instance can still hold data from an
    /// earlier read.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Only the stop marker ends the loop; the struct carries no field count.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              OpType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              ChatContent = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              ReceiverId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              KingHead = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 101:
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one; for a list header with count 2, two DChat
                // elements are read and appended in stream order.
                ResChatWorldList = new List<com.model.thrift.game.DChat>();
                TList _list115 = iprot.ReadListBegin();
                for( int _i116 = 0; _i116 < _list115.Count; ++_i116)
                {
                  com.model.thrift.game.DChat _elem117;
                  _elem117 = new com.model.thrift.game.DChat();
                  _elem117.Read(iprot);
                  ResChatWorldList.Add(_elem117);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 102:
            if (field.Type == TType.List) {
              {
                ResChatPlayerList = new List<com.model.thrift.game.DChat>();
                TList _list118 = iprot.ReadListBegin();
                for( int _i119 = 0; _i119 < _list118.Count; ++_i119)
                {
                  com.model.thrift.game.DChat _elem120;
                  _elem120 = new com.model.thrift.game.DChat();
                  _elem120.Read(iprot);
                  ResChatPlayerList.Add(_elem120);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 103:
            if (field.Type == TType.List) {
              {
                ResChatGuildList = new List<com.model.thrift.game.DChat>();
                TList _list121 = iprot.ReadListBegin();
                for( int _i122 = 0; _i122 < _list121.Count; ++_i122)
                {
                  com.model.thrift.game.DChat _elem123;
                  _elem123 = new com.model.thrift.game.DChat();
                  _elem123.Read(iprot);
                  ResChatGuildList.Add(_elem123);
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
                Extension = new Dictionary<string, byte[]>();
                TMap _map124 = iprot.ReadMapBegin();
                for( int _i125 = 0; _i125 < _map124.Count; ++_i125)
                {
                  string _key126;
                  byte[] _val127;
                  _key126 = iprot.ReadString();
                  _val127 = iprot.ReadBinary();
                  // A repeated key overwrites the earlier entry, so the last value read for that
                  // key is kept.
                  Extension[_key126] = _val127;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs without a case, such as 5 or 104, are skipped and leave no trace in the
          // properties.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Every ReadFieldBegin is matched by ReadFieldEnd, including after skips.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes present fields in ascending ID order and closes with the stop marker that Read waits
    /// for. OpType needs only its flag, while the strings, lists and map must also be non-null; a
    /// fresh instance writes an empty struct.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MChatOperation");
      oprot.WriteStructBegin(struc);
      // One descriptor is reused, so name, type and ID are all set again for each field.
      TField field = new TField();
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (ChatContent != null && __isset.chatContent) {
        field.Name = "chatContent";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ChatContent);
        oprot.WriteFieldEnd();
      }
      if (ReceiverId != null && __isset.receiverId) {
        field.Name = "receiverId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ReceiverId);
        oprot.WriteFieldEnd();
      }
      if (KingHead != null && __isset.kingHead) {
        field.Name = "kingHead";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(KingHead);
        oprot.WriteFieldEnd();
      }
      if (ResChatWorldList != null && __isset.resChatWorldList) {
        field.Name = "resChatWorldList";
        field.Type = TType.List;
        field.ID = 101;
        oprot.WriteFieldBegin(field);
        {
          // The count written comes from the list's Count and each element's Write is called, so
          // every entry must be non-null; an empty list still writes field 101 with count 0.
          oprot.WriteListBegin(new TList(TType.Struct, ResChatWorldList.Count));
          foreach (com.model.thrift.game.DChat _iter128 in ResChatWorldList)
          {
            _iter128.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResChatPlayerList != null && __isset.resChatPlayerList) {
        field.Name = "resChatPlayerList";
        field.Type = TType.List;
        field.ID = 102;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResChatPlayerList.Count));
          foreach (com.model.thrift.game.DChat _iter129 in ResChatPlayerList)
          {
            _iter129.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ResChatGuildList != null && __isset.resChatGuildList) {
        field.Name = "resChatGuildList";
        field.Type = TType.List;
        field.ID = 103;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ResChatGuildList.Count));
          foreach (com.model.thrift.game.DChat _iter130 in ResChatGuildList)
          {
            _iter130.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.@extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          // Both key and value are declared as String in the map header; values are written as
          // binary, which Thrift carries under that type, mirroring ReadBinary in Read.
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter131 in Extension.Keys)
          {
            oprot.WriteString(_iter131);
            oprot.WriteBinary(Extension[_iter131]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists every property whatever its flag: null strings print as nothing, an unset OpType as 0,
    /// and the lists and map as their default type-name text rather than their contents.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MChatOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",ChatContent: ");
      __sb.Append(ChatContent);
      __sb.Append(",ReceiverId: ");
      __sb.Append(ReceiverId);
      __sb.Append(",KingHead: ");
      __sb.Append(KingHead);
      __sb.Append(",ResChatWorldList: ");
      __sb.Append(ResChatWorldList);
      __sb.Append(",ResChatPlayerList: ");
      __sb.Append(ResChatPlayerList);
      __sb.Append(",ResChatGuildList: ");
      __sb.Append(ResChatGuildList);
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
