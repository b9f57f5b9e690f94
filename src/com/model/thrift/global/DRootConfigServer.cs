/*
 * Wraps a single server URL, which DRootConfig holds in its server list, and serializes it through
 * a Thrift protocol. The URL is written only when it has been assigned a non-null value.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.global
{
  [Serializable]
  public class DRootConfigServer : TBase
  {
    private string _url;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool url;
    }

    /// <summary>
    /// Assigning null still sets the flag, but Write then omits field 1, so a round trip gives Url
    /// null with its flag false.
    /// </summary>
    public string Url { get { return _url; } set { __isset.url = true; _url = value; } }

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
            if (field.Type == TType.String) Url = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Any other field ID is skipped, so extra fields in the input are ignored.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DRootConfigServer");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Url != null && __isset.url) {
        field.Name = "url"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the field loop in Read, even when no field was written.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DRootConfigServer(");
      __sb.Append("Url: ").Append(Url);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
