/*
 * Wraps one optional list of announcement structs as a Thrift struct under field ID 101. Setting
 * AnnouncementList marks __isset, and Write sends the list only when that flag is set and the list
 * is non-null. Read rebuilds the list from the count in the list header and skips any other field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.login
{
  [Serializable]
  public class MAnnouncementList : TBase
  {
    private List<com.model.thrift.global.DAnnouncement> _announcementList;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool announcementList;
    }

    public List<com.model.thrift.global.DAnnouncement> AnnouncementList { get { return _announcementList; } set { __isset.announcementList = true; _announcementList = value; } }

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
          case 101:
            // A field 101 with the wrong wire type is skipped, leaving AnnouncementList and its
            // flag as they were. A zero count yields an empty, non-null list with the flag set.
            if (field.Type == TType.List) {
              AnnouncementList = new List<com.model.thrift.global.DAnnouncement>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                com.model.thrift.global.DAnnouncement _elem2;
                _elem2 = new com.model.thrift.global.DAnnouncement();
                _elem2.Read(iprot);
                AnnouncementList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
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
      TStruct struc = new TStruct("MAnnouncementList");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An empty list is still written, as a header with count 0, so the receiver can tell empty
      // from absent.
      if (AnnouncementList != null && __isset.announcementList) {
        field.Name = "announcementList"; field.Type = TType.List; field.ID = 101;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, AnnouncementList.Count));
        foreach (com.model.thrift.global.DAnnouncement _iter3 in AnnouncementList)
        {
          _iter3.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MAnnouncementList(");
      // Append(object) prints the List type name, not the announcements.
      __sb.Append("AnnouncementList: ").Append(AnnouncementList);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
