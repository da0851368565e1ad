/*
 * Has no fields of its own, so protobuf-net writes an empty payload for it apart from any unknown
 * fields kept from a previous read.
 */
using System;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CPrivateChatPersonMsg341")]
	public class CPrivateChatPersonMsg341 : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		public CPrivateChatPersonMsg341()
		{
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
