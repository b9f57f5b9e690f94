/*
 * Carries a task message as a Thrift struct: an int operation code, three string identifiers,
 * three nested structs and a string-to-bytes extension map. Property setters mark __isset. Write
 * emits each field only when its flag is set and, for references, only when the value is non-null.
 * Read loops over field headers until Stop, dispatching on ID and skipping unknown IDs or
 * mismatched types. Nested structs are created and filled by their own Read and written back by
 * their own Write, so this class relies on those types for their field layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.global
{
  [Serializable]
  public class MTaskOperation : TBase
  {
    private int _opType;
    private string _cityId;
    private string _taskId;
    private string _bagId;
    private com.model.thrift.game.DTask _task;
    private com.fennodex.framework.message.common.AwardWrapper _award;
    private com.model.thrift.game.DPlayerProfile _playerProfile;
    /// <summary>
    /// Field 1000 maps string keys to raw byte arrays, apart from the numbered fields 1 to 4 and
    /// 101 to 103.
    /// </summary>
    private Dictionary<string, byte[]> _extension;

    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool cityId;
      public bool taskId;
      public bool bagId;
      public bool task;
      public bool award;
      public bool playerProfile;
      public bool extension;
    }

    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    public string CityId { get { return _cityId; } set { __isset.cityId = true; _cityId = value; } }
    public string TaskId { get { return _taskId; } set { __isset.taskId = true; _taskId = value; } }
    public string BagId { get { return _bagId; } set { __isset.bagId = true; _bagId = value; } }
    public com.model.thrift.game.DTask Task { get { return _task; } set { __isset.task = true; _task = value; } }
    public com.fennodex.framework.message.common.AwardWrapper Award { get { return _award; } set { __isset.award = true; _award = value; } }
    public com.model.thrift.game.DPlayerProfile PlayerProfile { get { return _playerProfile; } set { __isset.playerProfile = true; _playerProfile = value; } }
    public Dictionary<string, byte[]> Extension { get { return _extension; } set { __isset.extension = true; _extension = value; } }

    /// <summary>
    /// Fields absent from the stream keep their earlier values and flags; nothing is reset before
    /// reading.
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
            if (field.Type == TType.String) CityId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) TaskId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) BagId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // IDs 101 to 103 each build a new nested object and assign it before calling its Read,
          // so the flag is set even if that nested read fails.
          case 101:
            if (field.Type == TType.Struct) {
              Task = new com.model.thrift.game.DTask();
              Task.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.Struct) {
              Award = new com.fennodex.framework.message.common.AwardWrapper();
              Award.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 103:
            if (field.Type == TType.Struct) {
              PlayerProfile = new com.model.thrift.game.DPlayerProfile();
              PlayerProfile.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Field 1000 is read as a map. A new Dictionary replaces any earlier one, then exactly
          // the header's count of pairs is read, each key as a string and each value through
          // ReadBinary.
          case 1000:
            if (field.Type == TType.Map) {
              Extension = new Dictionary<string, byte[]>();
              TMap _map0 = iprot.ReadMapBegin();
              for (int _i1 = 0; _i1 < _map0.Count; ++_i1)
              {
                string _key2;
                byte[] _val3;
                _key2 = iprot.ReadString();
                _val3 = iprot.ReadBinary();
                // Indexer assignment rather than Add means a key repeated in the stream does not
                // throw; the later value wins. With pairs ("a", x) then ("a", y), the map ends
                // with one entry holding y.
                Extension[_key2] = _val3;
              }
              iprot.ReadMapEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown IDs are consumed by Skip and otherwise ignored.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes fields in ascending ID order, 1 to 4, then 101 to 103, then 1000, reusing one TField
    /// header.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MTaskOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // OpType is written whenever its flag is set, even with value 0, since an int has no null to
      // test.
      if (__isset.opType) {
        field.Name = "opType"; field.Type = TType.I32; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (CityId != null && __isset.cityId) {
        field.Name = "cityId"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(CityId);
        oprot.WriteFieldEnd();
      }
      if (TaskId != null && __isset.taskId) {
        field.Name = "taskId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(TaskId);
        oprot.WriteFieldEnd();
      }
      if (BagId != null && __isset.bagId) {
        field.Name = "bagId"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagId);
        oprot.WriteFieldEnd();
      }
      if (Task != null && __isset.task) {
        field.Name = "task"; field.Type = TType.Struct; field.ID = 101;
        oprot.WriteFieldBegin(field);
        Task.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Award != null && __isset.award) {
        field.Name = "award"; field.Type = TType.Struct; field.ID = 102;
        oprot.WriteFieldBegin(field);
        Award.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (PlayerProfile != null && __isset.playerProfile) {
        field.Name = "playerProfile"; field.Type = TType.Struct; field.ID = 103;
        oprot.WriteFieldBegin(field);
        PlayerProfile.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Extension != null && __isset.extension) {
        field.Name = "extension"; field.Type = TType.Map; field.ID = 1000;
        oprot.WriteFieldBegin(field);
        // The map header declares String for both key and value types because Thrift encodes
        // binary with its string type. The count comes from Extension.Count and must equal the
        // number of pairs written.
        oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
        // Dictionary enumeration order is not guaranteed, so the pair order on the wire is not
        // fixed. Read rebuilds a dictionary and does not depend on that order.
        foreach (string _iter4 in Extension.Keys)
        {
          oprot.WriteString(_iter4);
          oprot.WriteBinary(Extension[_iter4]);
        }
        oprot.WriteMapEnd();
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the struct for Read's loop and must come before WriteStructEnd.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints all properties regardless of flags; Extension shows only the Dictionary type name,
    /// not its entries.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MTaskOperation(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",CityId: ").Append(CityId);
      __sb.Append(",TaskId: ").Append(TaskId);
      __sb.Append(",BagId: ").Append(BagId);
      __sb.Append(",Task: ").Append(Task);
      __sb.Append(",Award: ").Append(Award);
      __sb.Append(",PlayerProfile: ").Append(PlayerProfile);
      __sb.Append(",Extension: ").Append(Extension);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
