/*
 * Describes two protobuf-net contracts: a message with an operation type and an optional role id,
 * and a result message holding a result code plus two repeated lists of per-role outcomes and
 * member summaries. Each list is created once and exposed only through a getter, so
 * deserialisation and callers fill it in place rather than replace it.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"CAgreeSomeJoinSworn937")]
	public partial class CAgreeSomeJoinSworn937 : IExtensible
	{
		public CAgreeSomeJoinSworn937() {}
		
		private int _operateType;
		[ProtoMember(1, IsRequired = true, Name = @"operateType", DataFormat = DataFormat.TwosComplement)]
		public int operateType
		{
			get { return _operateType; }
			set { _operateType = value; }
		}
		/// <summary>
		/// Optional with a default of zero: a value of 0 is not written, so a reader sees 0 whether
		/// it was set to zero or never set.
		/// </summary>
		private int _roleId = default(int);
		[ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable]
	[ProtoContract(Name = @"SAgreeSomeJoinSwornResult938")]
	public partial class SAgreeSomeJoinSwornResult938 : IExtensible
	{
		public SAgreeSomeJoinSwornResult938() {}
		
		private int _resultCode;
		[ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
		/// <summary>
		/// Repeated field under tag 2; an empty list writes nothing, and reading appends one entry
		/// per element found.
		/// </summary>
		private readonly List<OperateSomeResult> _operResult = new List<OperateSomeResult>();
		[ProtoMember(2, Name = @"operResult", DataFormat = DataFormat.Default)]
		public List<OperateSomeResult> operResult
		{
			get { return _operResult; }
		}
		
		private readonly List<SwornMemberSimpleInfo> _swornMemInfo = new List<SwornMemberSimpleInfo>();
		[ProtoMember(3, Name = @"swornMemInfo", DataFormat = DataFormat.Default)]
		public List<SwornMemberSimpleInfo> swornMemInfo
		{
			get { return _swornMemInfo; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
