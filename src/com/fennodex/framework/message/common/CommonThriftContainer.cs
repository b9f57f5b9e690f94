/*
 * Wraps a batch of messages, string parameters and a timestamp in one Thrift struct. Data holds
 * MessageWrapper entries, each of which reads and writes itself inside this struct's list field.
 * Setters raise __isset flags, and Read skips unknown or mistyped fields. Write emits only
 * flagged, non-null fields, in ID order, followed by Stop.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.fennodex.framework.message.common
{
  [Serializable]
  public class CommonThriftContainer : TBase
  {
    private List<MessageWrapper> _data;
    private Dictionary<string, string> _parameters;
    private long _timeStamp;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool data;
      public bool parameters;
      public bool timeStamp;
    }

    public List<MessageWrapper> Data { get { return _data; } set { __isset.data = true; _data = value; } }
    public Dictionary<string, string> Parameters { get { return _parameters; } set { __isset.parameters = true; _parameters = value; } }
    /// <summary>
    /// TimeStamp is a long that is written whenever its flag is set, 0 included; nothing here gives
    /// it a unit.
    /// </summary>
    public long TimeStamp { get { return _timeStamp; } set { __isset.timeStamp = true; _timeStamp = value; } }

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
            if (field.Type == TType.List) {
              Data = new List<MessageWrapper>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                MessageWrapper _elem2;
                // Each MessageWrapper reads its own fields from iprot, so Data comes off the
                // stream in list order.
                _elem2 = new MessageWrapper();
                _elem2.Read(iprot);
                Data.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.Map) {
              Parameters = new Dictionary<string, string>();
              TMap _map3 = iprot.ReadMapBegin();
              for (int _i4 = 0; _i4 < _map3.Count; ++_i4)
              {
                string _key5;
                string _val6;
                _key5 = iprot.ReadString();
                _val6 = iprot.ReadString();
                // Unlike Add, the indexer does not throw on a repeated key. If the map carries the
                // same key twice, the later value replaces the earlier one, so Parameters can end
                // with fewer entries than the wire count.
                Parameters[_key5] = _val6;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.I64) TimeStamp = iprot.ReadI64();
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
      TStruct struc = new TStruct("CommonThriftContainer");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Data != null && __isset.data) {
        field.Name = "data"; field.Type = TType.List; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, Data.Count));
        foreach (MessageWrapper _iter7 in Data)
        {
          _iter7.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (Parameters != null && __isset.parameters) {
        field.Name = "parameters"; field.Type = TType.Map; field.ID = 2;
        oprot.WriteFieldBegin(field);
        // The map header sends key type, value type and count first. Dictionary defines no
        // enumeration order, so the pairs may go out in any order, and a reader must not depend on
        // it.
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, Parameters.Count));
        foreach (string _iter8 in Parameters.Keys)
        {
          oprot.WriteString(_iter8);
          oprot.WriteString(Parameters[_iter8]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      if (__isset.timeStamp) {
        field.Name = "timeStamp"; field.Type = TType.I64; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(TimeStamp);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Data and Parameters print as their collection type names, not their contents; TimeStamp
    /// prints as a number, 0 if it was never set.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("CommonThriftContainer(");
      __sb.Append("Data: ").Append(Data);
      __sb.Append(",Parameters: ").Append(Parameters);
      __sb.Append(",TimeStamp: ").Append(TimeStamp);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
