/*
 * Protobuf contract with required monsterId (field 1) and worldId (field 2), followed by a
 * repeated list of WorldBossUnionInfo records at field 3. The two integers are always written. The
 * list adds one nested record per element and nothing when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SWorldBossUnionHurtList1188")]
    public class SWorldBossUnionHurtList1188 : IExtensible
    {
        private int _monsterId;

        [ProtoMember(1, IsRequired = true, Name = @"monsterId", DataFormat = DataFormat.TwosComplement)]
        public int monsterId
        {
            get { return _monsterId; }
            set { _monsterId = value; }
        }

        private int _worldId;

        [ProtoMember(2, IsRequired = true, Name = @"worldId", DataFormat = DataFormat.TwosComplement)]
        public int worldId
        {
            get { return _worldId; }
            set { _worldId = value; }
        }

        /// <summary>
        /// Entries are written and read back in list order. Their rank values are not used to sort
        /// them, so the order in this list is whatever the sender built.
        /// </summary>
        private readonly List<WorldBossUnionInfo> _infos = new List<WorldBossUnionInfo>();

        [ProtoMember(3, Name = @"infos", DataFormat = DataFormat.Default)]
        public List<WorldBossUnionInfo> infos
        {
            get { return _infos; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
