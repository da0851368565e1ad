/*
 * Carries required skillId and hexagramId plus an optional planId, as protobuf fields 1 to 3.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CSkillHexagramsUseMsg380")]
    public partial class CSkillHexagramsUseMsg380 : IExtensible
    {
        public CSkillHexagramsUseMsg380() {}
        
        private int _skillId;
        [ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        private int _hexagramId;
        [ProtoMember(2, IsRequired = true, Name=@"hexagramId", DataFormat = DataFormat.TwosComplement)]
        public int hexagramId
        {
            get { return _hexagramId; }
            set { _hexagramId = value; }
        }
        
        /// <summary>
        /// planId is skipped on write when it equals 0 and reads back as 0 when missing, so a
        /// planId of 0 cannot be told apart from an omitted one. For example, skill 5, hexagram 2,
        /// plan 0 encodes only tags 1 and 2.
        /// </summary>
        private int _planId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"planId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int planId
        {
            get { return _planId; }
            set { _planId = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
