/*
 * Declares a protobuf-net contract that carries one world id, always written as a plain varint
 * even when it is 0.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///请求地图信息
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CRequestWorldSpriteInfoMsg318")]
    public class CRequestWorldSpriteInfoMsg318 : pb::IExtensible {
        private int _worldId;
        /// <summary>
        /// Under TwosComplement a negative id would cost ten bytes. The same worldId name and
        /// format also appear in SDivinationResultMsg313 and TeamMemberPosInfo.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldId {
            get { return _worldId; }
            set { _worldId = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
