using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"TreasureHuntItemPosInfo")]
    public partial class TreasureHuntItemPosInfo : IExtensible
    {
        public TreasureHuntItemPosInfo() { }

        private int _postionId;
        [ProtoMember(1, IsRequired = true, Name = @"postionId", DataFormat = DataFormat.TwosComplement)]
        public int postionId
        {
            get { return _postionId; }
            set { _postionId = value; }
        }
        private int _posType;
        [ProtoMember(2, IsRequired = true, Name = @"posType", DataFormat = DataFormat.TwosComplement)]
        public int posType
        {
            get { return _posType; }
            set { _posType = value; }
        }
        private ItemInfo _posItem = null;
        [ProtoMember(3, IsRequired = false, Name = @"posItem", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ItemInfo posItem
        {
            get { return _posItem; }
            set { _posItem = value; }
        }
        private int _posIconId;
        [ProtoMember(4, IsRequired = true, Name = @"posIconId", DataFormat = DataFormat.TwosComplement)]
        public int posIconId
        {
            get { return _posIconId; }
            set { _posIconId = value; }
        }
        private int _posTxtId;
        [ProtoMember(5, IsRequired = true, Name = @"posTxtId", DataFormat = DataFormat.TwosComplement)]
        public int posTxtId
        {
            get { return _posTxtId; }
            set { _posTxtId = value; }
        }
        private int _posselectSpecial;
        [ProtoMember(6, IsRequired = true, Name = @"posselectSpecial", DataFormat = DataFormat.TwosComplement)]
        public int posselectSpecial
        {
            get { return _posselectSpecial; }
            set { _posselectSpecial = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
