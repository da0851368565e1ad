using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SkillHexagramsInfo")]
    public partial class SkillHexagramsInfo : IExtensible
    {
        public SkillHexagramsInfo() { }

        private int _skillId;
        [ProtoMember(1, IsRequired = true, Name = @"skillId", DataFormat = DataFormat.TwosComplement)]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        private int _hexagramsId;
        [ProtoMember(2, IsRequired = true, Name = @"hexagramsId", DataFormat = DataFormat.TwosComplement)]
        public int hexagramsId
        {
            get { return _hexagramsId; }
            set { _hexagramsId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
