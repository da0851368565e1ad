using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"EggStaticInfo")]
    public partial class EggStaticInfo : IExtensible
    {
        public EggStaticInfo() { }

        private int _eggType;
        [ProtoMember(1, IsRequired = true, Name = @"eggType", DataFormat = DataFormat.TwosComplement)]
        public int eggType
        {
            get { return _eggType; }
            set { _eggType = value; }
        }
        private int _consumeNum;
        [ProtoMember(2, IsRequired = true, Name = @"consumeNum", DataFormat = DataFormat.TwosComplement)]
        public int consumeNum
        {
            get { return _consumeNum; }
            set { _consumeNum = value; }
        }
        private string _eggExplodeEffectId = "";
        [ProtoMember(3, IsRequired = true, Name = @"eggExplodeEffectId", DataFormat = DataFormat.Default)]
        public string eggExplodeEffectId
        {
            get { return _eggExplodeEffectId; }
            set { _eggExplodeEffectId = value; }
        }
        private string _smashEggEffectId = "";
        [ProtoMember(4, IsRequired = true, Name = @"smashEggEffectId", DataFormat = DataFormat.Default)]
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
