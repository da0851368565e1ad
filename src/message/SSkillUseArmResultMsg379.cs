/*
 * Reports a required result flag plus optional skillId, armId and armItemId at tags 2 to 4. These
 * mirror the three ints of CSkillUseArmMsg378, with each tag shifted up by one.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SSkillUseArmResultMsg379")]
    public partial class SSkillUseArmResultMsg379 : IExtensible
    {
        public SSkillUseArmResultMsg379() {}
        
        /// <summary>
        /// Required, so result is written as a one-byte varint even when false.
        /// </summary>
        private bool _result;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
  
        /// <summary>
        /// Each optional int is omitted when 0 and reads back as 0 when missing. With result true,
        /// skillId 3, armId 0 and armItemId 8, only tags 1, 2 and 4 reach the wire.
        /// </summary>
        private int _skillId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        private int _armId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"armId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int armId
        {
            get { return _armId; }
            set { _armId = value; }
        }
        private int _armItemId = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"armItemId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int armItemId
        {
            get { return _armItemId; }
            set { _armItemId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
