/*
 * Reports a skillId and armId as required varint fields 1 and 2, both written even at zero.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SSkillArmsOpenMsg377")]
    public partial class SSkillArmsOpenMsg377 : IExtensible
    {
        public SSkillArmsOpenMsg377() {}
        
        private int _skillId;
        [ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        /// <summary>
        /// CSkillUseArmMsg378 uses the same tags 1 and 2 for skillId and armId, so those two values
        /// keep their numbers across both types.
        /// </summary>
        private int _armId;
        [ProtoMember(2, IsRequired = true, Name=@"armId", DataFormat = DataFormat.TwosComplement)]
        public int armId
        {
            get { return _armId; }
            set { _armId = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
