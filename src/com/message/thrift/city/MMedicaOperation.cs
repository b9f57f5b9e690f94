/*
 * Carries a Medica operation as a Thrift struct: a Medica id, an operation code, a count and a bag
 * id in one direction, nested DMedica and DPlayerProfile structs in reply, and an extension map of
 * raw bytes. Setters raise flags in __isset; Write sends only flagged fields, and reference fields
 * must also be non-null. Read assigns through the same setters until a Stop marker, skipping
 * unknown ids and mismatched types. MMedicaOperationConstants holds a single code, USE_MEDICA, set
 * to 1.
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
	
	/// <summary>
	/// A static int rather than a const, so it is read at run time instead of being compiled into
	/// callers.
	/// </summary>
	public static class MMedicaOperationConstants {
		public static int USE_MEDICA = 1;
	}
	[Serializable]
	public class MMedicaOperation : TBase
	{
		private string _medicaId;
		private int _opType;
		private int _medicaNum;
		private string _bagId;
		private com.model.thrift.game.DMedica _resMedica;
		private com.model.thrift.game.DPlayerProfile _resPlayer;
		private Dictionary<string, byte[]> _extension;
		
		/// <summary>
		/// Flags raised by the setters; Write reads them to tell an unset int from one set to 0.
		/// </summary>
		public Isset __isset;
		[Serializable]
		public struct Isset {
			public bool medicaId;
			public bool opType;
			public bool medicaNum;
			public bool bagId;
			public bool resMedica;
			public bool resPlayer;
			public bool extension;
		}
		
		public MMedicaOperation() {
		}
		
		public string MedicaId
		{
			get
			{
				return _medicaId;
			}
			set
			{
				__isset.medicaId = true;
				this._medicaId = value;
			}
		}
		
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
		
		/// <summary>
		/// Like OpType, MedicaNum is written whenever its flag is raised, even when the value is 0.
		/// </summary>
		public int MedicaNum
		{
			get
			{
				return _medicaNum;
			}
			set
			{
				__isset.medicaNum = true;
				this._medicaNum = value;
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
		
		public com.model.thrift.game.DMedica ResMedica
		{
			get
			{
				return _resMedica;
			}
			set
			{
				__isset.resMedica = true;
				this._resMedica = value;
			}
		}
		
		public com.model.thrift.game.DPlayerProfile ResPlayer
		{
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
						if (field.Type == TType.String) {
							MedicaId = iprot.ReadString();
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
							MedicaNum = iprot.ReadI32();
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
						// The new DMedica consumes its own fields up to its Stop marker before the
						// next field header here is read.
						if (field.Type == TType.Struct) {
							ResMedica = new com.model.thrift.game.DMedica();
							ResMedica.Read(iprot);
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
					case 1000:
						if (field.Type == TType.Map) {
							{
								// The map is rebuilt on each read; a repeated key overwrites the
								// earlier value, so the last entry wins.
								Extension = new Dictionary<string, byte[]>();
								TMap _map72 = iprot.ReadMapBegin();
								for( int _i73 = 0; _i73 < _map72.Count; ++_i73)
								{
									string _key74;
									byte[] _val75;
									_key74 = iprot.ReadString();
									_val75 = iprot.ReadBinary();
									Extension[_key74] = _val75;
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
		/// Writes flagged fields in id order 1 through 6, then 1000, then Stop. A single TField is
		/// reused, so each block sets Name, Type and ID before writing the header.
		/// </summary>
		public void Write(TProtocol oprot) {
			TStruct struc = new TStruct("MMedicaOperation");
			oprot.WriteStructBegin(struc);
			TField field = new TField();
			if (MedicaId != null && __isset.medicaId) {
				field.Name = "medicaId";
				field.Type = TType.String;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(MedicaId);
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
			// Ints have no null, so the flag is the only gate on whether the value is sent.
			if (__isset.medicaNum) {
				field.Name = "medicaNum";
				field.Type = TType.I32;
				field.ID = 3;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(MedicaNum);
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
			if (ResMedica != null && __isset.resMedica) {
				field.Name = "resMedica";
				field.Type = TType.Struct;
				field.ID = 5;
				oprot.WriteFieldBegin(field);
				ResMedica.Write(oprot);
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
			if (Extension != null && __isset.extension) {
				field.Name = "extension";
				field.Type = TType.Map;
				field.ID = 1000;
				oprot.WriteFieldBegin(field);
				{
					// Binary values go out under the string wire type, as Thrift encodes them; the
					// count in the header must equal the entries written.
					oprot.WriteMapBegin(new TMap(TType.String, TType.String, Extension.Count));
					foreach (string _iter76 in Extension.Keys)
					{
						oprot.WriteString(_iter76);
						oprot.WriteBinary(Extension[_iter76]);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		/// <summary>
		/// Nested structs print "&lt;null&gt;" when absent; null strings print nothing and unset
		/// ints print 0.
		/// </summary>
		public override string ToString() {
			StringBuilder __sb = new StringBuilder("MMedicaOperation(");
			__sb.Append("MedicaId: ");
			__sb.Append(MedicaId);
			__sb.Append(",OpType: ");
			__sb.Append(OpType);
			__sb.Append(",MedicaNum: ");
			__sb.Append(MedicaNum);
			__sb.Append(",BagId: ");
			__sb.Append(BagId);
			__sb.Append(",ResMedica: ");
			__sb.Append(ResMedica== null ? "<null>" : ResMedica.ToString());
			__sb.Append(",ResPlayer: ");
			__sb.Append(ResPlayer== null ? "<null>" : ResPlayer.ToString());
			__sb.Append(",Extension: ");
			__sb.Append(Extension);
			__sb.Append(")");
			return __sb.ToString();
		}
	}
}
