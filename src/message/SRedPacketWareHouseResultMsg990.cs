/*
 * Defines a protobuf-net message whose only member is a repeated list of SysRedPacketInfo at tag
 * 1, plus the extension store for unknown fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SRedPacketWareHouseResultMsg990")]
    public class SRedPacketWareHouseResultMsg990 : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Created once and never replaced; readers append each tag-1 element, so callers change
        /// the contents through the getter.
        /// </summary>
        private readonly List<SysRedPacketInfo> _sysRedPacketInfo = new List<SysRedPacketInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"sysRedPacketInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<SysRedPacketInfo> sysRedPacketInfo {
            get { return _sysRedPacketInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
