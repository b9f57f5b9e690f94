/*
 * Carries one guild request or reply as a Thrift struct, converting between typed properties and a
 * TProtocol stream. Each property setter records presence in __isset. Write emits only fields
 * whose flag is set, and for reference types only when the value is also non-null, so a field that
 * was never assigned is absent on the wire. Read walks field headers until the Stop marker,
 * dispatching on numeric ID and wire type, and assigns through the same setters, so the flags
 * after a read reflect what arrived. IDs 1 to 7 hold scalars; IDs 101 to 104 hold a nested guild
 * and three lists of nested structs, each handled by its own Read and Write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Protocol;

namespace com.message.thrift.city
{
  [Serializable]
  public class MGuildOperation : TBase
  {
    private int _opType;
    private string _playerId;
    private string _guildId;
    private string _guildName;
    private string _icon;
    private string _memberId;
    private int _rank;
    private com.model.thrift.game.DGuild _guild;
    private List<com.model.thrift.game.DGuild> _guildList;
    private List<com.model.thrift.game.DGuildMember> _memberList;
    private List<com.model.thrift.game.DGuildMember> _applicantList;

    /// <summary>
    /// Presence flags, one per field. They start false on a new instance, are set only by the
    /// property setters and are never cleared here. Assigning null still sets a flag, but Write's
    /// null check then omits that field.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset
    {
      public bool opType;
      public bool playerId;
      public bool guildId;
      public bool guildName;
      public bool icon;
      public bool memberId;
      public bool rank;
      public bool guild;
      public bool guildList;
      public bool memberList;
      public bool applicantList;
    }

    /// <summary>
    /// Scalars have no null state, so __isset.opType is the only way Write can tell an explicit 0
    /// from a value never assigned: OpType = 0 sends field 1 with value 0, while a fresh instance
    /// sends nothing for it.
    /// </summary>
    public int OpType { get { return _opType; } set { __isset.opType = true; _opType = value; } }
    public string PlayerId { get { return _playerId; } set { __isset.playerId = true; _playerId = value; } }
    public string GuildId { get { return _guildId; } set { __isset.guildId = true; _guildId = value; } }
    public string GuildName { get { return _guildName; } set { __isset.guildName = true; _guildName = value; } }
    public string Icon { get { return _icon; } set { __isset.icon = true; _icon = value; } }
    public string MemberId { get { return _memberId; } set { __isset.memberId = true; _memberId = value; } }
    public int Rank { get { return _rank; } set { __isset.rank = true; _rank = value; } }
    public com.model.thrift.game.DGuild Guild { get { return _guild; } set { __isset.guild = true; _guild = value; } }
    public List<com.model.thrift.game.DGuild> GuildList { get { return _guildList; } set { __isset.guildList = true; _guildList = value; } }
    public List<com.model.thrift.game.DGuildMember> MemberList { get { return _memberList; } set { __isset.memberList = true; _memberList = value; } }
    public List<com.model.thrift.game.DGuildMember> ApplicantList { get { return _applicantList; } set { __isset.applicantList = true; _applicantList = value; } }

    /// <summary>
    /// Fills this instance from iprot. Fields absent from the stream keep whatever values and flags
    /// the instance already had, so reusing one object for a second read can mix old and new data.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The Stop marker ends the struct; without this check the terminator would be dispatched
        // as if it were a field.
        if (field.Type == TType.Stop) {
          break;
        }
        // Each ID is accepted only with its expected wire type. A mismatch is skipped whole, which
        // keeps the stream aligned on the next header, and the property keeps its previous value.
        // For example, a Rank sent as a String is consumed by Skip and Rank is left untouched.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) OpType = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 2:
            if (field.Type == TType.String) PlayerId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 3:
            if (field.Type == TType.String) GuildId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 4:
            if (field.Type == TType.String) GuildName = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 5:
            if (field.Type == TType.String) Icon = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 6:
            if (field.Type == TType.String) MemberId = iprot.ReadString();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 7:
            if (field.Type == TType.I32) Rank = iprot.ReadI32();
            else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 101:
            if (field.Type == TType.Struct) {
              // The property is assigned before the nested Read, so __isset.guild is already true
              // if that read throws partway.
              Guild = new com.model.thrift.game.DGuild();
              Guild.Read(iprot);
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 102:
            if (field.Type == TType.List) {
              // A fresh list replaces any earlier one, so if field 102 appears twice only the last
              // list survives. The loop reads exactly the count from the list header, each element
              // as a complete nested struct.
              GuildList = new List<com.model.thrift.game.DGuild>();
              TList _list0 = iprot.ReadListBegin();
              for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                com.model.thrift.game.DGuild _elem2;
                _elem2 = new com.model.thrift.game.DGuild();
                _elem2.Read(iprot);
                GuildList.Add(_elem2);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 103:
            if (field.Type == TType.List) {
              MemberList = new List<com.model.thrift.game.DGuildMember>();
              TList _list3 = iprot.ReadListBegin();
              for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
              {
                com.model.thrift.game.DGuildMember _elem5;
                _elem5 = new com.model.thrift.game.DGuildMember();
                _elem5.Read(iprot);
                MemberList.Add(_elem5);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          case 104:
            if (field.Type == TType.List) {
              ApplicantList = new List<com.model.thrift.game.DGuildMember>();
              TList _list6 = iprot.ReadListBegin();
              for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
              {
                com.model.thrift.game.DGuildMember _elem8;
                _elem8 = new com.model.thrift.game.DGuildMember();
                _elem8.Read(iprot);
                ApplicantList.Add(_elem8);
              }
              iprot.ReadListEnd();
            } else TProtocolUtil.Skip(iprot, field.Type);
            break;
          // Unknown IDs are skipped rather than rejected, so the stream may carry fields this
          // class has no property for.
          default:
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd closes every field, skipped ones included, keeping the protocol's begin and
        // end calls paired.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Serializes fields in ascending ID order through one reused TField, whose Name, Type and ID
    /// are overwritten before each WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct struc = new TStruct("MGuildOperation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.opType) {
        field.Name = "opType"; field.Type = TType.I32; field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(OpType);
        oprot.WriteFieldEnd();
      }
      // A string needs both a set flag and a non-null value; a string set to null is dropped
      // rather than written.
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId"; field.Type = TType.String; field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PlayerId);
        oprot.WriteFieldEnd();
      }
      if (GuildId != null && __isset.guildId) {
        field.Name = "guildId"; field.Type = TType.String; field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GuildId);
        oprot.WriteFieldEnd();
      }
      if (GuildName != null && __isset.guildName) {
        field.Name = "guildName"; field.Type = TType.String; field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GuildName);
        oprot.WriteFieldEnd();
      }
      if (Icon != null && __isset.icon) {
        field.Name = "icon"; field.Type = TType.String; field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      if (MemberId != null && __isset.memberId) {
        field.Name = "memberId"; field.Type = TType.String; field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(MemberId);
        oprot.WriteFieldEnd();
      }
      if (__isset.rank) {
        field.Name = "rank"; field.Type = TType.I32; field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rank);
        oprot.WriteFieldEnd();
      }
      if (Guild != null && __isset.guild) {
        field.Name = "guild"; field.Type = TType.Struct; field.ID = 101;
        oprot.WriteFieldBegin(field);
        Guild.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (GuildList != null && __isset.guildList) {
        field.Name = "guildList"; field.Type = TType.List; field.ID = 102;
        oprot.WriteFieldBegin(field);
        // The list header declares element type Struct with GuildList.Count as its count, and each
        // element's own Write follows. Every element must therefore be non-null for the written
        // elements to match the declared count.
        oprot.WriteListBegin(new TList(TType.Struct, GuildList.Count));
        foreach (com.model.thrift.game.DGuild _iter9 in GuildList)
        {
          _iter9.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (MemberList != null && __isset.memberList) {
        field.Name = "memberList"; field.Type = TType.List; field.ID = 103;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, MemberList.Count));
        foreach (com.model.thrift.game.DGuildMember _iter10 in MemberList)
        {
          _iter10.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (ApplicantList != null && __isset.applicantList) {
        field.Name = "applicantList"; field.Type = TType.List; field.ID = 104;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, ApplicantList.Count));
        foreach (com.model.thrift.game.DGuildMember _iter11 in ApplicantList)
        {
          _iter11.Write(oprot);
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      // WriteFieldStop must come before WriteStructEnd. It is the marker that Read's loop waits
      // for; without it a reader would parse the following bytes as more fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every property whether or not its flag is set, so unset scalars appear as 0 and unset
    /// references as nothing. Lists go through StringBuilder.Append(object), which shows the List
    /// type name rather than the elements.
    /// </summary>
    public override string ToString()
    {
      StringBuilder __sb = new StringBuilder("MGuildOperation(");
      __sb.Append("OpType: ").Append(OpType);
      __sb.Append(",PlayerId: ").Append(PlayerId);
      __sb.Append(",GuildId: ").Append(GuildId);
      __sb.Append(",GuildName: ").Append(GuildName);
      __sb.Append(",Icon: ").Append(Icon);
      __sb.Append(",MemberId: ").Append(MemberId);
      __sb.Append(",Rank: ").Append(Rank);
      __sb.Append(",Guild: ").Append(Guild);
      __sb.Append(",GuildList: ").Append(GuildList);
      __sb.Append(",MemberList: ").Append(MemberList);
      __sb.Append(",ApplicantList: ").Append(ApplicantList);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
