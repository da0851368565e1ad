using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SimpleFriendData")]
    public partial class SimpleFriendData : IExtensible
    {
        public SimpleFriendData() { }

        private int _friend;
        [ProtoMember(1, IsRequired = true, Name = @"friend", DataFormat = DataFormat.TwosComplement)]
        public int friend
        {
            get { return _friend; }
            set { _friend = value; }
        }
        private int _favor;
        [ProtoMember(2, IsRequired = true, Name = @"favor", DataFormat = DataFormat.TwosComplement)]
        public int favor
        {
            get { return _favor; }
            set { _favor = value; }
        }
        private long _remainApplyTime;
        [ProtoMember(3, IsRequired = true, Name = @"remainApplyTime", DataFormat = DataFormat.TwosComplement)]
        public long remainApplyTime
        {
            get { return _remainApplyTime; }
            set { _remainApplyTime = value; }
        }
        private long _secretLoveTime;
        [ProtoMember(4, IsRequired = true, Name = @"secretLoveTime", DataFormat = DataFormat.TwosComplement)]
        public long secretLoveTime
        {
            get { return _secretLoveTime; }
            set { _secretLoveTime = value; }
        }
        private long _secretLoveOtherTime;
        [ProtoMember(5, IsRequired = true, Name = @"secretLoveOtherTime", DataFormat = DataFormat.TwosComplement)]
        public long secretLoveOtherTime
        {
            get { return _secretLoveOtherTime; }
            set { _secretLoveOtherTime = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
