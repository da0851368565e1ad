/*
 * A protobuf-net message with no fields; it serializes to an empty body plus whatever unknown
 * fields extensionObject captured.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CUrgeleader759")]
    public class CUrgeleader759 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
