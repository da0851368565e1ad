/*
 * Defines two protobuf-net contracts. GPPositionData pairs a required int currPositionId with a
 * repeated list of KeyValuePair entries, and KeyValuePair holds two required ints. On decode,
 * protobuf-net creates one KeyValuePair for each occurrence of tag 2 and appends it to
 * positionInfo in wire order.
 */
using System;
using System.Collections.Generic;
                        
namespace message
{
        
    /// <summary>
    /// 宠物队列数据，包括当前激活的位置Id
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GPPositionData")]
    public class GPPositionData : global::ProtoBuf.IExtensible
    {
        public GPPositionData() {}
        
        private int _currPositionId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currPositionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currPositionId
        {
            get { return _currPositionId; }
            set { _currPositionId = value; }
        }
        /// <summary>
        /// The list is created once and exposed without a setter, so callers fill it with Add and
        /// protobuf-net appends into it. An empty list writes nothing and decodes back as an empty
        /// list, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.KeyValuePair> _positionInfo = new global::System.Collections.Generic.List<message.KeyValuePair>();
        [global::ProtoBuf.ProtoMember(2, Name=@"positionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.KeyValuePair> positionInfo
        {
            get { return _positionInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// 键值对
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KeyValuePair")]
    public class KeyValuePair : global::ProtoBuf.IExtensible
    {
        public KeyValuePair() {}
        
        /// <summary>
        /// KeyValuePair is a protobuf message of its own, not
        /// System.Collections.Generic.KeyValuePair. Duplicate keys are kept as separate entries,
        /// since nothing here deduplicates them.
        /// </summary>
        private int _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int key
        {
            get { return _key; }
            set { _key = value; }
        }
        private int _value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
