using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CeleRankRoleInfo")]
    public partial class CeleRankRoleInfo : IExtensible
    {
        public CeleRankRoleInfo() { }

        private int _sort;
        [ProtoMember(1, IsRequired = true, Name = @"sort", DataFormat = DataFormat.TwosComplement)]
        public int sort
        {
            get { return _sort; }
            set { _sort = value; }
        }
        private string _roleName = "";
        [ProtoMember(2, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        private string _serverName = "";
        [ProtoMember(3, IsRequired = true, Name = @"serverName", DataFormat = DataFormat.Default)]
        public string serverName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }
        private int _money;
        [ProtoMember(4, IsRequired = true, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
