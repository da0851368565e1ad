/*
 * Declares a protobuf-net contract made only of two repeated fields, SkillUpdateInfo entries and
 * SkillPositionInfo entries. No field ties an element of one list to an element of the other.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///技能更新
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SRoleSkillUpdateMsg310")]
    public class SRoleSkillUpdateMsg310 : pb::IExtensible {
        /// <summary>
        /// Both lists are readonly and created with the instance. A message with neither field on
        /// the wire therefore decodes to two empty lists, not nulls.
        /// </summary>
        private readonly scg::List<SkillUpdateInfo> _skills = new scg::List<SkillUpdateInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public scg::List<SkillUpdateInfo> skills {
            get { return _skills; }
        }

        private readonly scg::List<SkillPositionInfo> _skillPositionInfos = new scg::List<SkillPositionInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"skillPositionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public scg::List<SkillPositionInfo> skillPositionInfos {
            get { return _skillPositionInfos; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
