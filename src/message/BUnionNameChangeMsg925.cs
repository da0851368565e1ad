/*
 * Carries a role id and a name as a protobuf-net contract with two required fields under tags 1
 * and 2. Both are always written, and any unknown fields met while reading are kept in the
 * extension store so they can be written back.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"BUnionNameChangeMsg925")]
	public partial class BUnionNameChangeMsg925 : IExtensible
	{
		public BUnionNameChangeMsg925() {}
		
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private string _name;
		[ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
