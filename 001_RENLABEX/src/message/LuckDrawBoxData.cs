using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LuckDrawBoxData")]
    public partial class LuckDrawBoxData : IExtensible
    {
        public LuckDrawBoxData() { }

        private int _box;
        [ProtoMember(1, IsRequired = true, Name = @"box", DataFormat = DataFormat.TwosComplement)]
        public int box
        {
            get { return _box; }
            set { _box = value; }
        }
        private string _reward = "";
        [ProtoMember(2, IsRequired = true, Name = @"reward", DataFormat = DataFormat.Default)]
        public string reward
        {
            get { return _reward; }
            set { _reward = value; }
        }
        private int _trigger;
        [ProtoMember(3, IsRequired = true, Name = @"trigger", DataFormat = DataFormat.TwosComplement)]
        public int trigger
        {
            get { return _trigger; }
            set { _trigger = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
