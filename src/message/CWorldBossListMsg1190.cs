/*
 * Protobuf contract that declares no fields and encodes as an empty body. The extension object
 * keeps any unexpected fields found while reading.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CWorldBossListMsg1190")]
    public class CWorldBossListMsg1190 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
