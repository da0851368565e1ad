using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"UnionSeasonRewardInfo")]
    public partial class UnionSeasonRewardInfo : IExtensible
    {
        public UnionSeasonRewardInfo() { }

        private int _rewardIndex;
        [ProtoMember(1, IsRequired = true, Name = @"rewardIndex", DataFormat = DataFormat.TwosComplement)]
        public int rewardIndex
        {
            get { return _rewardIndex; }
            set { _rewardIndex = value; }
        }
        private int _rewardType;
        [ProtoMember(2, IsRequired = true, Name = @"rewardType", DataFormat = DataFormat.TwosComplement)]
        public int rewardType
        {
            get { return _rewardType; }
            set { _rewardType = value; }
        }
        private int _rewardState;
        [ProtoMember(3, IsRequired = true, Name = @"rewardState", DataFormat = DataFormat.TwosComplement)]
        public int rewardState
        {
            get { return _rewardState; }
            set { _rewardState = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
