/*
 * Wraps one optional list of world structs as a Thrift struct under field ID 101, the same shape
 * as the announcement list message. The WorldList setter marks __isset, and Write sends the list
 * when it is flagged and non-null. Read replaces the list with one rebuilt from the header count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.login
{
  [Serializable]
  public class MGetSeverList : TBase
  {
    private List<com.model.thrift.global.DWorld> _worldList;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool worldList;
    }

    public List<com.model.thrift.global.DWorld> WorldList { get { return _worldList; } set { __isset.worldList = true; _worldList = value; } }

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
            if (field.Type == TType.List) {
              WorldList = new List<com.model.thrift.global.DWorld>();
              // Exactly _list0.Count elements are read, each in full by DWorld.Read, so after
              // ReadListEnd the stream sits on the next field header.
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                com.model.thrift.global.DWorld _elem2;
                _elem2 = new com.model.thrift.global.DWorld();
                _elem2.Read(iprot);
                WorldList.Add(_elem2);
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
      TStruct struc = new TStruct("MGetSeverList");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Both checks are needed: the flag alone would let a null list reach WorldList.Count and
      // throw.
      if (WorldList != null && __isset.worldList) {
        field.Name = "worldList"; field.Type = TType.List; field.ID = 101;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, WorldList.Count));
        foreach (com.model.thrift.global.DWorld _iter3 in WorldList)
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
      StringBuilder __sb = new StringBuilder("MGetSeverList(");
      // An unset or null WorldList prints as nothing after its label; a list prints only its type
      // name.
      __sb.Append("WorldList: ").Append(WorldList);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
