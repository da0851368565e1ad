using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"ChapterDataInfo")]
    public partial class ChapterDataInfo : IExtensible
    {
        public ChapterDataInfo() { }

        private readonly List<ChapterRewardInfo> _rewardInfo = new List<ChapterRewardInfo>();
        [ProtoMember(1, Name = @"rewardInfo", DataFormat = DataFormat.Default)]
        public List<ChapterRewardInfo> rewardInfo
        {
            get { return _rewardInfo; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
