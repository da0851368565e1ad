/*
 * Carries three required ints, skillId, armId and armItemId, as protobuf fields 1 to 3. None has a
 * default, so each is written on every serialize.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CSkillUseArmMsg378")]
    public partial class CSkillUseArmMsg378 : IExtensible
    {
        public CSkillUseArmMsg378() {}
        
        private int _skillId;
        [ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        private int _armId;
        [ProtoMember(2, IsRequired = true, Name=@"armId", DataFormat = DataFormat.TwosComplement)]
        public int armId
        {
            get { return _armId; }
            set { _armId = value; }
        }
        /// <summary>
        /// SSkillUseArmResultMsg379 declares the same three ints under tags 2 to 4, because tag 1
        /// there is taken by its result flag.
        /// </summary>
        private int _armItemId;
        [ProtoMember(3, IsRequired = true, Name=@"armItemId", DataFormat = DataFormat.TwosComplement)]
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
