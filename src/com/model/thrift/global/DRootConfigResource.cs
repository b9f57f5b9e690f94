/*
 * Describes one resource entry (name, URL, a 64-bit version, a preload flag and a platform
 * string), which DRootConfig reads and writes as an element of its resource list. Setters flag
 * fields in __isset. Write emits strings only when they are flagged and non-null, and the long and
 * bool whenever they are flagged. Read assigns by field ID through the setters, skipping unknown
 * IDs and mismatched types.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.global
{
  [Serializable]
  public class DRootConfigResource : TBase
  {
    private string _name;
    private string _url;
    private long _ver;
    private bool _preload;
    private string _platform;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool name;
      public bool url;
      public bool ver;
      public bool preload;
      public bool platform;
    }

    public string Name { get { return _name; } set { __isset.name = true; _name = value; } }
    public string Url { get { return _url; } set { __isset.url = true; _url = value; } }
    public long Ver { get { return _ver; } set { __isset.ver = true; _ver = value; } }
    public bool Preload { get { return _preload; } set { __isset.preload = true; _preload = value; } }
    public string Platform { get { return _platform; } set { __isset.platform = true; _platform = value; } }

    /// <summary>
    /// Fields absent from the input keep their previous values, because Read assigns only what it
    /// finds.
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
            if (field.Type == TType.String) Name = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) Url = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            // Ver must arrive as I64. An I32 under ID 3 is skipped, not widened, so Ver stays 0
            // with its flag unset.
            if (field.Type == TType.I64) Ver = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            // An omitted preload decodes as false, just like an explicit false. Only
            // __isset.preload tells the two apart.
            if (field.Type == TType.Bool) Preload = iprot.ReadBool();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.String) Platform = iprot.ReadString();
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

    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DRootConfigResource");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Name = null sets the flag, but the field is still omitted, so a round trip gives null with
      // the flag false.
      if (Name != null && __isset.name) {
        field.Name = "name"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Url != null && __isset.url) {
        field.Name = "url"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      // Ver is written whenever flagged, including a value of 0, so an assigned 0 survives a round
      // trip with its flag set.
      if (__isset.ver) {
        field.Name = "ver"; field.Type = TType.I64; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Ver);
        oprot.WriteFieldEnd();
      }
      if (__isset.preload) {
        field.Name = "preload"; field.Type = TType.Bool; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Preload);
        oprot.WriteFieldEnd();
      }
      if (Platform != null && __isset.platform) {
        field.Name = "platform"; field.Type = TType.String; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Platform);
        oprot.WriteFieldEnd();
      }
      // The stop marker is the only signal that ends the reader's field loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DRootConfigResource(");
      __sb.Append("Name: ").Append(Name);
      __sb.Append(",Url: ").Append(Url);
      __sb.Append(",Ver: ").Append(Ver);
      __sb.Append(",Preload: ").Append(Preload);
      __sb.Append(",Platform: ").Append(Platform);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
