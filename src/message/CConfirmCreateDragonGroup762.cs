/*
 * Declares a protobuf-net message with no members of its own; it serializes to zero bytes unless
 * extensionObject holds unrecognized fields captured during a read.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CConfirmCreateDragonGroup762")]
    public class CConfirmCreateDragonGroup762 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
