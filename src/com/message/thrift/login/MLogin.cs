/*
 * Carries login data as a Thrift struct: an operation code, channel, account, password, world and
 * debug flag in IDs 1 to 6, and an account ID and token in IDs 101 and 102. Setters record
 * presence in __isset. Write emits each flagged field but skips null strings, while Read fills
 * properties from field headers until Stop, skipping unknown IDs and mismatched types. The int and
 * bool fields are written whenever flagged, since they have no null value to check.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.login
{
  [Serializable]
  public class MLogin : TBase
  {
    private int _opType;
    private string _channelId;
    private string _account;
    private string _password;
    private string _worldId;
    private bool _isDebug;
    private string _accountId;
    private string _token;

    /// <summary>
    /// Flags start false and only the setters set them. Assigning null to a string still sets its
    /// flag, but Write's null check drops that field.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool channelId;
      public bool account;
      public bool password;
      public bool worldId;
      public bool isDebug;
      public bool accountId;
      public bool token;
    }

    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    public string ChannelId { get { return _channelId; } set { __isset.channelId = true; _channelId = value; } }
    public string Account { get { return _account; } set { __isset.account = true; _account = value; } }
    public string Password { get { return _password; } set { __isset.password = true; _password = value; } }
    public string WorldId { get { return _worldId; } set { __isset.worldId = true; _worldId = value; } }
    /// <summary>
    /// Setting IsDebug = false marks it set, so field 6 is written as false. A never-set IsDebug is
    /// omitted, and the receiver's IsDebug stays false with its flag clear.
    /// </summary>
    public bool IsDebug { get { return _isDebug; } set { __isset.isDebug = true; _isDebug = value; } }
    public string AccountId { get { return _accountId; } set { __isset.accountId = true; _accountId = value; } }
    public string Token { get { return _token; } set { __isset.token = true; _token = value; } }

    /// <summary>
    /// Absent fields keep their earlier values, so an instance reused for a second Read may still
    /// hold a Token or Password from the first.
    /// </summary>
    public void Read(TProtocol iprot)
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
            if (field.Type == TType.I32) OpType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) ChannelId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) Account = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) Password = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.String) WorldId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Field 6 must arrive as Bool; any other type is skipped and IsDebug stays unchanged.
          case 6:
            if (field.Type == TType.Bool) IsDebug = iprot.ReadBool();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // IDs jump from 6 to 101. Only the numeric ID matters when reading, so the field names
          // that Write sets never affect Read.
          case 101:
            if (field.Type == TType.String) AccountId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.String) Token = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Fields go out in ascending ID order through one reused TField, ending with the Stop marker
    /// that Read's loop waits for.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MLogin");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.opType) {
        field.Name = "opType"; field.Type = TType.I32; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (ChannelId != null && __isset.channelId) {
        field.Name = "channelId"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ChannelId);
        oprot.WriteFieldEnd();
      }
      if (Account != null && __isset.account) {
        field.Name = "account"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Account);
        oprot.WriteFieldEnd();
      }
      if (Password != null && __isset.password) {
        field.Name = "password"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Password);
        oprot.WriteFieldEnd();
      }
      if (WorldId != null && __isset.worldId) {
        field.Name = "worldId"; field.Type = TType.String; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(WorldId);
        oprot.WriteFieldEnd();
      }
      // A bool has no null, so only the flag decides whether field 6 is sent.
      if (__isset.isDebug) {
        field.Name = "isDebug"; field.Type = TType.Bool; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsDebug);
        oprot.WriteFieldEnd();
      }
      if (AccountId != null && __isset.accountId) {
        field.Name = "accountId"; field.Type = TType.String; field.ID = 101;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AccountId);
        oprot.WriteFieldEnd();
      }
      if (Token != null && __isset.token) {
        field.Name = "token"; field.Type = TType.String; field.ID = 102;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Token);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every property, set or not, including Password and Token as they stand; unset strings
    /// show as nothing after their labels.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MLogin(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",ChannelId: ").Append(ChannelId);
      __sb.Append(",Account: ").Append(Account);
      __sb.Append(",Password: ").Append(Password);
      __sb.Append(",WorldId: ").Append(WorldId);
      __sb.Append(",IsDebug: ").Append(IsDebug);
      __sb.Append(",AccountId: ").Append(AccountId);
      __sb.Append(",Token: ").Append(Token);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
