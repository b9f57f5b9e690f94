/*
 * Holds one level record as nine optional fields and converts it to and from a Thrift protocol
 * stream. Each property setter raises a matching flag in __isset. Read fills fields through those
 * setters as it meets them in the stream, and Write emits only the flagged fields, so the flags
 * decide what crosses the wire. ToString prints every field whatever its flag says.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.model.thrift.game
{
  [Serializable]
  public class DLevel : TBase
  {
    private string _id_I;
    private long _mark;
    private string _refId;
    private int _lockState;
    private int _star;
    private int _finishTimes;
    private int _challengeTimes;
    private int _levelResetTimes;
    private int _chestNum;

    /// <summary>
    /// Public and mutable, so callers can clear a flag to keep a field out of Write without
    /// touching the stored value. They can also set a flag to send a default such as zero.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool id_I;
      public bool mark;
      public bool refId;
      public bool lockState;
      public bool star;
      public bool finishTimes;
      public bool challengeTimes;
      public bool levelResetTimes;
      public bool chestNum;
    }

    /// <summary>
    /// Assigning a property marks its field as set, even when the value is null or the type's
    /// default. Nothing in this class ever clears a flag.
    /// </summary>
    public string Id_I { get { return _id_I; } set { __isset.id_I = true; _id_I = value; } }
    public long Mark { get { return _mark; } set { __isset.mark = true; _mark = value; } }
    public string RefId { get { return _refId; } set { __isset.refId = true; _refId = value; } }
    public int LockState { get { return _lockState; } set { __isset.lockState = true; _lockState = value; } }
    public int Star { get { return _star; } set { __isset.star = true; _star = value; } }
    public int FinishTimes { get { return _finishTimes; } set { __isset.finishTimes = true; _finishTimes = value; } }
    public int ChallengeTimes { get { return _challengeTimes; } set { __isset.challengeTimes = true; _challengeTimes = value; } }
    public int LevelResetTimes { get { return _levelResetTimes; } set { __isset.levelResetTimes = true; _levelResetTimes = value; } }
    public int ChestNum { get { return _chestNum; } set { __isset.chestNum = true; _chestNum = value; } }

    /// <summary>
    /// Reads fields in whatever order they arrive until the stop marker. Each case stores a value
    /// only when the wire type matches the expected one; otherwise it skips the value and leaves
    /// the old value and flag unchanged. Fields missing from the stream are not reset, so reading
    /// into a reused instance keeps earlier values. A repeated ID simply overwrites the earlier
    /// value.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker is the only exit from this loop. Without it, reading would run on past
        // this struct's data.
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
            if (field.Type == TType.I64) Mark = iprot.ReadI64();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) RefId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) LockState = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.I32) Star = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.I32) FinishTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I32) ChallengeTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 8:
            if (field.Type == TType.I32) LevelResetTimes = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 9:
            if (field.Type == TType.I32) ChestNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown IDs are skipped whole by type, so data carrying extra fields still reads
          // cleanly.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes flagged fields in ascending ID order, then the stop marker that Read waits for. The
    /// single TField instance is reused, and its name, type and ID are overwritten before each
    /// WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("DLevel");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A string field needs both the flag and a non-null value. A flagged null is left out, so a
      // reader sees that field as absent.
      if (Id_I != null && __isset.id_I) {
        field.Name = "id_I"; field.Type = TType.String; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id_I);
        oprot.WriteFieldEnd();
      }
      // Value-type fields depend on the flag alone. Mark = 0 assigned explicitly is written, while
      // a Mark that was never assigned is not.
      if (__isset.mark) {
        field.Name = "mark"; field.Type = TType.I64; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Mark);
        oprot.WriteFieldEnd();
      }
      if (RefId != null && __isset.refId) {
        field.Name = "refId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RefId);
        oprot.WriteFieldEnd();
      }
      if (__isset.lockState) {
        field.Name = "lockState"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LockState);
        oprot.WriteFieldEnd();
      }
      if (__isset.star) {
        field.Name = "star"; field.Type = TType.I32; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Star);
        oprot.WriteFieldEnd();
      }
      if (__isset.finishTimes) {
        field.Name = "finishTimes"; field.Type = TType.I32; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FinishTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.challengeTimes) {
        field.Name = "challengeTimes"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ChallengeTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.levelResetTimes) {
        field.Name = "levelResetTimes"; field.Type = TType.I32; field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LevelResetTimes);
        oprot.WriteFieldEnd();
      }
      if (__isset.chestNum) {
        field.Name = "chestNum"; field.Type = TType.I32; field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ChestNum);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Appends each field regardless of its flag. An unset number shows as 0, and a null string
    /// adds nothing after its label, e.g. "DLevel(Id_I: ,Mark: 0,...".
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("DLevel(");
      __sb.Append("Id_I: ").Append(Id_I);
      __sb.Append(",Mark: ").Append(Mark);
      __sb.Append(",RefId: ").Append(RefId);
      __sb.Append(",LockState: ").Append(LockState);
      __sb.Append(",Star: ").Append(Star);
      __sb.Append(",FinishTimes: ").Append(FinishTimes);
      __sb.Append(",ChallengeTimes: ").Append(ChallengeTimes);
      __sb.Append(",LevelResetTimes: ").Append(LevelResetTimes);
      __sb.Append(",ChestNum: ").Append(ChestNum);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
