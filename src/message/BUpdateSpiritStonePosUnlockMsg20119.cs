/*
 * Carries a single required posId through protobuf-net. The attribute on the property gives it tag
 * 1, and the contract serializer reads and writes it. The explicit GetExtensionObject keeps any
 * fields the class does not recognise, so a round trip does not drop them.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"BUpdateSpiritStonePosUnlockMsg20119")]
        public class BUpdateSpiritStonePosUnlockMsg20119 : IExtensible
        {
                private int _posId;

                [ProtoMember(1, IsRequired = true, Name = @"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int posId
                {
                    get { return _posId; }
                    set { _posId = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
