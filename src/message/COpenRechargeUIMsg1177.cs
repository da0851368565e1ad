/*
 * Protobuf contract with no fields of its own. It serializes to zero bytes unless an earlier read
 * stored unknown fields in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"COpenRechargeUIMsg1177")]
    public class COpenRechargeUIMsg1177 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
