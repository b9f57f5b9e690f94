/*
 * Wraps a list of DNotice structs plus an extension map of raw bytes as a Thrift struct. Setters
 * flag each field, Write sends only flagged, non-null fields followed by a Stop marker, and Read
 * rebuilds both fields from the wire while skipping anything it does not recognise.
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
	public class MNotice : TBase
	{
		private List<com.model.thrift.game.DNotice> _resNoticeList;
		private Dictionary<string, byte[]> _extension;
		
		public Isset __isset;
		[Serializable]
		public struct Isset {
			public bool resNoticeList;
			public bool extension;
		}
		
		public MNotice() {
		}
		
		public List<com.model.thrift.game.DNotice> ResNoticeList
		{
			get
			{
				return _resNoticeList;
			}
			set
			{
				__isset.resNoticeList = true;
				this._resNoticeList = value;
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
		/// Only ids 101 and 1000 are read; other ids, and known ids arriving with the wrong type,
		/// are skipped.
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
				switch (field.ID)
				{
					case 101:
						if (field.Type == TType.List) {
							{
								// A fresh list replaces any earlier one, with one DNotice read per
								// header count; a count of 0 leaves an empty list that is still
								// flagged.
								ResNoticeList = new List<com.model.thrift.game.DNotice>();
								TList _list29 = iprot.ReadListBegin();
								for( int _i30 = 0; _i30 < _list29.Count; ++_i30)
								{
									com.model.thrift.game.DNotice _elem31;
									_elem31 = new com.model.thrift.game.DNotice();
									_elem31 = new com.model.thrift.game.DNotice();
									_elem31.Read(iprot);
									ResNoticeList.Add(_elem31);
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
								// Duplicate keys do not throw; the later value replaces the
								// earlier.
								Extension = new Dictionary<string, byte[]>();
								TMap _map32 = iprot.ReadMapBegin();
								for( int _i33 = 0; _i33 < _map32.Count; ++_i33)
								{
									string _key34;
									byte[] _val35;
									_key34 = iprot.ReadString();
									_val35 = iprot.ReadBinary();
									Extension[_key34] = _val35;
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
		/// Each list element must be non-null, since Write is called on every one after the header
		/// announces Count.
		/// </summary>
		public void Write(TProtocol oprot) {
			TStruct struc = new TStruct("MNotice");
			oprot.WriteStructBegin(struc);
			TField field = new TField();
			if (ResNoticeList != null && __isset.resNoticeList) {
				field.Name = "resNoticeList";
				field.Type = TType.List;
				field.ID = 101;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, ResNoticeList.Count));
					foreach (com.model.thrift.game.DNotice _iter36 in ResNoticeList)
					{
						_iter36.Write(oprot);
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
					oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
					foreach (string _iter37 in Extension.Keys)
					{
						oprot.WriteString(_iter37);
						oprot.WriteBinary(Extension[_iter37]);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		public override string ToString() {
			StringBuilder __sb = new StringBuilder("MNotice(");
			__sb.Append("ResNoticeList: ");
			__sb.Append(ResNoticeList);
			__sb.Append(",Extension: ");
			__sb.Append(Extension);
			__sb.Append(")");
			return __sb.ToString();
		}
	}
}
