/*
 * Declares a protobuf-net contract for one team member position: a sprite id, a world id and a
 * Vector2Msg, all marked required. It is the element type of STeamMembersPosMsg315.infos. Its
 * numbering differs from WorldTeamMemberInfo, where pos is field 2, so bytes written for one
 * cannot be read as the other.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TeamMemberPosInfo")]
    public class TeamMemberPosInfo : pb::IExtensible {
        private int _spriteId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId {
            get { return _spriteId; }
            set { _spriteId = value; }
        }

        private int _worldId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldId {
            get { return _worldId; }
            set { _worldId = value; }
        }

        private Vector2Msg _pos;
        /// <summary>
        /// Starts as null. When set, it is written as a nested, length-delimited Vector2Msg under
        /// field 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector2Msg pos {
            get { return _pos; }
            set { _pos = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
