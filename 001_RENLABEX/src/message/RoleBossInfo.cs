using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"RoleBossInfo")]
    public partial class RoleBossInfo : IExtensible
    {
        public RoleBossInfo() { }

        private int _bossId;
        [ProtoMember(1, IsRequired = true, Name = @"bossId", DataFormat = DataFormat.TwosComplement)]
        public int bossId
        {
            get { return _bossId; }
            set { _bossId = value; }
        }
        private int _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _hp;
        [ProtoMember(3, IsRequired = true, Name = @"hp", DataFormat = DataFormat.TwosComplement)]
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }
        private int _layer;
        [ProtoMember(4, IsRequired = true, Name = @"layer", DataFormat = DataFormat.TwosComplement)]
        public int layer
        {
            get { return _layer; }
            set { _layer = value; }
        }
        private long _lastRefreshTime;
        [ProtoMember(5, IsRequired = true, Name = @"lastRefreshTime", DataFormat = DataFormat.TwosComplement)]
        public long lastRefreshTime
        {
            get { return _lastRefreshTime; }
            set { _lastRefreshTime = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
