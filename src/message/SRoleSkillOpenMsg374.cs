/*
 * Carries a required SkillUpdateInfo at tag 1 and an optional SkillPositionInfo at tag 2, both as
 * nested messages.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SRoleSkillOpenMsg374")]
    public partial class SRoleSkillOpenMsg374 : IExtensible
    {
        public SRoleSkillOpenMsg374() {}
        
        private SkillUpdateInfo _skillopen;
        [ProtoMember(1, IsRequired = true, Name=@"skillopen", DataFormat = DataFormat.Default)]
        public SkillUpdateInfo skillopen
        {
            get { return _skillopen; }
            set { _skillopen = value; }
        }
  
        /// <summary>
        /// Starts at the type's default and, as the DefaultValue attribute marks, is written only
        /// when it differs from that default. A reader that finds no tag 2 keeps the default.
        /// </summary>
        private SkillPositionInfo _skillPositionInfo = default(SkillPositionInfo);
        [ProtoMember(2, IsRequired = false, Name=@"skillPositionInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(SkillPositionInfo))]
        public SkillPositionInfo skillPositionInfo
        {
            get { return _skillPositionInfo; }
            set { _skillPositionInfo = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
