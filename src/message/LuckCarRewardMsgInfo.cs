/*
 * Protobuf-net contract of three required ints followed by a repeated list of nested
 * RewarderMsgInfo messages. Each list entry is written as its own length-prefixed tag-4 record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LuckCarRewardMsgInfo")]
    public partial class LuckCarRewardMsgInfo : IExtensible
    {
        public LuckCarRewardMsgInfo() { }

        private int _index;
        /// <summary>
        /// The required ints are written even when 0. The class does not tie index, num or reward
        /// to the list contents.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _num;
        [ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        private int _reward;
        [ProtoMember(3, IsRequired = true, Name = @"reward", DataFormat = DataFormat.TwosComplement)]
        public int reward
        {
            get { return _reward; }
            set { _reward = value; }
        }
        /// <summary>
        /// The list is created once with no setter, so it is never null. Deserializing appends one
        /// entry per tag-4 record, and an empty list writes no tag 4 at all.
        /// </summary>
        private readonly List<RewarderMsgInfo> _infos = new List<RewarderMsgInfo>();
        [ProtoMember(4, Name = @"infos", DataFormat = DataFormat.Default)]
        public List<RewarderMsgInfo> infos
        {
            get { return _infos; }
        }

        /// <summary>
        /// Lazily created only when requested with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
