/*
 * Declares a protobuf-net contract placing one NPC model id at a Vector2Msg position. Both fields
 * are marked required.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WorldNPCInfoMsg")]
    public class WorldNPCInfoMsg : pb::IExtensible {
        private int _npcModelId;
        /// <summary>
        /// Written as a plain varint under field 1. That costs one byte for ids 0 to 127, two bytes
        /// up to 16383, and ten bytes for any negative id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"npcModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int npcModelId {
            get { return _npcModelId; }
            set { _npcModelId = value; }
        }

        private Vector2Msg _pos;
        /// <summary>
        /// Has no initializer, so pos is null until it is set or decoded.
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
