using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"TreasureHuntRewardInfo")]
    public partial class TreasureHuntRewardInfo : IExtensible
    {
        public TreasureHuntRewardInfo() { }

        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _typeTxtId;
        [ProtoMember(2, IsRequired = true, Name = @"typeTxtId", DataFormat = DataFormat.TwosComplement)]
        public int typeTxtId
        {
            get { return _typeTxtId; }
            set { _typeTxtId = value; }
        }
        private readonly List<ItemInfo> _huntItems = new List<ItemInfo>();
        [ProtoMember(3, Name = @"huntItems", DataFormat = DataFormat.Default)]
        public List<ItemInfo> huntItems
        {
            get { return _huntItems; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
