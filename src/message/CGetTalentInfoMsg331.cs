/*
 * An empty protobuf-net message with no members of its own, so it serializes to no bytes unless
 * unknown fields were kept from an earlier read.
 */
using System;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CGetTalentInfoMsg331")]
	public class CGetTalentInfoMsg331 : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		public CGetTalentInfoMsg331()
		{
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
