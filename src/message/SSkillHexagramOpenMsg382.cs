/*
 * Reports a required bool result plus optional skillId and hexagramId ints at tags 2 and 3.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SSkillHexagramOpenMsg382")]
    public partial class SSkillHexagramOpenMsg382 : IExtensible
    {
        public SSkillHexagramOpenMsg382() {}
        
        /// <summary>
        /// The bool is a one-byte varint, 1 for true and 0 for false. As a required field, it is
        /// written either way.
        /// </summary>
        private bool _result;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
  
        /// <summary>
        /// Optional with default 0: a zero id is left out on write and reads back as 0. A reply
        /// with result false and no ids therefore encodes only tag 1.
        /// </summary>
        private int _skillId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        private int _hexagramId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"hexagramId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hexagramId
        {
            get { return _hexagramId; }
            set { _hexagramId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
