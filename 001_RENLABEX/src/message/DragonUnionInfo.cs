using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"DragonUnionInfo")]
    public partial class DragonUnionInfo : IExtensible
    {
        public DragonUnionInfo() { }

        private int _unionId;
        [ProtoMember(1, IsRequired = true, Name = @"unionId", DataFormat = DataFormat.TwosComplement)]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }
        private string _unionName = "";
        [ProtoMember(2, IsRequired = true, Name = @"unionName", DataFormat = DataFormat.Default)]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }
        private int _unionLevel;
        [ProtoMember(3, IsRequired = true, Name = @"unionLevel", DataFormat = DataFormat.TwosComplement)]
        public int unionLevel
        {
            get { return _unionLevel; }
            set { _unionLevel = value; }
        }
        private int _unionNum;
        [ProtoMember(4, IsRequired = true, Name = @"unionNum", DataFormat = DataFormat.TwosComplement)]
        public int unionNum
        {
            get { return _unionNum; }
            set { _unionNum = value; }
        }
        private int _unionPower;
        [ProtoMember(5, IsRequired = true, Name = @"unionPower", DataFormat = DataFormat.TwosComplement)]
        public int unionPower
        {
            get { return _unionPower; }
            set { _unionPower = value; }
        }
        private string _unionLeaderName = "";
        [ProtoMember(6, IsRequired = true, Name = @"unionLeaderName", DataFormat = DataFormat.Default)]
        public string unionLeaderName
        {
            get { return _unionLeaderName; }
            set { _unionLeaderName = value; }
        }
        private int _iconId;
        [ProtoMember(7, IsRequired = true, Name = @"iconId", DataFormat = DataFormat.TwosComplement)]
        public int iconId
        {
            get { return _iconId; }
            set { _iconId = value; }
        }
        private int _colorId;
        [ProtoMember(8, IsRequired = true, Name = @"colorId", DataFormat = DataFormat.TwosComplement)]
        public int colorId
        {
            get { return _colorId; }
            set { _colorId = value; }
        }
        private string _iconMarkName = "";
        [ProtoMember(9, IsRequired = true, Name = @"iconMarkName", DataFormat = DataFormat.Default)]
        public string iconMarkName
        {
            get { return _iconMarkName; }
            set { _iconMarkName = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
