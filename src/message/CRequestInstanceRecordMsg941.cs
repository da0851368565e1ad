/*
 * Four protobuf-net contracts for instance records: an empty request, a response carrying a list
 * of InstanceRecordInfo, a request for one record's details keyed by a string recordId, and a
 * per-member detail type. In RecordMemberDetInfo every optional field starts at the same value as
 * its DefaultValue attribute, so protobuf-net never writes a field that equals its default, and on
 * reading an absent field keeps that starting value. Each type keeps unknown fields in its own
 * extension object.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"CRequestInstanceRecordMsg941")]
	public partial class CRequestInstanceRecordMsg941 : IExtensible
	{
		/// <summary>
		/// Empty request for the record list.
		/// </summary>
		public CRequestInstanceRecordMsg941() {}
		/// <summary>
		/// Stays null until protobuf-net asks for it with createIfMissing set to true; with false,
		/// the call can return null.
		/// </summary>
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable]
	[ProtoContract(Name = @"SResponseInstanceRecordMsg942")]
	public partial class SResponseInstanceRecordMsg942 : IExtensible
	{
		public SResponseInstanceRecordMsg942() {}
		
		/// <summary>
		/// Never null; an empty list means no records.
		/// </summary>
		private readonly List<InstanceRecordInfo> _recordInfo = new List<InstanceRecordInfo>();
		/// <summary>
		/// Each element goes out as its own length-prefixed tag 1 entry; because the property has
		/// no setter, protobuf-net fills the existing list on read and appends when merging into a
		/// used instance.
		/// </summary>
		[ProtoMember(1, Name = @"recordInfo", DataFormat = DataFormat.Default)]
		public List<InstanceRecordInfo> recordInfo
		{
			get { return _recordInfo; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable]
	[ProtoContract(Name = @"CRequestRecordDetailMsg943")]
	public partial class CRequestRecordDetailMsg943 : IExtensible
	{
		/// <summary>
		/// Asks for the details of one record by the recordId taken from InstanceRecordInfo.
		/// </summary>
		public CRequestRecordDetailMsg943() {}
		
		/// <summary>
		/// Required, so recordId is written even when it is an empty string; unlike the strings in
		/// RecordMemberDetInfo, it has no initializer and starts as null.
		/// </summary>
		private string _recordId;
		[ProtoMember(1, IsRequired = true, Name = @"recordId", DataFormat = DataFormat.Default)]
		public string recordId
		{
			get { return _recordId; }
			set { _recordId = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable]
	[ProtoContract(Name = @"RecordMemberDetInfo")]
	public partial class RecordMemberDetInfo : IExtensible
	{
		/// <summary>
		/// Member detail; only roleId is required, and every other field falls back to false, "" or
		/// 0 when absent.
		/// </summary>
		public RecordMemberDetInfo() {}
		
		/// <summary>
		/// Protobuf-net skips a field whose value equals its DefaultValue, so each initializer in
		/// this type must match its attribute; an omitted field then reads back as that same value.
		/// </summary>
		private bool _isLeader = default(bool);
		[ProtoMember(1, IsRequired = false, Name = @"isLeader", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isLeader
		{
			get { return _isLeader; }
			set { _isLeader = value; }
		}
		/// <summary>
		/// Starts as an empty string, so name is not null when the sender leaves tag 2 out, and an
		/// empty name is not written at all.
		/// </summary>
		private string _name = "";
		[ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _unionName = "";
		[ProtoMember(3, IsRequired = false, Name = @"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		/// <summary>
		/// A careerId of 0 cannot be told apart from an absent one: both produce no tag 4 bytes and
		/// read back as 0.
		/// </summary>
		private int _careerId = default(int);
		[ProtoMember(4, IsRequired = false, Name = @"careerId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int careerId
		{
			get { return _careerId; }
			set { _careerId = value; }
		}
		/// <summary>
		/// A level of 0 sends nothing for tag 5, while a level of 60 costs two bytes: one for the
		/// key and one for the varint.
		/// </summary>
		private int _level = default(int);
		[ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _peakLevel = default(int);
		[ProtoMember(6, IsRequired = false, Name = @"peakLevel", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int peakLevel
		{
			get { return _peakLevel; }
			set { _peakLevel = value; }
		}
		private int _sex = default(int);
		[ProtoMember(7, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int sex
		{
			get { return _sex; }
			set { _sex = value; }
		}
		/// <summary>
		/// A gsValue above 127 needs more than one varint byte; for example, 300 encodes as two
		/// bytes after the key.
		/// </summary>
		private int _gsValue = default(int);
		[ProtoMember(8, IsRequired = false, Name = @"gsValue", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int gsValue
		{
			get { return _gsValue; }
			set { _gsValue = value; }
		}
		/// <summary>
		/// Required tag 9 sits among optional ones; deserialization fails if it is missing.
		/// </summary>
		private int _roleId;
		[ProtoMember(9, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		/// <summary>
		/// Absent reads as false, so a missing flag shows as offline.
		/// </summary>
		private bool _isOnline = default(bool);
		[ProtoMember(10, IsRequired = false, Name = @"isOnline", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isOnline
		{
			get { return _isOnline; }
			set { _isOnline = value; }
		}
		/// <summary>
		/// Tag 11 still uses a one-byte key, since keys for tags up to 15 fit in one byte.
		/// </summary>
		private int _powerRankLevel = default(int);
		[ProtoMember(11, IsRequired = false, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int powerRankLevel
		{
			get { return _powerRankLevel; }
			set { _powerRankLevel = value; }
		}
		
		/// <summary>
		/// Unknown tags are stored here and written back out, so fields this contract does not
		/// declare survive a round trip.
		/// </summary>
		IExtension extensionObject;
		/// <summary>
		/// Implemented explicitly, so this method is reached only through an IExtensible reference,
		/// not through a RecordMemberDetInfo variable.
		/// </summary>
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
