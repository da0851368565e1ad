/*
 * Declares a protobuf-net contract that is just a list of TeamMemberPosInfo entries, written one
 * per element under field 1.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///队员坐标数据
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"STeamMembersPosMsg315")]
    public class STeamMembersPosMsg315 : pb::IExtensible {
        /// <summary>
        /// Exposed without a setter, so callers fill it through Add. Decoding appends to the same
        /// list, so an empty message yields an empty list.
        /// </summary>
        private readonly scg::List<TeamMemberPosInfo> _infos = new scg::List<TeamMemberPosInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public scg::List<TeamMemberPosInfo> infos {
            get { return _infos; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
