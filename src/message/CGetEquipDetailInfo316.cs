/*
 * Declares a protobuf-net contract pairing an equipment id string with a role id. Both are marked
 * required, so protobuf-net writes them on every serialization. SGetEquipDetailInfo317 declares an
 * EquipItemInfo field and a roleId field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///获取装备基础信息
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetEquipDetailInfo316")]
    public class CGetEquipDetailInfo316 : pb::IExtensible {
        private string _equipId;
        /// <summary>
        /// The field has no initializer, so it is null until it is set or read from the wire. On
        /// the wire it is length-prefixed UTF-8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string equipId {
            get { return _equipId; }
            set { _equipId = value; }
        }

        private int _viewRoleId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"viewRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int viewRoleId {
            get { return _viewRoleId; }
            set { _viewRoleId = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
