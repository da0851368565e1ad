/*
 * Sends two required ints, spriteId and currWingId, as varints under tags 1 and 2 of a
 * protobuf-net contract. Fields read under other tags are held so they can be written again.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BSpriteAvatarWingMsg163")]
    public partial class BSpriteAvatarWingMsg163 : global::ProtoBuf.IExtensible
    {
        private int _spriteId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }

        /// <summary>
        /// Required, so a value of 0 is still written. Under TwosComplement a negative value takes
        /// the full 10-byte varint.
        /// </summary>
        private int _currWingId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"currWingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currWingId
        {
            get { return _currWingId; }
            set { _currWingId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
