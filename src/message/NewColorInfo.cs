/*
 * Carries four required integers, avatarId, type, upColor and downColor, as a protobuf-net
 * contract. Each is written on every serialization, zeros included, and fields not declared here
 * are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"NewColorInfo")]
    public partial class NewColorInfo : IExtensible
    {
        public NewColorInfo() { }

        private int _avatarId;
        [ProtoMember(1, IsRequired = true, Name = @"avatarId", DataFormat = DataFormat.TwosComplement)]
        public int avatarId
        {
            get { return _avatarId; }
            set { _avatarId = value; }
        }
        private int _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Sent as a plain int varint. Values of 2^28 and above need five bytes, and negative
        /// values need ten.
        /// </summary>
        private int _upColor;
        [ProtoMember(3, IsRequired = true, Name = @"upColor", DataFormat = DataFormat.TwosComplement)]
        public int upColor
        {
            get { return _upColor; }
            set { _upColor = value; }
        }
        private int _downColor;
        [ProtoMember(4, IsRequired = true, Name = @"downColor", DataFormat = DataFormat.TwosComplement)]
        public int downColor
        {
            get { return _downColor; }
            set { _downColor = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
