/*
 * Links a sprite id with a nested Avatar message under tags 1 and 2 of a protobuf-net contract.
 * Any other tags read from the wire are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BSpriteAvatarMsg162")]
    public partial class BSpriteAvatarMsg162 : global::ProtoBuf.IExtensible
    {
        private int _spriteId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }

        /// <summary>
        /// Has no initializer, so avatar is null on a new instance and is filled only when it is
        /// set or when tag 2 is read.
        /// </summary>
        private Avatar _avatar;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Avatar avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
