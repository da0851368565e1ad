/*
 * Defines a protobuf-net message that declares no fields. Its wire form is empty apart from
 * unknown fields preserved in the extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CClearInviteApplyMsg100")]
	public partial class CClearInviteApplyMsg100 : global::ProtoBuf.IExtensible
	{
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
