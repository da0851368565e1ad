/*
 * Holds a required int spriteId (field 1) and a required bool isVisible (field 2) in a
 * protobuf-net message.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SUpdateSpriteVisibleStateMsg765")]
    public class SUpdateSpriteVisibleStateMsg765 : IExtensible
    {
        private int _spriteId;
        [ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }
        private bool _isVisible;
        /// <summary>
        /// The bool is a varint of 0 or 1 and, being required, is written even when false. For
        /// example, spriteId 7 with isVisible false encodes as 08 07 10 00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"isVisible", DataFormat = DataFormat.Default)]
        public bool isVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
