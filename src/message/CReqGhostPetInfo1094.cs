/*
 * Declares a protobuf-net message with no fields of its own, so it serializes to zero bytes unless
 * unknown fields were kept in extensionObject.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"CReqGhostPetInfo1094")]
            public class CReqGhostPetInfo1094 : IExtensible
            {
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
