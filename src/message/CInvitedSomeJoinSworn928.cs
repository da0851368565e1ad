/*
 * Describes three protobuf-net contracts: a message with an operation type and an optional role
 * id, a result message with a top-level result code and a repeated list, and the list element
 * pairing a role id with its own result code. The result type therefore carries one top-level code
 * plus one code per role id through its elements.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"CInvitedSomeJoinSworn928")]
	public partial class CInvitedSomeJoinSworn928 : IExtensible
	{
		public CInvitedSomeJoinSworn928() {}
		
		/// <summary>
		/// Required and written as a varint; negative values take ten bytes on the wire.
		/// </summary>
		private int _operateType;
		[ProtoMember(1, IsRequired = true, Name = @"operateType", DataFormat = DataFormat.TwosComplement)]
		public int operateType
		{
			get { return _operateType; }
			set { _operateType = value; }
		}
		/// <summary>
		/// A default of zero is omitted when writing, so 0 and absent look the same to a reader.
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
	[ProtoContract(Name = @"SInvitedSomeJoinSwornResult929")]
	public partial class SInvitedSomeJoinSwornResult929 : IExtensible
	{
		public SInvitedSomeJoinSwornResult929() {}
		
		private int _resultCode;
		[ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
		/// <summary>
		/// Elements are written in list order under tag 2, each as a length-delimited sub-message;
		/// an empty list adds no bytes.
		/// </summary>
		private readonly List<OperateSomeResult> _operResult = new List<OperateSomeResult>();
		[ProtoMember(2, Name = @"operResult", DataFormat = DataFormat.Default)]
		public List<OperateSomeResult> operResult
		{
			get { return _operResult; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable]
	[ProtoContract(Name = @"OperateSomeResult")]
	public partial class OperateSomeResult : IExtensible
	{
		public OperateSomeResult() {}
		
		/// <summary>
		/// Both fields of each element are required, so every element always carries a role id and
		/// a code, even when they are zero.
		/// </summary>
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private int _resultCode;
		[ProtoMember(2, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
