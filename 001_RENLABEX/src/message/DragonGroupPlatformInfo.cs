using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"DragonGroupPlatformInfo")]
    public partial class DragonGroupPlatformInfo : IExtensible
    {
        public DragonGroupPlatformInfo() { }

        private readonly List<DragonGroupInfo> _inviteFriendList = new List<DragonGroupInfo>();
        [ProtoMember(1, Name = @"inviteFriendList", DataFormat = DataFormat.Default)]
        public List<DragonGroupInfo> inviteFriendList
        {
            get { return _inviteFriendList; }
        }
        private readonly List<DragonGroupInfo> _inviteUnionList = new List<DragonGroupInfo>();
        [ProtoMember(2, Name = @"inviteUnionList", DataFormat = DataFormat.Default)]
        public List<DragonGroupInfo> inviteUnionList
        {
            get { return _inviteUnionList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
