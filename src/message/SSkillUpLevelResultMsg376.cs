/*
 * Reports a required result flag, an optional single SkillUpdateInfo at tag 2 and a repeated list
 * of SkillUpdateInfo at tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SSkillUpLevelResultMsg376")]
    public partial class SSkillUpLevelResultMsg376 : IExtensible
    {
        public SSkillUpLevelResultMsg376() {}
        
        private bool _result;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
  
        /// <summary>
        /// Written only when it differs from the type's default, and kept at that default when tag
        /// 2 is absent from the input.
        /// </summary>
        private SkillUpdateInfo _skilllevelUp = default(SkillUpdateInfo);
        [ProtoMember(2, IsRequired = false, Name=@"skilllevelUp", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(SkillUpdateInfo))]
        public SkillUpdateInfo skilllevelUp
        {
            get { return _skilllevelUp; }
            set { _skilllevelUp = value; }
        }
        
        /// <summary>
        /// Each element goes out as its own length-prefixed tag-3 record. An empty list and a
        /// missing field both read back as an empty list, never null.
        /// </summary>
        private readonly List<SkillUpdateInfo> _skillAutoUp = new List<SkillUpdateInfo>();
        [ProtoMember(3, Name=@"skillAutoUp", DataFormat = DataFormat.Default)]
        public List<SkillUpdateInfo> skillAutoUp
        {
            get { return _skillAutoUp; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
