/*
 * Describes, as a protobuf-net contract, a move from srcPos to targetPos for the sprite given by
 * spriteId. Every field except actionName is written on every serialization. Speed and height use
 * fixed 4-byte floats, and both positions are nested Vector2Msg messages that start as null.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BEffectMovePosMsg155")]
    public partial class BEffectMovePosMsg155 : global::ProtoBuf.IExtensible
    {
        private int _spriteId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }

        private int _type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Neither position has an initializer, so a message read without tag 3 or tag 4 keeps that
        /// position null.
        /// </summary>
        private Vector2Msg _srcPos;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"srcPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector2Msg srcPos
        {
            get { return _srcPos; }
            set { _srcPos = value; }
        }

        private Vector2Msg _targetPos;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector2Msg targetPos
        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }

        /// <summary>
        /// Required and FixedSize, so speed is written as 4 bytes even when it is 0, for 5 bytes
        /// including the key.
        /// </summary>
        private float _speed;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        private float _height;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"height", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// The only optional field in this class. An empty actionName is omitted, and a message
        /// without tag 7 reads back with the empty string rather than null.
        /// </summary>
        private string _actionName = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"actionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string actionName
        {
            get { return _actionName; }
            set { _actionName = value; }
        }
        /// <summary>
        /// Captures fields with tags other than 1 to 7 while reading, so they survive being written
        /// back.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
