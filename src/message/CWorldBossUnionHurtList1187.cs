/*
 * Protobuf contract with two required integers, monsterId at field 1 and worldId at field 2. Both
 * are always written as varints.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CWorldBossUnionHurtList1187")]
    public class CWorldBossUnionHurtList1187 : IExtensible
    {
        private int _monsterId;

        [ProtoMember(1, IsRequired = true, Name = @"monsterId", DataFormat = DataFormat.TwosComplement)]
        public int monsterId
        {
            get { return _monsterId; }
            set { _monsterId = value; }
        }

        /// <summary>
        /// Decoding matches worldId by its tag number 2, not by its position in the class, so
        /// changing that number breaks compatibility with peers using the current layout.
        /// </summary>
        private int _worldId;

        [ProtoMember(2, IsRequired = true, Name = @"worldId", DataFormat = DataFormat.TwosComplement)]
        public int worldId
        {
            get { return _worldId; }
            set { _worldId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
