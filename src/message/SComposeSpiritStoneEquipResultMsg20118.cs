/*
 * Returns targetId, a required bool rst and a repeated int list, itemIds, through protobuf-net,
 * using tags 1 to 3 in that order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SComposeSpiritStoneEquipResultMsg20118")]
        public class SComposeSpiritStoneEquipResultMsg20118 : IExtensible
        {
                private int _targetId;
                private bool _rst;
                /// <summary>
                /// This is a read-only list and is never null. Each entry is written on its own
                /// under tag 3, so three ids cost three tag-value pairs, and an empty list writes
                /// nothing.
                /// </summary>
                private readonly List<int> _itemIds = new List<int>();

                [ProtoMember(1, IsRequired = true, Name = @"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int targetId
                {
                    get { return _targetId; }
                    set { _targetId = value; }
                }
                /// <summary>
                /// A required bool, written as varint 0 or 1 even when it is false.
                /// </summary>
                [ProtoMember(2, IsRequired = true, Name = @"rst", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public bool rst
                {
                    get { return _rst; }
                    set { _rst = value; }
                }
                /// <summary>
                /// Merging data into an instance that already has items appends to them instead of
                /// replacing them.
                /// </summary>
                [ProtoMember(3, Name = @"itemIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public List<int> itemIds
                {
                    get { return _itemIds; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
