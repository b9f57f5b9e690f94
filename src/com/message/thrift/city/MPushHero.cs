/*
 * Holds a string id, several nested game records, an integer slot, a list of chip records and a
 * map of byte arrays, and converts them to and from the Thrift wire format. Setters raise
 * per-field flags in __isset. Write sends a field only when its flag is set and, for references,
 * the value is non-null. Read fills fields through the same setters until the stop marker, so the
 * flags record which fields arrived. Field IDs are 1, 101 to 107 and 1000.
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
	public class MPushHero : TBase
	{
		/// <summary>
		/// Defaults are null, or 0 for _pos, until assigned; presence is judged by the __isset
		/// flags rather than by these values.
		/// </summary>
		private string _cityId;
		private com.model.thrift.game.DHero _resHero;
		private com.model.thrift.game.DBuilding _resBuilding;
		private com.model.thrift.game.DCity _resCity;
		private int _pos;
		private com.model.thrift.game.DHero _heroData;
		private com.model.thrift.game.DBag _resBag;
		private List<com.model.thrift.game.DChip> _heroChipList;
		private Dictionary<string, byte[]> _extension;

		/// <summary>
		/// All flags start false. Only setters raise them and nothing shown clears them, so a field
		/// assigned null stays flagged but is still left out by Write's null check.
		/// </summary>
		[Serializable]
		public struct Isset {
			public bool cityId;
			public bool resHero;
			public bool resBuilding;
			public bool resCity;
			public bool pos;
			public bool heroData;
			public bool resBag;
			public bool heroChipList;
			public bool extension;
		}

		/// <summary>
		/// Public, so a flag can be edited directly to suppress or force a field on the next Write.
		/// </summary>
		public Isset __isset;

		public string CityId {
			get
			{
				return _cityId;
			}
			set
			{
				__isset.cityId = true;
				this._cityId = value;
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

		public com.model.thrift.game.DBuilding ResBuilding {
			get
			{
				return _resBuilding;
			}
			set
			{
				__isset.resBuilding = true;
				this._resBuilding = value;
			}
		}

		public com.model.thrift.game.DCity ResCity {
			get
			{
				return _resCity;
			}
			set
			{
				__isset.resCity = true;
				this._resCity = value;
			}
		}

		/// <summary>
		/// An unassigned Pos and one set to 0 both read back as 0; only __isset.pos tells them
		/// apart.
		/// </summary>
		public int Pos {
			get
			{
				return _pos;
			}
			set
			{
				__isset.pos = true;
				this._pos = value;
			}
		}

		/// <summary>
		/// A second DHero slot, separate from ResHero; the two are read and written independently
		/// under IDs 105 and 101.
		/// </summary>
		public com.model.thrift.game.DHero HeroData {
			get
			{
				return _heroData;
			}
			set
			{
				__isset.heroData = true;
				this._heroData = value;
			}
		}

		public com.model.thrift.game.DBag ResBag {
			get
			{
				return _resBag;
			}
			set
			{
				__isset.resBag = true;
				this._resBag = value;
			}
		}

		/// <summary>
		/// Stored by reference; elements must be non-null because Write calls each element's Write.
		/// </summary>
		public List<com.model.thrift.game.DChip> HeroChipList {
			get
			{
				return _heroChipList;
			}
			set
			{
				__isset.heroChipList = true;
				this._heroChipList = value;
			}
		}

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
		/// Existing values are not cleared first, so fields missing from the stream keep whatever
		/// this instance held before.
		/// </summary>
		public void Read (TProtocol iprot)
		{
			TField field;
			iprot.ReadStructBegin();
			while (true)
			{
				field = iprot.ReadFieldBegin();
				if (field.Type == TType.Stop) { 
					break;
				}
				// Any ID outside the handled set, such as 2, falls to default and is skipped along
				// with its payload.
				switch (field.ID)
				{
					case 1:
						if (field.Type == TType.String) {
							CityId = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 101:
						// A matching ID with the wrong wire type is skipped, leaving the property
						// and its flag unchanged.
						if (field.Type == TType.Struct) {
							ResHero = new com.model.thrift.game.DHero();
							ResHero.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 102:
						if (field.Type == TType.Struct) {
							ResBuilding = new com.model.thrift.game.DBuilding();
							ResBuilding.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 103:
						if (field.Type == TType.Struct) {
							ResCity = new com.model.thrift.game.DCity();
							ResCity.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 104:
						if (field.Type == TType.I32) {
							Pos = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 105:
						if (field.Type == TType.Struct) {
							HeroData = new com.model.thrift.game.DHero();
							HeroData.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 106:
						if (field.Type == TType.Struct) {
							ResBag = new com.model.thrift.game.DBag();
							ResBag.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 107:
						if (field.Type == TType.List) {
							{
								// A new list replaces any previous one; a header count of 0 yields
								// an empty list that is still flagged as set.
								HeroChipList = new List<com.model.thrift.game.DChip>();
								TList _list49 = iprot.ReadListBegin();
								for( int _i50 = 0; _i50 < _list49.Count; ++_i50)
								{
									com.model.thrift.game.DChip _elem51;
									_elem51 = new com.model.thrift.game.DChip();
									_elem51.Read(iprot);
									HeroChipList.Add(_elem51);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 1000:
						if (field.Type == TType.Map) {
							{
								Extension = new Dictionary<string, byte[]>();
								TMap _map52 = iprot.ReadMapBegin();
								for( int _i53 = 0; _i53 < _map52.Count; ++_i53)
								{
									string _key54;
									byte[] _val55;
									_key54 = iprot.ReadString();
									_val55 = iprot.ReadBinary();
									// A repeated key overwrites the earlier value instead of
									// throwing.
									Extension[_key54] = _val55;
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

		/// <summary>
		/// With CityId set and Pos set to 0, the output is field 1 as a string, field 104 holding
		/// 0, and then the stop marker.
		/// </summary>
		public void Write(TProtocol oprot) {
			TStruct struc = new TStruct("MPushHero");
			oprot.WriteStructBegin(struc);
			TField field = new TField();
			if (CityId != null && __isset.cityId) {
				field.Name = "cityId";
				field.Type = TType.String;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(CityId);
				oprot.WriteFieldEnd();
			}
			if (ResHero != null && __isset.resHero) {
				field.Name = "resHero";
				field.Type = TType.Struct;
				field.ID = 101;
				oprot.WriteFieldBegin(field);
				ResHero.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (ResBuilding != null && __isset.resBuilding) {
				field.Name = "resBuilding";
				field.Type = TType.Struct;
				field.ID = 102;
				oprot.WriteFieldBegin(field);
				ResBuilding.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (ResCity != null && __isset.resCity) {
				field.Name = "resCity";
				field.Type = TType.Struct;
				field.ID = 103;
				oprot.WriteFieldBegin(field);
				ResCity.Write(oprot);
				oprot.WriteFieldEnd();
			}
			// Only the flag is checked, so 0 and negative values are sent as they are.
			if (__isset.pos) {
				field.Name = "pos";
				field.Type = TType.I32;
				field.ID = 104;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(Pos);
				oprot.WriteFieldEnd();
			}
			if (HeroData != null && __isset.heroData) {
				field.Name = "heroData";
				field.Type = TType.Struct;
				field.ID = 105;
				oprot.WriteFieldBegin(field);
				HeroData.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (ResBag != null && __isset.resBag) {
				field.Name = "resBag";
				field.Type = TType.Struct;
				field.ID = 106;
				oprot.WriteFieldBegin(field);
				ResBag.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (HeroChipList != null && __isset.heroChipList) {
				field.Name = "heroChipList";
				field.Type = TType.List;
				field.ID = 107;
				oprot.WriteFieldBegin(field);
				{
					// The count is written from the list before iteration, so the list must not
					// change during the write.
					oprot.WriteListBegin(new TList(TType.Struct, HeroChipList.Count));
					foreach (com.model.thrift.game.DChip _iter56 in HeroChipList)
					{
						_iter56.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (Extension != null && __isset.extension) {
				field.Name = "extension";
				field.Type = TType.Map;
				field.ID = 1000;
				oprot.WriteFieldBegin(field);
				{
					// Binary values carry the TType.String tag, which is Thrift's wire type for
					// binary; Read matches it with ReadBinary.
					oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
					foreach (string _iter57 in Extension.Keys)
					{
						oprot.WriteString(_iter57);
						oprot.WriteBinary(Extension[_iter57]);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Ends the struct for the reading loop, which stops only on this marker.
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}

		/// <summary>
		/// Pos prints as 0 whether or not it was set. The list and dictionary print their type
		/// names through StringBuilder.Append(object), and a null CityId appends nothing.
		/// </summary>
		public override string ToString() {
			StringBuilder __sb = new StringBuilder("MPushHero(");
			__sb.Append("CityId: ");
			__sb.Append(CityId);
			__sb.Append(",ResHero: ");
			__sb.Append(ResHero== null ? "<null>" : ResHero.ToString());
			__sb.Append(",ResBuilding: ");
			__sb.Append(ResBuilding== null ? "<null>" : ResBuilding.ToString());
			__sb.Append(",ResCity: ");
			__sb.Append(ResCity== null ? "<null>" : ResCity.ToString());
			__sb.Append(",Pos: ");
			__sb.Append(Pos);
			__sb.Append(",HeroData: ");
			__sb.Append(HeroData== null ? "<null>" : HeroData.ToString());
			__sb.Append(",ResBag: ");
			__sb.Append(ResBag== null ? "<null>" : ResBag.ToString());
			__sb.Append(",HeroChipList: ");
			__sb.Append(HeroChipList);
			__sb.Append(",Extension: ");
			__sb.Append(Extension);
			__sb.Append(")");
			return __sb.ToString();
		}

	}

}
