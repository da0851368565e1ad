/*
 * Protobuf contract with no declared members. It serializes to an empty body unless extension data
 * was captured on a previous read.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"STrialAwardBoxAriseMsg1196")]
    public class STrialAwardBoxAriseMsg1196 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
