/*
 * Protobuf contract with no fields; it encodes as an empty body, and anything unrecognised on read
 * is kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SCancelAgreePanelMsg1175")]
    public class SCancelAgreePanelMsg1175 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
