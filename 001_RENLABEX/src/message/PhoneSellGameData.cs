using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"PhoneSellGameData")]
    public partial class PhoneSellGameData : IExtensible
    {
        public PhoneSellGameData() { }

        private int _rechargeId;
        [ProtoMember(1, IsRequired = true, Name = @"rechargeId", DataFormat = DataFormat.TwosComplement)]
        public int rechargeId
        {
            get { return _rechargeId; }
            set { _rechargeId = value; }
        }
        private int _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _content = "";
        [ProtoMember(3, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private string _show = "";
        [ProtoMember(4, IsRequired = true, Name = @"show", DataFormat = DataFormat.Default)]
        public string show
        {
            get { return _show; }
            set { _show = value; }
        }
        private string _originalPrice = "";
        [ProtoMember(5, IsRequired = true, Name = @"originalPrice", DataFormat = DataFormat.Default)]
        public string originalPrice
        {
            get { return _originalPrice; }
            set { _originalPrice = value; }
        }
        private string _actualPrice = "";
        [ProtoMember(6, IsRequired = true, Name = @"actualPrice", DataFormat = DataFormat.Default)]
        public string actualPrice
        {
            get { return _actualPrice; }
            set { _actualPrice = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
