/*
 * Bundles into one protobuf-net contract a string record id, integer ids and type, a leader's
 * name, union name and sex, a time string, an integer use time, a boss name and a repeated list of
 * member names. Required fields are always written. The optional ones start at an empty string or
 * zero and are omitted while they still hold that value. Fields are matched by tag, so tag 11 can
 * be declared after the repeated tag 10 without affecting reading.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"InstanceRecordInfo")]
	public partial class InstanceRecordInfo : IExtensible
	{
		public InstanceRecordInfo() {}
		
		/// <summary>
		/// Required string that starts null until it is assigned or read.
		/// </summary>
		private string _recordId;
		[ProtoMember(1, IsRequired = true, Name = @"recordId", DataFormat = DataFormat.Default)]
		public string recordId
		{
			get { return _recordId; }
			set { _recordId = value; }
		}
		private int _instanceId;
		[ProtoMember(2, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
		public int instanceId
		{
			get { return _instanceId; }
			set { _instanceId = value; }
		}
		private int _instanceGroupId;
		[ProtoMember(3, IsRequired = true, Name = @"instanceGroupId", DataFormat = DataFormat.TwosComplement)]
		public int instanceGroupId
		{
			get { return _instanceGroupId; }
			set { _instanceGroupId = value; }
		}
		private int _recordType;
		[ProtoMember(4, IsRequired = true, Name = @"recordType", DataFormat = DataFormat.TwosComplement)]
		public int recordType
		{
			get { return _recordType; }
			set { _recordType = value; }
		}
		private string _leaderName;
		[ProtoMember(5, IsRequired = true, Name = @"leaderName", DataFormat = DataFormat.Default)]
		public string leaderName
		{
			get { return _leaderName; }
			set { _leaderName = value; }
		}
		/// <summary>
		/// Set to an empty string at construction, so the getter returns empty rather than null
		/// when the field is absent from the input.
		/// </summary>
		private string _leaderUnionName = "";
		[ProtoMember(6, IsRequired = false, Name = @"leaderUnionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string leaderUnionName
		{
			get { return _leaderUnionName; }
			set { _leaderUnionName = value; }
		}
		private string _recordTime = "";
		[ProtoMember(7, IsRequired = false, Name = @"recordTime", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string recordTime
		{
			get { return _recordTime; }
			set { _recordTime = value; }
		}
		/// <summary>
		/// Written as a varint only when it is non-zero.
		/// </summary>
		private int _useTime = default(int);
		[ProtoMember(8, IsRequired = false, Name = @"useTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int useTime
		{
			get { return _useTime; }
			set { _useTime = value; }
		}
		private string _bossName = "";
		[ProtoMember(9, IsRequired = false, Name = @"bossName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string bossName
		{
			get { return _bossName; }
			set { _bossName = value; }
		}
		/// <summary>
		/// Each name becomes its own tag-10 entry; the list keeps names in read order and may be
		/// empty.
		/// </summary>
		private readonly List<string> _memberName = new List<string>();
		[ProtoMember(10, Name = @"memberName", DataFormat = DataFormat.Default)]
		public List<string> memberName
		{
			get { return _memberName; }
		}
		
		/// <summary>
		/// Required, so it is written even when zero, unlike the optional integers above.
		/// </summary>
		private int _leaderSex;
		[ProtoMember(11, IsRequired = true, Name = @"leaderSex", DataFormat = DataFormat.TwosComplement)]
		public int leaderSex
		{
			get { return _leaderSex; }
			set { _leaderSex = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
