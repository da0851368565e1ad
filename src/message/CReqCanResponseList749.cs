/*
 * An empty protobuf-net message: it has no fields of its own, only the extensionObject store that
 * preserves unrecognized fields across a read and a re-write.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CReqCanResponseList749")]
    public class CReqCanResponseList749 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
