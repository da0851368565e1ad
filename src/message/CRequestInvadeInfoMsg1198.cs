/*
 * Protobuf contract without data members, so its body is empty. Any fields received from a peer
 * are held in the extension object and written back out.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CRequestInvadeInfoMsg1198")]
    public class CRequestInvadeInfoMsg1198 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
