using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"PVPHistoryBattleInfo")]
    public partial class PVPHistoryBattleInfo : IExtensible
    {
        public PVPHistoryBattleInfo() { }

        private long _battleTime;
        [ProtoMember(1, IsRequired = true, Name = @"battleTime", DataFormat = DataFormat.TwosComplement)]
        public long battleTime
        {
            get { return _battleTime; }
            set { _battleTime = value; }
        }
        private bool _iswin;
        [ProtoMember(2, IsRequired = true, Name = @"iswin", DataFormat = DataFormat.Default)]
        public bool iswin
        {
            get { return _iswin; }
            set { _iswin = value; }
        }
        private PVPRoleInfo _roleInfo = null;
        [ProtoMember(3, IsRequired = false, Name = @"roleInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PVPRoleInfo roleInfo
        {
            get { return _roleInfo; }
            set { _roleInfo = value; }
        }
        private PVPRoleInfo _targetInfo = null;
        [ProtoMember(4, IsRequired = false, Name = @"targetInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PVPRoleInfo targetInfo
        {
            get { return _targetInfo; }
            set { _targetInfo = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
