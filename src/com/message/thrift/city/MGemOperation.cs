/*
 * Carries one Thrift struct of eight optional fields: an int, two strings and an int under IDs 1
 * to 4, and four nested structs under IDs 101 to 104, two of them of type DGem. Setters record
 * each assignment in __isset. Read decodes through those setters, and Write emits flagged,
 * non-null fields in ID order followed by a stop marker. It has no collection fields and no ID
 * 1000 map, so an incoming field 1000 is skipped like any unknown ID.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.city
{
  [Serializable]
  public class MGemOperation : TBase
  {
    private int _opType;
    private string _bagId;
    private string _gemId;
    private int _gemNum;
    private com.model.thrift.game.DBag _resBag;
    private com.model.thrift.game.DPlayerProfile _resPlayer;
    private com.model.thrift.game.DGem _resOldGem;
    private com.model.thrift.game.DGem _resNewGem;

    /// <summary>
    /// Write checks these flags, and only the setters raise them. Clearing a flag directly keeps
    /// its field out of the output.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool bagId;
      public bool gemId;
      public bool gemNum;
      public bool resBag;
      public bool resPlayer;
      public bool resOldGem;
      public bool resNewGem;
    }

    /// <summary>
    /// Setting GemNum to 0 raises its flag, so 0 is written as field 4. If GemNum is never set, the
    /// field is omitted and a reader's GemNum flag stays false.
    /// </summary>
    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    public string BagId { get { return _bagId; } set { __isset.bagId = true; _bagId = value; } }
    public string GemId { get { return _gemId; } set { __isset.gemId = true; _gemId = value; } }
    public int GemNum { get { return _gemNum; } set { __isset.gemNum = true; _gemNum = value; } }
    public com.model.thrift.game.DBag ResBag { get { return _resBag; } set { __isset.resBag = true; _resBag = value; } }
    public com.model.thrift.game.DPlayerProfile ResPlayer { get { return _resPlayer; } set { __isset.resPlayer = true; _resPlayer = value; } }
    public com.model.thrift.game.DGem ResOldGem { get { return _resOldGem; } set { __isset.resOldGem = true; _resOldGem = value; } }
    public com.model.thrift.game.DGem ResNewGem { get { return _resNewGem; } set { __isset.resNewGem = true; _resNewGem = value; } }

    /// <summary>
    /// Reads headers until Stop, decoding each known ID of the expected type through its setter,
    /// which flags it, and skipping the rest. Fields absent from the input keep their prior values
    /// and flags.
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
            if (field.Type == TType.String) BagId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) GemId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.I32) GemNum = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 101:
            if (field.Type == TType.Struct) {
              ResBag = new com.model.thrift.game.DBag();
              ResBag.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.Struct) {
              ResPlayer = new com.model.thrift.game.DPlayerProfile();
              ResPlayer.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 103:
            if (field.Type == TType.Struct) {
              // ResOldGem and ResNewGem share a type, so only the ID, 103 or 104, decides which
              // property receives a decoded gem.
              ResOldGem = new com.model.thrift.game.DGem();
              ResOldGem.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 104:
            if (field.Type == TType.Struct) {
              ResNewGem = new com.model.thrift.game.DGem();
              ResNewGem.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          default:
            // Unknown IDs are skipped whole, so extra fields from a peer do not disrupt decoding.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits fields in ID order when flagged and, for references, non-null. Example: with only
    /// OpType = 2 and GemNum = 5 set, the output is field 1 (I32 2), field 4 (I32 5), then the stop
    /// marker.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MGemOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.opType) {
        field.Name = "opType"; field.Type = TType.I32; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      if (BagId != null && __isset.bagId) {
        field.Name = "bagId"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(BagId);
        oprot.WriteFieldEnd();
      }
      if (GemId != null && __isset.gemId) {
        field.Name = "gemId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GemId);
        oprot.WriteFieldEnd();
      }
      // As an int, GemNum has no null state, so the flag alone gates it.
      if (__isset.gemNum) {
        field.Name = "gemNum"; field.Type = TType.I32; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GemNum);
        oprot.WriteFieldEnd();
      }
      if (ResBag != null && __isset.resBag) {
        field.Name = "resBag"; field.Type = TType.Struct; field.ID = 101;
        oprot.WriteFieldBegin(field);
        ResBag.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResPlayer != null && __isset.resPlayer) {
        field.Name = "resPlayer"; field.Type = TType.Struct; field.ID = 102;
        oprot.WriteFieldBegin(field);
        ResPlayer.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResOldGem != null && __isset.resOldGem) {
        field.Name = "resOldGem"; field.Type = TType.Struct; field.ID = 103;
        oprot.WriteFieldBegin(field);
        ResOldGem.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (ResNewGem != null && __isset.resNewGem) {
        field.Name = "resNewGem"; field.Type = TType.Struct; field.ID = 104;
        oprot.WriteFieldBegin(field);
        ResNewGem.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends Read's loop on the receiving side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Renders all eight fields whether flagged or not; null references append nothing.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MGemOperation(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",BagId: ").Append(BagId);
      __sb.Append(",GemId: ").Append(GemId);
      __sb.Append(",GemNum: ").Append(GemNum);
      __sb.Append(",ResBag: ").Append(ResBag);
      __sb.Append(",ResPlayer: ").Append(ResPlayer);
      __sb.Append(",ResOldGem: ").Append(ResOldGem);
      __sb.Append(",ResNewGem: ").Append(ResNewGem);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
