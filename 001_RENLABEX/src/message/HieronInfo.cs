using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"HieronInfo")]
    public partial class HieronInfo : IExtensible
    {
        public HieronInfo() { }

        private int _mapId;
        [ProtoMember(1, IsRequired = true, Name = @"mapId", DataFormat = DataFormat.TwosComplement)]
        public int mapId
        {
            get { return _mapId; }
            set { _mapId = value; }
        }
        private int _challengeCount;
        [ProtoMember(2, IsRequired = true, Name = @"challengeCount", DataFormat = DataFormat.TwosComplement)]
        public int challengeCount
        {
            get { return _challengeCount; }
            set { _challengeCount = value; }
        }
        private int _maxCount;
        [ProtoMember(3, IsRequired = true, Name = @"maxCount", DataFormat = DataFormat.TwosComplement)]
        public int maxCount
        {
            get { return _maxCount; }
            set { _maxCount = value; }
        }
        private int _havebuycount;
        [ProtoMember(4, IsRequired = true, Name = @"havebuycount", DataFormat = DataFormat.TwosComplement)]
        public int havebuycount
        {
            get { return _havebuycount; }
            set { _havebuycount = value; }
        }
        private int _hyperchannelTime;
        [ProtoMember(5, IsRequired = true, Name = @"hyperchannelTime", DataFormat = DataFormat.TwosComplement)]
        public int hyperchannelTime
        {
            get { return _hyperchannelTime; }
            set { _hyperchannelTime = value; }
        }
        private readonly List<HieronBossInfo> _boosInfo = new List<HieronBossInfo>();
        [ProtoMember(6, Name = @"boosInfo", DataFormat = DataFormat.Default)]
        public List<HieronBossInfo> boosInfo
        {
            get { return _boosInfo; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
