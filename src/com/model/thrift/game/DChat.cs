/*
 * Holds one chat record (sender id and name, head icon, receiver, content, creation time and a
 * mark) and reads and writes it over a Thrift protocol as numbered fields 1 to 8. Each property
 * setter raises the matching flag in the public __isset struct. Write sends only flagged fields,
 * and string fields must also be non-null. Read assigns through the same setters, so every field
 * taken from the stream ends up flagged. Fields with unknown IDs or unexpected wire types are
 * skipped, so a peer with a different field set can still be read.
 */
using Thrift.Protocol;

namespace com.model.thrift.game{
  /// <summary>
  /// 一个聊天数据结构体
  /// </summary>
  [System.Serializable]
  public class DChat : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// Values live here, while whether each one was ever assigned is tracked in __isset, because
    /// null or 0 alone cannot tell "unset" from "set to the default".
    /// </summary>
    private string _id_I;
    private long _mark;
    private string _senderId;
    private string _senderName;
    private string _kingHeadIcon;
    private string _receiverId_K;
    private string _chatContent;
    private long _chatCreateTime;
    /// <summary>
    /// Has one flag per field; a flag turns true when its setter runs, and Write checks it to
    /// decide whether the field goes on the wire.
    /// </summary>
    [System.Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool senderId;
      public bool senderName;
      public bool kingHeadIcon;
      public bool receiverId_K;
      public bool chatContent;
      public bool chatCreateTime;
    }
    /// <summary>
    /// Mark starts flagged, so unlike the other fields it is written even if never assigned: new
    /// DChat() followed by Write emits field 2 with value 0 and then the stop marker.
    /// </summary>
    public DChat() {
      this._mark = (long)0;
      this.__isset.mark = true;
    }

    public string Id_I {
      get {
        return this._id_I;
      }
      // Assigning null still raises the flag, but Write also checks for null on string fields, so
      // a null string is left out of the output.
      set {
        this.__isset.id_I = true;
        this._id_I = value;
      }
    }

    public long Mark {
      get {
        return this._mark;
      }
      set {
        this.__isset.mark = true;
        this._mark = value;
      }
    }

    public string SenderId {
      get {
        return this._senderId;
      }
      set {
        this.__isset.senderId = true;
        this._senderId = value;
      }
    }

    public string SenderName {
      get {
        return this._senderName;
      }
      set {
        this.__isset.senderName = true;
        this._senderName = value;
      }
    }

    public string KingHeadIcon {
      get {
        return this._kingHeadIcon;
      }
      set {
        this.__isset.kingHeadIcon = true;
        this._kingHeadIcon = value;
      }
    }

    public string ReceiverId_K {
      get {
        return this._receiverId_K;
      }
      set {
        this.__isset.receiverId_K = true;
        this._receiverId_K = value;
      }
    }

    public string ChatContent {
      get {
        return this._chatContent;
      }
      set {
        this.__isset.chatContent = true;
        this._chatContent = value;
      }
    }

    /// <summary>
    /// For long fields Write checks only the flag, so once assigned, even 0 is written.
    /// </summary>
    public long ChatCreateTime {
      get {
        return this._chatCreateTime;
      }
      set {
        this.__isset.chatCreateTime = true;
        this._chatCreateTime = value;
      }
    }

    /// <summary>
    /// Callers can read or clear these flags directly; clearing one drops that field from Write
    /// without changing its stored value.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Dispatches on field ID, so wire order does not matter. Fields absent from the stream keep
    /// their earlier values and flags, so reading into a reused object merges into it.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // If the type does not match the expected one, the value is skipped rather than
            // misread, and the property and its flag stay as they were.
            if (field.Type == TType.String) {
              this.Id_I = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              this.Mark = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              this.SenderId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              this.SenderName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              this.KingHeadIcon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              this.ReceiverId_K = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              this.ChatContent = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I64) {
              this.ChatCreateTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field IDs are consumed and ignored so that the rest of the struct can still be
          // parsed.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, including skipped ones, to keep the protocol reader in step.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("DChat");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused, and its Name, Type and ID are overwritten before each field
      // is written.
      TField field = new TField();
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (__isset.mark) {
        field.Name = "mark";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Mark);
        oprot.WriteFieldEnd();
      }
      if (SenderId != null && __isset.senderId) {
        field.Name = "senderId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SenderId);
        oprot.WriteFieldEnd();
      }
      if (SenderName != null && __isset.senderName) {
        field.Name = "senderName";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SenderName);
        oprot.WriteFieldEnd();
      }
      if (KingHeadIcon != null && __isset.kingHeadIcon) {
        field.Name = "kingHeadIcon";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(KingHeadIcon);
        oprot.WriteFieldEnd();
      }
      if (ReceiverId_K != null && __isset.receiverId_K) {
        field.Name = "receiverId_K";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ReceiverId_K);
        oprot.WriteFieldEnd();
      }
      if (ChatContent != null && __isset.chatContent) {
        field.Name = "chatContent";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ChatContent);
        oprot.WriteFieldEnd();
      }
      if (__isset.chatCreateTime) {
        field.Name = "chatCreateTime";
        field.Type = TType.I64;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ChatCreateTime);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the field list; Read's loop relies on it to finish.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whatever its flag says; a null string appends nothing, so an unset Id_I
    /// shows as "Id_I: ,".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("DChat(");
      __sb.Append("Id_I: ");
      __sb.Append(Id_I);
      __sb.Append(",Mark: ");
      __sb.Append(Mark);
      __sb.Append(",SenderId: ");
      __sb.Append(SenderId);
      __sb.Append(",SenderName: ");
      __sb.Append(SenderName);
      __sb.Append(",KingHeadIcon: ");
      __sb.Append(KingHeadIcon);
      __sb.Append(",ReceiverId_K: ");
      __sb.Append(ReceiverId_K);
      __sb.Append(",ChatContent: ");
      __sb.Append(ChatContent);
      __sb.Append(",ChatCreateTime: ");
      __sb.Append(ChatCreateTime);
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
