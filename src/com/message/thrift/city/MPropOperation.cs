/*
 * Holds a set of optional values (string ids, integer counts, nested game records, a list of
 * records, an award wrapper and a map of byte arrays) and converts them to and from the Thrift
 * wire format. Each property setter also raises the matching flag in __isset. Write emits only
 * flagged fields, and reference fields must also be non-null. Fields go out in ascending ID order
 * and end with a stop marker. Read consumes fields until that marker and fills them through the
 * same setters, so the flags mirror what arrived. Nested types encode themselves through their own
 * Read and Write on the same protocol.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.message.thrift.city
{
	[Serializable]
	public class MPropOperation : TBase
	{
		/// <summary>
		/// Backing fields stay at their defaults (null or 0) until a setter or Read assigns them;
		/// the matching __isset flag, not the value, decides whether the field counts as present.
		/// </summary>
		private string _propId;
		private int _opType;
		private int _propNum;
		private string _bagId;
		private com.model.thrift.game.DProp _resProp;
		private com.model.thrift.game.DPlayerProfile _resPlayer;
		private string _heroId;
		private com.model.thrift.game.DHero _resHero;
		private List<com.model.thrift.game.DProp> _resPropList;
		private com.fennodex.framework.message.common.AwardWrapper _award;
		private Dictionary<string, byte[]> _extension;

		/// <summary>
		/// One flag per field, all false on construction. A flag is raised only by its setter and
		/// nothing shown lowers it, so assigning null still leaves it true; Write then drops the
		/// field only because of its own null check.
		/// </summary>
		[Serializable]
		public struct Isset {
			public bool propId;
			public bool opType;
			public bool propNum;
			public bool bagId;
			public bool resProp;
			public bool resPlayer;
			public bool heroId;
			public bool resHero;
			public bool resPropList;
			public bool award;
			public bool extension;
		}

		/// <summary>
		/// Public and mutable, so callers can change it directly to drop or force a field on the
		/// next Write; for example, after OpType = 5 then __isset.opType = false, field 2 is not
		/// sent.
		/// </summary>
		public Isset __isset;

		public string PropId {
			get
			{
				return _propId;
			}
			set
			{
				__isset.propId = true;
				this._propId = value;
			}
		}

		/// <summary>
		/// Value field: Write has no null check for it, so 0 is sent whenever the setter was called
		/// and omitted otherwise, even though the getter returns 0 in both cases.
		/// </summary>
		public int OpType {
			get
			{
				return _opType;
			}
			set
			{
				__isset.opType = true;
				this._opType = value;
			}
		}

		public int PropNum {
			get
			{
				return _propNum;
			}
			set
			{
				__isset.propNum = true;
				this._propNum = value;
			}
		}

		public string BagId {
			get
			{
				return _bagId;
			}
			set
			{
				__isset.bagId = true;
				this._bagId = value;
			}
		}

		public com.model.thrift.game.DProp ResProp {
			get
			{
				return _resProp;
			}
			set
			{
				__isset.resProp = true;
				this._resProp = value;
			}
		}

		public com.model.thrift.game.DPlayerProfile ResPlayer {
			get
			{
				return _resPlayer;
			}
			set
			{
				__isset.resPlayer = true;
				this._resPlayer = value;
			}
		}

		public string HeroId {
			get
			{
				return _heroId;
			}
			set
			{
				__isset.heroId = true;
				this._heroId = value;
			}
		}

		public com.model.thrift.game.DHero ResHero {
			get
			{
				return _resHero;
			}
			set
			{
				__isset.resHero = true;
				this._resHero = value;
			}
		}

		/// <summary>
		/// The list is stored by reference, so changes made after assignment appear in the next
		/// Write; every element must be non-null because Write calls each element's own Write.
		/// </summary>
		public List<com.model.thrift.game.DProp> ResPropList {
			get
			{
				return _resPropList;
			}
			set
			{
				__isset.resPropList = true;
				this._resPropList = value;
			}
		}

		public com.fennodex.framework.message.common.AwardWrapper Award {
			get
			{
				return _award;
			}
			set
			{
				__isset.award = true;
				this._award = value;
			}
		}

		/// <summary>
		/// Read replaces the whole dictionary with a new one rather than merging into an existing
		/// one.
		/// </summary>
		public Dictionary<string, byte[]> Extension {
			get
			{
				return _extension;
			}
			set
			{
				__isset.extension = true;
				this._extension = value;
			}
		}

		/// <summary>
		/// Properties are not reset first: any field absent from the stream keeps its earlier value
		/// and flag, so reading into a fresh instance is the way to get only what was received.
		/// </summary>
		public void Read (TProtocol iprot)
		{
			TField field;
			iprot.ReadStructBegin();
			while (true)
			{
				field = iprot.ReadFieldBegin();
				// The stop marker that Write emits ends the loop; every struct on the wire must
				// carry one or the loop keeps reading.
				if (field.Type == TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					case 1:
						// A known ID with an unexpected wire type is skipped rather than raising
						// an error, and the property keeps its previous value.
						if (field.Type == TType.String) {
							PropId = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == TType.I32) {
							OpType = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 3:
						if (field.Type == TType.I32) {
							PropNum = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 4:
						if (field.Type == TType.String) {
							BagId = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 5:
						// A new instance is created before delegating, so the nested struct reads
						// into its own object and the flag is raised through the setter.
						if (field.Type == TType.Struct) {
							ResProp = new com.model.thrift.game.DProp();
							ResProp.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 6:
						if (field.Type == TType.Struct) {
							ResPlayer = new com.model.thrift.game.DPlayerProfile();
							ResPlayer.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 7:
						if (field.Type == TType.String) {
							HeroId = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 8:
						if (field.Type == TType.Struct) {
							ResHero = new com.model.thrift.game.DHero();
							ResHero.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 100:
						if (field.Type == TType.List) {
							{
								// The element count comes from the list header; a header of 3
								// reads exactly three DProp structs, each consuming its own fields
								// and stop marker.
								ResPropList = new List<com.model.thrift.game.DProp>();
								TList _list63 = iprot.ReadListBegin();
								for( int _i64 = 0; _i64 < _list63.Count; ++_i64)
								{
									com.model.thrift.game.DProp _elem65;
									_elem65 = new com.model.thrift.game.DProp();
									_elem65.Read(iprot);
									ResPropList.Add(_elem65);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 101:
						if (field.Type == TType.Struct) {
							Award = new com.fennodex.framework.message.common.AwardWrapper();
							Award.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 1000:
						if (field.Type == TType.Map) {
							{
								Extension = new Dictionary<string, byte[]>();
								TMap _map66 = iprot.ReadMapBegin();
								for( int _i67 = 0; _i67 < _map66.Count; ++_i67)
								{
									string _key68;
									byte[] _val69;
									_key68 = iprot.ReadString();
									_val69 = iprot.ReadBinary();
									// Indexer assignment means a repeated key keeps the last value
									// read instead of throwing.
									Extension[_key68] = _val69;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// Unknown IDs are skipped whole, including any nested containers, so a stream
					// carrying extra fields still decodes.
					default: 
						TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}

		/// <summary>
		/// With only PropId and OpType set, the output is field 1 as a string, field 2 as an i32,
		/// and then the stop marker.
		/// </summary>
		public void Write(TProtocol oprot) {
			TStruct struc = new TStruct("MPropOperation");
			oprot.WriteStructBegin(struc);
			// One TField instance is reused; each block overwrites its name, type and ID before
			// WriteFieldBegin.
			TField field = new TField();
			if (PropId != null && __isset.propId) {
				field.Name = "propId";
				field.Type = TType.String;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(PropId);
				oprot.WriteFieldEnd();
			}
			if (__isset.opType) {
				field.Name = "opType";
				field.Type = TType.I32;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(OpType);
				oprot.WriteFieldEnd();
			}
			if (__isset.propNum) {
				field.Name = "propNum";
				field.Type = TType.I32;
				field.ID = 3;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(PropNum);
				oprot.WriteFieldEnd();
			}
			if (BagId != null && __isset.bagId) {
				field.Name = "bagId";
				field.Type = TType.String;
				field.ID = 4;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(BagId);
				oprot.WriteFieldEnd();
			}
			if (ResProp != null && __isset.resProp) {
				field.Name = "resProp";
				field.Type = TType.Struct;
				field.ID = 5;
				oprot.WriteFieldBegin(field);
				ResProp.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (ResPlayer != null && __isset.resPlayer) {
				field.Name = "resPlayer";
				field.Type = TType.Struct;
				field.ID = 6;
				oprot.WriteFieldBegin(field);
				ResPlayer.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (HeroId != null && __isset.heroId) {
				field.Name = "heroId";
				field.Type = TType.String;
				field.ID = 7;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(HeroId);
				oprot.WriteFieldEnd();
			}
			if (ResHero != null && __isset.resHero) {
				field.Name = "resHero";
				field.Type = TType.Struct;
				field.ID = 8;
				oprot.WriteFieldBegin(field);
				ResHero.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (ResPropList != null && __isset.resPropList) {
				field.Name = "resPropList";
				field.Type = TType.List;
				field.ID = 100;
				oprot.WriteFieldBegin(field);
				{
					// The header count is taken before iterating, so the list must not change
					// while it is being written.
					oprot.WriteListBegin(new TList(TType.Struct, ResPropList.Count));
					foreach (com.model.thrift.game.DProp _iter70 in ResPropList)
					{
						_iter70.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (Award != null && __isset.award) {
				field.Name = "award";
				field.Type = TType.Struct;
				field.ID = 101;
				oprot.WriteFieldBegin(field);
				Award.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (Extension != null && __isset.extension) {
				field.Name = "extension";
				field.Type = TType.Map;
				field.ID = 1000;
				oprot.WriteFieldBegin(field);
				{
					// Values are declared as TType.String because Thrift types binary data as a
					// string on the wire; Read pairs this with ReadBinary.
					oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
					foreach (string _iter71 in Extension.Keys)
					{
						oprot.WriteString(_iter71);
						oprot.WriteBinary(Extension[_iter71]);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Read on the other side loops until it sees this marker.
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}

		/// <summary>
		/// Value fields print even when unset, so 0 can mean absent. The list and dictionary go
		/// through StringBuilder.Append(object), which shows their type name rather than their
		/// contents, and null strings append nothing.
		/// </summary>
		public override string ToString() {
			StringBuilder __sb = new StringBuilder("MPropOperation(");
			__sb.Append("PropId: ");
			__sb.Append(PropId);
			__sb.Append(",OpType: ");
			__sb.Append(OpType);
			__sb.Append(",PropNum: ");
			__sb.Append(PropNum);
			__sb.Append(",BagId: ");
			__sb.Append(BagId);
			__sb.Append(",ResProp: ");
			__sb.Append(ResProp== null ? "<null>" : ResProp.ToString());
			__sb.Append(",ResPlayer: ");
			__sb.Append(ResPlayer== null ? "<null>" : ResPlayer.ToString());
			__sb.Append(",HeroId: ");
			__sb.Append(HeroId);
			__sb.Append(",ResHero: ");
			__sb.Append(ResHero== null ? "<null>" : ResHero.ToString());
			__sb.Append(",ResPropList: ");
			__sb.Append(ResPropList);
			__sb.Append(",Award: ");
			__sb.Append(Award== null ? "<null>" : Award.ToString());
			__sb.Append(",Extension: ");
			__sb.Append(Extension);
			__sb.Append(")");
			return __sb.ToString();
		}

	}

}
