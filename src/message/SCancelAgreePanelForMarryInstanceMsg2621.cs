/*
 * Protobuf-net message with no fields; an instance conveys nothing beyond its type and any
 * retained unknown fields.
 */
using System;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"SCancelAgreePanelForMarryInstanceMsg2621")]
	public class SCancelAgreePanelForMarryInstanceMsg2621 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


}
