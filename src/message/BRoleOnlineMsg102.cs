/*
 * Holds one required integer id as field 1, always serialized as a varint. Extra unknown fields
 * survive a read and write through the extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BRoleOnlineMsg102")]
	public partial class BRoleOnlineMsg102 : global::ProtoBuf.IExtensible
	{
		
		private int _spriteId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
