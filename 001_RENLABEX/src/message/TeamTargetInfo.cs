using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"TeamTargetInfo")]
    public partial class TeamTargetInfo : IExtensible
    {
        public TeamTargetInfo() { }

        private int _targetType;
        [ProtoMember(1, IsRequired = true, Name = @"targetType", DataFormat = DataFormat.TwosComplement)]
        public int targetType
        {
            get { return _targetType; }
            set { _targetType = value; }
        }
        private int _targetSubType;
        [ProtoMember(2, IsRequired = true, Name = @"targetSubType", DataFormat = DataFormat.TwosComplement)]
        public int targetSubType
        {
            get { return _targetSubType; }
            set { _targetSubType = value; }
        }
        private TeamInstanceInfo _instanceInfo = null;
        [ProtoMember(3, IsRequired = false, Name = @"instanceInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TeamInstanceInfo instanceInfo
        {
            get { return _instanceInfo; }
            set { _instanceInfo = value; }
        }
        private TeamInvadeInfo _invadeInfo = null;
        [ProtoMember(4, IsRequired = false, Name = @"invadeInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TeamInvadeInfo invadeInfo
        {
            get { return _invadeInfo; }
            set { _invadeInfo = value; }
        }
        private TeamLadderInfo _ladderInfo = null;
        [ProtoMember(5, IsRequired = false, Name = @"ladderInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TeamLadderInfo ladderInfo
        {
            get { return _ladderInfo; }
            set { _ladderInfo = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
