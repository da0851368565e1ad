/*
 * Carries a required skillId and an optional isAuto flag as protobuf fields 1 and 2.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CRoleSkillUpLevelMsg375")]
    public partial class CRoleSkillUpLevelMsg375 : IExtensible
    {
        public CRoleSkillUpLevelMsg375() {}
        
        private int _skillId;
        [ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
  
        /// <summary>
        /// Optional with default false: protobuf-net omits the field when it is false. A reader
        /// that finds no tag 2 leaves isAuto false, so false and absent look the same.
        /// </summary>
        private bool _isAuto = default(bool);
        [ProtoMember(2, IsRequired = false, Name=@"isAuto", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isAuto
        {
            get { return _isAuto; }
            set { _isAuto = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
