/*
 * Protobuf contract with a repeated list of WorldBossInfo entries at field 1 and an optional
 * serverLevel at field 2. The list is read-only and filled in place on read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SWorldBossListMsg1191")]
    public class SWorldBossListMsg1191 : IExtensible
    {
        private readonly List<WorldBossInfo> _info = new List<WorldBossInfo>();

        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<WorldBossInfo> info
        {
            get { return _info; }
        }

        private int _serverLevel = default(int);

        /// <summary>
        /// serverLevel is skipped on write when it is 0 and read back as 0 when absent, so a level
        /// of zero and no level at all look the same to the receiver.
        /// </summary>
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"serverLevel", DataFormat = DataFormat.TwosComplement)]
        public int serverLevel
        {
            get { return _serverLevel; }
            set { _serverLevel = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
