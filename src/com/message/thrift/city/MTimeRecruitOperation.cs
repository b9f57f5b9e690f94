using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;
using com.model.thrift.game;

namespace com.message.thrift.city
{
#if !SILVERLIGHT
  [Serializable]
#endif
  public class MTimeRecruitOperation : TBase
  {
    private int _opType;
    private int _acType;
    private string _timeRecruitName;
    private DTimeRecruit _timeRecruit;
    private Dictionary<string, byte[]> _extension;

    public Isset __isset;
#if !SILVERLIGHT
    [Serializable]
#endif
    public struct Isset {
      public bool opType;
      public bool acType;
      public bool timeRecruitName;
      public bool timeRecruit;
      public bool extension;
    }

    public int OpType {
      get {
        return _opType;
      }
      set {
        __isset.opType = true;
        this._opType = value;
      }
    }

    public int AcType {
      get {
        return _acType;
      }
      set {
        __isset.acType = true;
        this._acType = value;
      }
    }

    public string TimeRecruitName {
      get {
        return _timeRecruitName;
      }
      set {
        __isset.timeRecruitName = true;
        this._timeRecruitName = value;
      }
    }

    public DTimeRecruit TimeRecruit {
      get {
        return _timeRecruit;
      }
      set {
        __isset.timeRecruit = true;
        this._timeRecruit = value;
      }
    }

    public Dictionary<string, byte[]> Extension {
      get {
        return _extension;
      }
      set {
        __isset.extension = true;
        this._extension = value;
      }
    }

    public void Read (TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        TField field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              OpType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              AcType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              TimeRecruitName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              TimeRecruit = new DTimeRecruit();
              TimeRecruit.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1000:
            if (field.Type == TType.Map) {
              {
                Extension = new Dictionary<string, byte[]>();
                TMap _map21 = iprot.ReadMapBegin();
                for( int _i22 = 0; _i22 < _map21.Count; ++_i22)
                {
                  string _key23;
                  byte[] _val24;
                  _key23 = iprot.ReadString();
                  _val24 = iprot.ReadBinary();
                  Extension[_key23] = _val24;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MTimeRecruitOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.opType) {
        field.Name = "opType";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (__isset.acType) {
        field.Name = "acType";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AcType);
        oprot.WriteFieldEnd();
      }
      if (TimeRecruitName != null && __isset.timeRecruitName) {
        field.Name = "timeRecruitName";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TimeRecruitName);
        oprot.WriteFieldEnd();
      }
      if (TimeRecruit != null && __isset.timeRecruit) {
        field.Name = "timeRecruit";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        TimeRecruit.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension";
        field.Type = TType.Map;
        field.ID = 1000;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
          foreach (string _iter25 in Extension.Keys)
          {
            oprot.WriteString(_iter25);
            oprot.WriteBinary(Extension[_iter25]);
          }
          oprot.WriteMapEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("MTimeRecruitOperation(");
      __sb.Append("OpType: ");
      __sb.Append(OpType);
      __sb.Append(",AcType: ");
      __sb.Append(AcType);
      __sb.Append(",TimeRecruitName: ");
      __sb.Append(TimeRecruitName);
      __sb.Append(",TimeRecruit: ");
      __sb.Append(TimeRecruit == null ? "<null>" : TimeRecruit.ToString());
      __sb.Append(",Extension: ");
      __sb.Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }
  }

}
