/*
 * A protobuf-net contract with no fields, so its body serializes to zero bytes. Any fields
 * received are kept only in the extension object.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="CIsConfirmedEnchant2060")]
	public class CIsConfirmedEnchant2060 : IExtensible
	{
		private IExtension extensionObject;

		public CIsConfirmedEnchant2060(){}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
