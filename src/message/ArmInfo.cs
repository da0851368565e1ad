/*
 * Declares a protobuf-net contract for one arm entry, used as an element of the armdata list in
 * SkillUpdateInfo. Two fields are always written and a third is optional. Unknown fields read from
 * the wire are kept in the extension object, so they are carried along when the instance is
 * written again.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ArmInfo")]
    public class ArmInfo : pb::IExtensible {
        private int _armId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"armId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int armId {
            get { return _armId; }
            set { _armId = value; }
        }

        private bool _isOpen;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isOpen {
            get { return _isOpen; }
            set { _isOpen = value; }
        }

        private int _armItemId;
        /// <summary>
        /// Optional with DefaultValue(0), so protobuf-net skips writing it while it is 0. A
        /// receiver cannot tell an explicit 0 from an absent field 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"armItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
        public int armItemId {
            get { return _armItemId; }
            set { _armItemId = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
