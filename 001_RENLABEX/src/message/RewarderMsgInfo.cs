using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"RewarderMsgInfo")]
    public partial class RewarderMsgInfo : IExtensible
    {
        public RewarderMsgInfo() { }

        private int _index;
        [ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _roleId;
        [ProtoMember(2, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private string _roleName = "";
        [ProtoMember(3, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        private int _serverId;
        [ProtoMember(4, IsRequired = true, Name = @"serverId", DataFormat = DataFormat.TwosComplement)]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        private string _serverName = "";
        [ProtoMember(5, IsRequired = true, Name = @"serverName", DataFormat = DataFormat.Default)]
        public string serverName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }
        private bool _isGet;
        [ProtoMember(6, IsRequired = true, Name = @"isGet", DataFormat = DataFormat.Default)]
        public bool isGet
        {
            get { return _isGet; }
            set { _isGet = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
