/*
 * A protobuf-net contract with no fields, so its encoded body is zero bytes. The extension object
 * keeps any unknown fields that are read.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="CReqGrowthCardMainMsg2058")]
	public class CReqGrowthCardMainMsg2058 : IExtensible
	{
		private IExtension extensionObject;

		public CReqGrowthCardMainMsg2058(){}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
