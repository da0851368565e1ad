using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SmashEggRewardInfo")]
    public partial class SmashEggRewardInfo : IExtensible
    {
        public SmashEggRewardInfo() { }

        private string _eggDes = "";
        [ProtoMember(1, IsRequired = true, Name = @"eggDes", DataFormat = DataFormat.Default)]
        public string eggDes
        {
            get { return _eggDes; }
            set { _eggDes = value; }
        }
        private string _rewardList = "";
        [ProtoMember(2, IsRequired = true, Name = @"rewardList", DataFormat = DataFormat.Default)]
        public string rewardList
        {
            get { return _rewardList; }
            set { _rewardList = value; }
        }
        private string _showModel = "";
        [ProtoMember(3, IsRequired = true, Name = @"showModel", DataFormat = DataFormat.Default)]
        public string showModel
        {
            get { return _showModel; }
            set { _showModel = value; }
        }
        private string _eggExplodeEffectId = "";
        [ProtoMember(4, IsRequired = true, Name = @"eggExplodeEffectId", DataFormat = DataFormat.Default)]
        public string eggExplodeEffectId
        {
            get { return _eggExplodeEffectId; }
            set { _eggExplodeEffectId = value; }
        }
        private string _smashEggEffectId = "";
        [ProtoMember(5, IsRequired = true, Name = @"smashEggEffectId", DataFormat = DataFormat.Default)]
        public string smashEggEffectId
        {
            get { return _smashEggEffectId; }
            set { _smashEggEffectId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
