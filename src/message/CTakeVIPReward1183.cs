/*
 * Protobuf contract with no declared fields. An instance serializes to nothing unless unknown
 * fields were captured into the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CTakeVIPReward1183")]
    public class CTakeVIPReward1183 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
