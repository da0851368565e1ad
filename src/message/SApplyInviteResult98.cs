/*
 * Defines a protobuf-net message with a required integer id in field 1, a required bool in field 2
 * and an optional integer in field 3. The two required members are written on every serialize,
 * including a zero id or a false flag. The optional one appears only when non-zero, and unknown
 * fields go to the extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SApplyInviteResult98")]
	public partial class SApplyInviteResult98 : global::ProtoBuf.IExtensible
	{
		
		private int _teamId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamId
		{
			get { return _teamId; }
			set { _teamId = value; }
		}
		
		private bool _success;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		
		/// <summary>
		/// Optional with a default of zero. A zero spriteId is not written, and a missing field 3
		/// reads back as zero, so zero and absent look the same.
		/// </summary>
		private int _spriteId = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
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
