/*
 * Defines a protobuf-net message with one required integer, field 1, written as a varint even when
 * it is zero. Unknown fields read alongside it are kept in the extension object and written back
 * on the next serialize.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CEnterInstanceMsg92")]
	public partial class CEnterInstanceMsg92 : global::ProtoBuf.IExtensible
	{
		
		private int _entryOrganId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="entryOrganId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int entryOrganId
		{
			get { return _entryOrganId; }
			set { _entryOrganId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
