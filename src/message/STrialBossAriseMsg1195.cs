/*
 * Protobuf contract carrying one required bossSpriteId at field 1. It is written even when zero,
 * and extra fields from the peer are preserved in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"STrialBossAriseMsg1195")]
    public class STrialBossAriseMsg1195 : IExtensible
    {
        private int _bossSpriteId;

        [ProtoMember(1, IsRequired = true, Name = @"bossSpriteId", DataFormat = DataFormat.TwosComplement)]
        public int bossSpriteId
        {
            get { return _bossSpriteId; }
            set { _bossSpriteId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
