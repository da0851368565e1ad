/*
 * Declares a protobuf-net contract pairing a sprite id with a Vector2Msg position. Both fields are
 * marked required.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WorldTeamMemberInfo")]
    public class WorldTeamMemberInfo : pb::IExtensible {
        private int _spriteId;
        /// <summary>
        /// Always written, even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId {
            get { return _spriteId; }
            set { _spriteId = value; }
        }

        private Vector2Msg _pos;
        /// <summary>
        /// Here pos is field 2, while TeamMemberPosInfo puts worldId at 2 and pos at 3. Bytes
        /// written for one type would therefore not decode correctly as the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
