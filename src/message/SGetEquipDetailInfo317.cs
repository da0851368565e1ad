/*
 * Declares a protobuf-net contract returning one EquipItemInfo together with an optional role id.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///返回装备基础信息
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SGetEquipDetailInfo317")]
    public class SGetEquipDetailInfo317 : pb::IExtensible {
        private EquipItemInfo _info;
        /// <summary>
        /// Has no initializer, so it is null until it is set or decoded. It is marked required, and
        /// when set the nested EquipItemInfo is written as a length-delimited sub-message under
        /// field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public EquipItemInfo info {
            get { return _info; }
            set { _info = value; }
        }

        private int _roleId;
        /// <summary>
        /// Optional with a default of 0, so 0 is not written and an absent field reads back as 0.
        /// CGetEquipDetailInfo316, by contrast, always writes its viewRoleId.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
        public int roleId {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
