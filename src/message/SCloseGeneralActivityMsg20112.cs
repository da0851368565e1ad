/*
 * Declares no fields, so protobuf-net writes it as zero bytes unless the extension object holds
 * unknown fields kept from an earlier read.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SCloseGeneralActivityMsg20112")]
        public class SCloseGeneralActivityMsg20112 : IExtensible
        {
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
