/*
 * Serializes three required int fields with protobuf-net in tag order 1 to 3, and each is written
 * as a plain varint. The serializer drives the properties. The extension object holds unknown
 * incoming fields so they survive re-serialisation.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"CComposeSpiritStoneEquipMsg20117")]
        public class CComposeSpiritStoneEquipMsg20117 : IExtensible
        {
                private int _targetId;
                private int _num;
                private int _specialItemId;

                /// <summary>
                /// IsRequired makes the value be written even when it is 0. Under TwosComplement a
                /// negative value takes ten bytes on the wire.
                /// </summary>
                [ProtoMember(1, IsRequired = true, Name = @"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int targetId
                {
                    get { return _targetId; }
                    set { _targetId = value; }
                }
                [ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int num
                {
                    get { return _num; }
                    set { _num = value; }
                }
                [ProtoMember(3, IsRequired = true, Name = @"specialItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int specialItemId
                {
                    get { return _specialItemId; }
                    set { _specialItemId = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
