/*
 * Describes two protobuf-net contracts: one carrying a single required role id, and a result
 * carrying a required result code with an optional role id. Each ends with an extension store that
 * keeps unknown fields from a read so they can be written back.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"CKickSomeInSworn931")]
	public partial class CKickSomeInSworn931 : IExtensible
	{
		public CKickSomeInSworn931() {}
		
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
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
	[ProtoContract(Name = @"SKickSomeInSwornResult932")]
	public partial class SKickSomeInSwornResult932 : IExtensible
	{
		public SKickSomeInSwornResult932() {}
		
		private int _resultCode;
		[ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
		/// <summary>
		/// Unlike the required role id of the other type, this one is skipped on write when zero,
		/// so a reader gets 0 both when it was zero and when it was absent.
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
	
}
