/*
 * Declares a protobuf-net contract for one hexagram entry: a pair of always-written integers. It
 * is used as an element of the hexagrams list in SkillUpdateInfo.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HexagramsInfo")]
    public class HexagramsInfo : pb::IExtensible {
        private int _hexagramId;
        /// <summary>
        /// Field numbers 1 and 2 identify the values on the wire. Swapping them would make peers
        /// read an id as a level.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hexagramId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hexagramId {
            get { return _hexagramId; }
            set { _hexagramId = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level {
            get { return _level; }
            set { _level = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
