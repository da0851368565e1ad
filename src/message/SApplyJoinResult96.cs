/*
 * Defines a protobuf-net message with a required varint id in field 1 and a required bool in field
 * 2. Both are written on every serialize, even when they hold zero or false, and unknown fields
 * are preserved in the extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SApplyJoinResult96")]
	public partial class SApplyJoinResult96 : global::ProtoBuf.IExtensible
	{
		
		private int _spriteId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		
		/// <summary>
		/// Required bool, so a false result still goes onto the wire.
		/// </summary>
		private bool _success;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
