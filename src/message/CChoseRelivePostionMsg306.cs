/*
 * Declares a protobuf-net contract holding a revive choice: a type that is always written and an
 * optional id.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///选择复活点
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CChoseRelivePostionMsg306")]
    public class CChoseRelivePostionMsg306 : pb::IExtensible {
        private int _reliveType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"reliveType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int reliveType {
            get { return _reliveType; }
            set { _reliveType = value; }
        }

        private int _reliveOrganId;
        /// <summary>
        /// With IsRequired false and DefaultValue(0), the value 0 is never written. A reader sees 0
        /// both when it was sent as 0 and when it was left out, so any meaning given to 0 must also
        /// hold for a missing field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reliveOrganId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
        public int reliveOrganId {
            get { return _reliveOrganId; }
            set { _reliveOrganId = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
