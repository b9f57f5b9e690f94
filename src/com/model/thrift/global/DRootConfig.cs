/*
 * Carries a root configuration (a URL, lists of text, resource and server entries, and three
 * integer version parts) and moves it through a Thrift protocol. Setters flag each field in
 * __isset, and Write emits only flagged fields, passing each list element to that element type's
 * own Write. Read rebuilds each list by creating elements and calling their Read on the same
 * protocol. Because nested reads and writes consume and produce the stream in order, each element
 * is fully handled before the next element or field header.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.global
{
  [Serializable]
  public class DRootConfig : TBase
  {
    private string _url;
    private List<DRootConfigText> _text;
    private List<DRootConfigResource> _resource;
    private List<DRootConfigServer> _server;
    private int _versionHead;
    private int _versionMid;
    private int _versionTail;

    /// <summary>
    /// Flags are raised by the setters and checked by Write. Changing one directly changes what is
    /// written without touching the stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool url;
      public bool text;
      public bool resource;
      public bool server;
      public bool versionHead;
      public bool versionMid;
      public bool versionTail;
    }

    public string Url { get { return _url; } set { __isset.url = true; _url = value; } }
    public List<DRootConfigText> Text { get { return _text; } set { __isset.text = true; _text = value; } }
    public List<DRootConfigResource> Resource { get { return _resource; } set { __isset.resource = true; _resource = value; } }
    public List<DRootConfigServer> Server { get { return _server; } set { __isset.server = true; _server = value; } }
    public int VersionHead { get { return _versionHead; } set { __isset.versionHead = true; _versionHead = value; } }
    public int VersionMid { get { return _versionMid; } set { __isset.versionMid = true; _versionMid = value; } }
    public int VersionTail { get { return _versionTail; } set { __isset.versionTail = true; _versionTail = value; } }

    /// <summary>
    /// Read never resets fields beforehand, so on a reused instance any field missing from the
    /// input keeps its old value and flag.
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
            // A field 1 that is not a string is skipped, which leaves Url and its flag as they
            // were.
            if (field.Type == TType.String) Url = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            // Each occurrence of field 2 builds a fresh list through the setter, so a second
            // occurrence in the input replaces the first instead of appending.
            if (field.Type == TType.List) {
              Text = new List<DRootConfigText>();
              TList _list0 = iprot.ReadListBegin();
              // The loop bound is the element count declared in the stream. A count of 0 yields an
              // empty but flagged list, which Write sends back as an empty list.
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                DRootConfigText _elem2;
                _elem2 = new DRootConfigText();
                // The element consumes its own fields up to its stop marker, leaving the protocol
                // positioned at the next element or at the list end.
                _elem2.Read(iprot);
                Text.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.List) {
              Resource = new List<DRootConfigResource>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                DRootConfigResource _elem5;
                _elem5 = new DRootConfigResource();
                _elem5.Read(iprot);
                Resource.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.List) {
              Server = new List<DRootConfigServer>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                DRootConfigServer _elem8;
                _elem8 = new DRootConfigServer();
                _elem8.Read(iprot);
                Server.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) VersionHead = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.I32) VersionMid = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I32) VersionTail = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown field IDs are skipped whatever their type, so input carrying extra fields
          // still decodes.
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
      TStruct struc = new TStruct("DRootConfig");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused. Each block below sets its name, type and ID before
      // WriteFieldBegin, so every header carries its own values.
      TField field = new TField();
      // Strings are written only when flagged and non-null; Url = null sets the flag, yet nothing
      // is written.
      if (Url != null && __isset.url) {
        field.Name = "url"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      // Lists follow the same rule as strings: Text = null is flagged but omitted, while an empty
      // list is written with count 0.
      if (Text != null && __isset.text) {
        field.Name = "text"; field.Type = TType.List; field.ID = 2;
        oprot.WriteFieldBegin(field);
        // The header declares struct elements and the list's current count, which a reader uses as
        // its loop bound. A null entry in the list makes its Write call throw
        // NullReferenceException.
        oprot.WriteListBegin(new TList(TType.Struct, Text.Count));
        foreach (DRootConfigText _iter9 in Text)
        {
          _iter9.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (Resource != null && __isset.resource) {
        field.Name = "resource"; field.Type = TType.List; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, Resource.Count));
        foreach (DRootConfigResource _iter10 in Resource)
        {
          _iter10.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (Server != null && __isset.server) {
        field.Name = "server"; field.Type = TType.List; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, Server.Count));
        foreach (DRootConfigServer _iter11 in Server)
        {
          _iter11.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // The three version parts are written independently, each only if flagged. For example,
      // assigning VersionHead = 1 and VersionTail = 3 but not VersionMid sends fields 5 and 7, and
      // a reader sees VersionMid as 0 with its flag false.
      if (__isset.versionHead) {
        field.Name = "versionHead"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VersionHead);
        oprot.WriteFieldEnd();
      }
      if (__isset.versionMid) {
        field.Name = "versionMid"; field.Type = TType.I32; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VersionMid);
        oprot.WriteFieldEnd();
      }
      if (__isset.versionTail) {
        field.Name = "versionTail"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(VersionTail);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the reader's loop; without it, Read would go on reading the following
      // bytes as field headers.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DRootConfig(");
      __sb.Append("Url: ").Append(Url);
      __sb.Append(",Text: ").Append(Text);
      __sb.Append(",Resource: ").Append(Resource);
      __sb.Append(",Server: ").Append(Server);
      __sb.Append(",VersionHead: ").Append(VersionHead);
      __sb.Append(",VersionMid: ").Append(VersionMid);
      __sb.Append(",VersionTail: ").Append(VersionTail);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
