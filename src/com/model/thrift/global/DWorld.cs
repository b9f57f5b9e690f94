/*
 * Describes one world entry (string ID, name and URL, four integers Idx, Priority, Status and
 * TestFlag, and a list of DRootConfigText entries) serialized through a Thrift protocol. Setters
 * flag fields in __isset. Write emits strings and the list only when they are flagged and
 * non-null, and integers whenever they are flagged; list elements write themselves. Read assigns
 * by field ID through the setters and builds the list by reading each element in stream order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.global
{
  [Serializable]
  public class DWorld : TBase
  {
    private string _id_I;
    private string _name;
    private string _url;
    private int _idx;
    private int _priority;
    private int _status;
    private int _testFlag;
    private List<DRootConfigText> _textList;

    /// <summary>
    /// Flags are set by the setters and checked by Write. Clearing one directly hides that field
    /// from the next Write while its value stays stored.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool name;
      public bool url;
      public bool idx;
      public bool priority;
      public bool status;
      public bool testFlag;
      public bool textList;
    }

    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public string Name { get { return _name; } set { __isset.name = true; _name = value; } }
    public string Url { get { return _url; } set { __isset.url = true; _url = value; } }
    public int Idx { get { return _idx; } set { __isset.idx = true; _idx = value; } }
    public int Priority { get { return _priority; } set { __isset.priority = true; _priority = value; } }
    public int Status { get { return _status; } set { __isset.status = true; _status = value; } }
    public int TestFlag { get { return _testFlag; } set { __isset.testFlag = true; _testFlag = value; } }
    public List<DRootConfigText> TextList { get { return _textList; } set { __isset.textList = true; _textList = value; } }

    /// <summary>
    /// Read never resets fields first, so on a reused instance any field missing from the input
    /// keeps its old value and flag.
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
            if (field.Type == TType.String) Id_I = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) Name = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) Url = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            // Fields 4 to 7 each require I32 on the wire. Another type is skipped, and the
            // property keeps its earlier value and flag.
            if (field.Type == TType.I32) Idx = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) Priority = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.I32) Status = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I32) TestFlag = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            // Each occurrence of field 8 starts a fresh list through the setter, so a repeated
            // field 8 replaces the earlier list rather than extending it.
            if (field.Type == TType.List) {
              TextList = new List<DRootConfigText>();
              TList _list0 = iprot.ReadListBegin();
              // The element count comes from the stream. A count of 0 leaves an empty but flagged
              // list, which Write later sends as an empty list.
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                DRootConfigText _elem2;
                _elem2 = new DRootConfigText();
                // Each element reads up to its own stop marker, so the protocol ends up at the
                // next element or at the list end.
                _elem2.Read(iprot);
                TextList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown IDs are skipped whatever their type, so input with extra fields still decodes.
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
      TStruct struc = new TStruct("DWorld");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Strings need both a raised flag and a non-null value. Name = null sets the flag, yet field
      // 2 is omitted.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Url != null && __isset.url) {
        field.Name = "url"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      // Integers rely on the flag alone. Idx = 0, once assigned, is written as 0; if never
      // assigned it is omitted, and a reader gets 0 with its flag false.
      if (__isset.idx) {
        field.Name = "idx"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Idx);
        oprot.WriteFieldEnd();
      }
      if (__isset.priority) {
        field.Name = "priority"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Priority);
        oprot.WriteFieldEnd();
      }
      if (__isset.status) {
        field.Name = "status"; field.Type = TType.I32; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Status);
        oprot.WriteFieldEnd();
      }
      if (__isset.testFlag) {
        field.Name = "testFlag"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TestFlag);
        oprot.WriteFieldEnd();
      }
      // TextList = null is flagged but not written. An empty list is written with count 0.
      if (TextList != null && __isset.textList) {
        field.Name = "textList"; field.Type = TType.List; field.ID = 8;
        oprot.WriteFieldBegin(field);
        // The declared count is the list's size when Write runs, and a reader uses it as its loop
        // bound. A null entry makes its Write call throw NullReferenceException.
        oprot.WriteListBegin(new TList(TType.Struct, TextList.Count));
        foreach (DRootConfigText _iter3 in TextList)
        {
          _iter3.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the reader's field loop; without it, Read would read the following
      // bytes as another field header.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DWorld(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Name: ").Append(Name);
      __sb.Append(",Url: ").Append(Url);
      __sb.Append(",Idx: ").Append(Idx);
      __sb.Append(",Priority: ").Append(Priority);
      __sb.Append(",Status: ").Append(Status);
      __sb.Append(",TestFlag: ").Append(TestFlag);
      __sb.Append(",TextList: ").Append(TextList);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
