/*
 * Carries a mail request or reply between peers as a Thrift struct: plain ids and codes, nested
 * DMail and DCity structs, two lists and an extension map of raw bytes. Every property setter
 * raises a matching flag in __isset, and Write consults those flags to decide which fields go on
 * the wire, so a field only travels once it has been assigned. Read walks the incoming fields
 * until a Stop marker and assigns through the same setters, so a decoded object has flags for
 * exactly the fields the sender wrote. ToString renders the current values for logging without
 * touching the protocol.
 */
namespace com.message.thrift.city
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Thrift;
	using Thrift.Collections;
	using Thrift.Protocol;
	using Thrift.Transport;
	
	[Serializable]
	public class MMail : TBase
	{
		private string _playerId;
		private int _opType;
		private com.model.thrift.game.DMail _sendMail;
		private string _mailId;
		private int _mailType;
		private string _bagId;
		private com.model.thrift.game.DCity _reCity;
		private string _buildingId;
		private string _cityId;
		private int _bedId;
		private List<com.model.thrift.game.DMail> _mailList;
		private List<com.fennodex.framework.message.common.AwardWrapper> _award;
		private Dictionary<string, byte[]> _extension;
		
		/// <summary>
		/// One flag per field, raised by the property setters and read by Write; it is how an unset
		/// int is told apart from one deliberately set to 0.
		/// </summary>
		public Isset __isset;
		[Serializable]
		public struct Isset {
			public bool playerId;
			public bool opType;
			public bool sendMail;
			public bool mailId;
			public bool mailType;
			public bool bagId;
			public bool reCity;
			public bool buildingId;
			public bool cityId;
			public bool bedId;
			public bool mailList;
			public bool award;
			public bool extension;
		}
		
		public MMail() {
		}
		
		/// <summary>
		/// Assigning null here still raises the flag, but Write also checks for null on reference
		/// fields, so a null PlayerId is simply left out of the output.
		/// </summary>
		public string PlayerId
		{
			get
			{
				return _playerId;
			}
			set
			{
				__isset.playerId = true;
				this._playerId = value;
			}
		}
		
		/// <summary>
		/// An int can never be null, so the flag alone decides whether OpType is written: setting
		/// it to 0 sends a 0, while never setting it sends nothing.
		/// </summary>
		public int OpType
		{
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
		
		public com.model.thrift.game.DMail SendMail
		{
			get
			{
				return _sendMail;
			}
			set
			{
				__isset.sendMail = true;
				this._sendMail = value;
			}
		}
		
		public string MailId
		{
			get
			{
				return _mailId;
			}
			set
			{
				__isset.mailId = true;
				this._mailId = value;
			}
		}
		
		public int MailType
		{
			get
			{
				return _mailType;
			}
			set
			{
				__isset.mailType = true;
				this._mailType = value;
			}
		}
		
		public string BagId
		{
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
		
		public com.model.thrift.game.DCity ReCity
		{
			get
			{
				return _reCity;
			}
			set
			{
				__isset.reCity = true;
				this._reCity = value;
			}
		}
		
		public string BuildingId
		{
			get
			{
				return _buildingId;
			}
			set
			{
				__isset.buildingId = true;
				this._buildingId = value;
			}
		}
		
		public string CityId
		{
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
		
		public int BedId
		{
			get
			{
				return _bedId;
			}
			set
			{
				__isset.bedId = true;
				this._bedId = value;
			}
		}
		
		public List<com.model.thrift.game.DMail> MailList
		{
			get
			{
				return _mailList;
			}
			set
			{
				__isset.mailList = true;
				this._mailList = value;
			}
		}
		
		public List<com.fennodex.framework.message.common.AwardWrapper> Award
		{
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
		
		public Dictionary<string, byte[]> Extension
		{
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
		/// Fills the object field by field until the Stop marker. Fields absent from the input keep
		/// whatever value and flag the instance already had, so reading into a reused instance can
		/// mix old and new data.
		/// </summary>
		public void Read (TProtocol iprot)
		{
			iprot.ReadStructBegin();
			while (true)
			{
				TField field = iprot.ReadFieldBegin();
				if (field.Type == TType.Stop) { 
					break;
				}
				// Each case accepts a field only when its wire type matches the expected one; a
				// mismatch is skipped whole, which keeps the stream aligned instead of misreading
				// bytes.
				switch (field.ID)
				{
					case 1:
						if (field.Type == TType.String) {
							PlayerId = iprot.ReadString();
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
						if (field.Type == TType.Struct) {
							// The nested struct reads itself from the same protocol and consumes
							// input up to its own Stop marker before control returns here.
							SendMail = new com.model.thrift.game.DMail();
							SendMail.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 4:
						if (field.Type == TType.String) {
							MailId = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 5:
						if (field.Type == TType.I32) {
							MailType = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 6:
						if (field.Type == TType.String) {
							BagId = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 7:
						if (field.Type == TType.Struct) {
							ReCity = new com.model.thrift.game.DCity();
							ReCity.Read(iprot);
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 8:
						if (field.Type == TType.String) {
							BuildingId = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 9:
						if (field.Type == TType.String) {
							CityId = iprot.ReadString();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 10:
						if (field.Type == TType.I32) {
							BedId = iprot.ReadI32();
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// Ids jump from 10 to 101, 102 and 1000; these numbers, not the names,
					// identify fields on the wire and must match the peer exactly.
					case 101:
						if (field.Type == TType.List) {
							{
								// The list is always replaced, never appended to. The header count
								// drives the loop: a count of 3 reads three DMail structs back to
								// back, and a count of 0 yields an empty but flagged list.
								MailList = new List<com.model.thrift.game.DMail>();
								TList _list1 = iprot.ReadListBegin();
								for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
								{
									com.model.thrift.game.DMail _elem3;
									_elem3 = new com.model.thrift.game.DMail();
									_elem3 = new com.model.thrift.game.DMail();
									_elem3.Read(iprot);
									MailList.Add(_elem3);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 102:
						if (field.Type == TType.List) {
							{
								Award = new List<com.fennodex.framework.message.common.AwardWrapper>();
								TList _list4 = iprot.ReadListBegin();
								for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
								{
									com.fennodex.framework.message.common.AwardWrapper _elem6;
									_elem6 = new com.fennodex.framework.message.common.AwardWrapper();
									_elem6 = new com.fennodex.framework.message.common.AwardWrapper();
									_elem6.Read(iprot);
									Award.Add(_elem6);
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
								// Entries are stored with the indexer, so a repeated key does not
								// throw; if "a" arrives twice, the map ends with one "a" holding
								// the later bytes.
								Extension = new Dictionary<string, byte[]>();
								TMap _map7 = iprot.ReadMapBegin();
								for( int _i8 = 0; _i8 < _map7.Count; ++_i8)
								{
									string _key9;
									byte[] _val10;
									_key9 = iprot.ReadString();
									_val10 = iprot.ReadBinary();
									Extension[_key9] = _val10;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// Unknown ids are skipped, so input carrying fields this class does not know
					// still decodes.
					default: 
						TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}
		
		/// <summary>
		/// Emits the set fields in ascending id order, then a Stop marker. A reference field needs
		/// both its flag and a non-null value; an int field needs only its flag.
		/// </summary>
		public void Write(TProtocol oprot) {
			TStruct struc = new TStruct("MMail");
			oprot.WriteStructBegin(struc);
			// This one TField is reused for every field, so each block must set Name, Type and ID
			// before WriteFieldBegin.
			TField field = new TField();
			if (PlayerId != null && __isset.playerId) {
				field.Name = "playerId";
				field.Type = TType.String;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(PlayerId);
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
			if (SendMail != null && __isset.sendMail) {
				field.Name = "sendMail";
				field.Type = TType.Struct;
				field.ID = 3;
				oprot.WriteFieldBegin(field);
				SendMail.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (MailId != null && __isset.mailId) {
				field.Name = "mailId";
				field.Type = TType.String;
				field.ID = 4;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(MailId);
				oprot.WriteFieldEnd();
			}
			if (__isset.mailType) {
				field.Name = "mailType";
				field.Type = TType.I32;
				field.ID = 5;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(MailType);
				oprot.WriteFieldEnd();
			}
			if (BagId != null && __isset.bagId) {
				field.Name = "bagId";
				field.Type = TType.String;
				field.ID = 6;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(BagId);
				oprot.WriteFieldEnd();
			}
			if (ReCity != null && __isset.reCity) {
				field.Name = "reCity";
				field.Type = TType.Struct;
				field.ID = 7;
				oprot.WriteFieldBegin(field);
				ReCity.Write(oprot);
				oprot.WriteFieldEnd();
			}
			if (BuildingId != null && __isset.buildingId) {
				field.Name = "buildingId";
				field.Type = TType.String;
				field.ID = 8;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(BuildingId);
				oprot.WriteFieldEnd();
			}
			if (CityId != null && __isset.cityId) {
				field.Name = "cityId";
				field.Type = TType.String;
				field.ID = 9;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(CityId);
				oprot.WriteFieldEnd();
			}
			if (__isset.bedId) {
				field.Name = "bedId";
				field.Type = TType.I32;
				field.ID = 10;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(BedId);
				oprot.WriteFieldEnd();
			}
			if (MailList != null && __isset.mailList) {
				field.Name = "mailList";
				field.Type = TType.List;
				field.ID = 101;
				oprot.WriteFieldBegin(field);
				{
					// The header carries the struct element type and Count; exactly that many
					// elements follow, and each must be non-null because Write is called on it.
					oprot.WriteListBegin(new TList(TType.Struct, MailList.Count));
					foreach (com.model.thrift.game.DMail _iter11 in MailList)
					{
						_iter11.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (Award != null && __isset.award) {
				field.Name = "award";
				field.Type = TType.List;
				field.ID = 102;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, Award.Count));
					foreach (com.fennodex.framework.message.common.AwardWrapper _iter12 in Award)
					{
						_iter12.Write(oprot);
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
					// The value type is given as TType.String because Thrift sends binary data
					// under the string type; WriteBinary then emits each value after its key.
					oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
					foreach (string _iter13 in Extension.Keys)
					{
						oprot.WriteString(_iter13);
						oprot.WriteBinary(Extension[_iter13]);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			// The Stop marker is what ends the reader's loop in Read; without it the peer would
			// keep reading past this struct.
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		/// <summary>
		/// Strings that are null append nothing and unset ints show 0, so the text cannot tell
		/// unset from empty. Nested structs print "&lt;null&gt;" or their own text, and the lists
		/// and map go through their own ToString, not element by element.
		/// </summary>
		public override string ToString() {
			StringBuilder __sb = new StringBuilder("MMail(");
			__sb.Append("PlayerId: ");
			__sb.Append(PlayerId);
			__sb.Append(",OpType: ");
			__sb.Append(OpType);
			__sb.Append(",SendMail: ");
			__sb.Append(SendMail== null ? "<null>" : SendMail.ToString());
			__sb.Append(",MailId: ");
			__sb.Append(MailId);
			__sb.Append(",MailType: ");
			__sb.Append(MailType);
			__sb.Append(",BagId: ");
			__sb.Append(BagId);
			__sb.Append(",ReCity: ");
			__sb.Append(ReCity== null ? "<null>" : ReCity.ToString());
			__sb.Append(",BuildingId: ");
			__sb.Append(BuildingId);
			__sb.Append(",CityId: ");
			__sb.Append(CityId);
			__sb.Append(",BedId: ");
			__sb.Append(BedId);
			__sb.Append(",MailList: ");
			__sb.Append(MailList);
			__sb.Append(",Award: ");
			__sb.Append(Award);
			__sb.Append(",Extension: ");
			__sb.Append(Extension);
			__sb.Append(")");
			return __sb.ToString();
		}
	}
}
