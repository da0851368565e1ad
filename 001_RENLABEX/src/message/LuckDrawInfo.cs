using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LuckDrawInfo")]
    public partial class LuckDrawInfo : IExtensible
    {
        public LuckDrawInfo() { }

        private int _freeRemainTime;
        [ProtoMember(1, IsRequired = true, Name = @"freeRemainTime", DataFormat = DataFormat.TwosComplement)]
        public int freeRemainTime
        {
            get { return _freeRemainTime; }
            set { _freeRemainTime = value; }
        }
        private int _luckScore;
        [ProtoMember(2, IsRequired = true, Name = @"luckScore", DataFormat = DataFormat.TwosComplement)]
        public int luckScore
        {
            get { return _luckScore; }
            set { _luckScore = value; }
        }
        private int _rankScore;
        [ProtoMember(3, IsRequired = true, Name = @"rankScore", DataFormat = DataFormat.TwosComplement)]
        public int rankScore
        {
            get { return _rankScore; }
            set { _rankScore = value; }
        }
        private readonly List<int> _rewardReceived = new List<int>();
        [ProtoMember(4, Name = @"rewardReceived", DataFormat = DataFormat.TwosComplement)]
        public List<int> rewardReceived
        {
            get { return _rewardReceived; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
