/*
 * Pairs a sprite id with a required bool flag in a protobuf-net contract. Both fields are always
 * written, and unknown tags are kept in the extension object for round trips.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BRoleInOutSafeAreaMsg154")]
    public partial class BRoleInOutSafeAreaMsg154 : global::ProtoBuf.IExtensible
    {
        private int _spriteId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }

        /// <summary>
        /// Encoded as a varint of 0 or 1. Because it is required, a false value still costs 2
        /// bytes: one for the key and one for the value.
        /// </summary>
        private bool _enter;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"enter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool enter
        {
            get { return _enter; }
            set { _enter = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
