/*
 * Carries account, password and world strings as a Thrift struct under field IDs 1 to 3. Each
 * setter marks its __isset flag, and Write emits a field only when it is flagged and non-null.
 * Read fills properties from the stream until the Stop marker, skipping unknown IDs and non-string
 * types.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.login
{
  [Serializable]
  public class MRegister : TBase
  {
    private string _account;
    private string _password;
    private string _worldId;

    /// <summary>
    /// Flags are set only by the setters and never cleared. A null assignment still sets one, but
    /// Write then omits that field.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool account;
      public bool password;
      public bool worldId;
    }

    public string Account { get { return _account; } set { __isset.account = true; _account = value; } }
    public string Password { get { return _password; } set { __isset.password = true; _password = value; } }
    public string WorldId { get { return _worldId; } set { __isset.worldId = true; _worldId = value; } }

    /// <summary>
    /// Fields missing from the stream keep their prior values; a wrong-typed field is consumed by
    /// Skip so reading stays aligned.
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
            if (field.Type == TType.String) Account = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) Password = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) WorldId = iprot.ReadString();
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
    /// With no field set, only the Stop marker is written between struct begin and end, and reading
    /// that into a fresh instance leaves all flags false.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MRegister");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Account != null && __isset.account) {
        field.Name = "account"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Account);
        oprot.WriteFieldEnd();
      }
      if (Password != null && __isset.password) {
        field.Name = "password"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Password);
        oprot.WriteFieldEnd();
      }
      if (WorldId != null && __isset.worldId) {
        field.Name = "worldId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(WorldId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      // Prints all three strings regardless of their flags.
      StringBuilder __sb = new StringBuilder("MRegister(");
      __sb.Append("Account: ").Append(Account);
      __sb.Append(",Password: ").Append(Password);
      __sb.Append(",WorldId: ").Append(WorldId);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
