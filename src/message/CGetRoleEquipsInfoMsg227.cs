/*
 * Defines a protobuf-net contract holding one required int, roleId, under tag 1, which is written
 * even when it is 0. The extension object keeps any fields read under other tags.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetRoleEquipsInfoMsg227")]
    public partial class CGetRoleEquipsInfoMsg227 : global::ProtoBuf.IExtensible
    {
        public CGetRoleEquipsInfoMsg227() {}
        
        /// <summary>
        /// For example, with roleId 5 the encoded message is two bytes: the one-byte key for tag 1,
        /// then the varint 5.
        /// </summary>
        private int _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
