using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"InstanceBoxData")]
    public partial class InstanceBoxData : IExtensible
    {
        public InstanceBoxData() { }

        private int _instanceId;
        [ProtoMember(1, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        public int instanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        private int _state;
        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private int _rewardStatus;
        [ProtoMember(3, IsRequired = true, Name = @"rewardStatus", DataFormat = DataFormat.TwosComplement)]
        public int rewardStatus
        {
            get { return _rewardStatus; }
            set { _rewardStatus = value; }
        }
        private int _surplusTime;
        [ProtoMember(4, IsRequired = true, Name = @"surplusTime", DataFormat = DataFormat.TwosComplement)]
        public int surplusTime
        {
            get { return _surplusTime; }
            set { _surplusTime = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
