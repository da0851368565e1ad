/*
 * Serializes equipId, a list of cost item ids and posId for protobuf-net. Tags follow the
 * attributes, not declaration order. posId is declared after the list, but it is tag 3 and is
 * written last.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"CRebuildSpiritStoneEquipMsg20115")]
        public class CRebuildSpiritStoneEquipMsg20115 : IExtensible
        {
                private string _equipId;
                /// <summary>
                /// This is a read-only list and is never null. Each id is its own tag 2 entry, an
                /// empty list writes none, and merging appends to items already present.
                /// </summary>
                private readonly List<string> _costItemIds = new List<string>();

                /// <summary>
                /// A required string written length-prefixed. It has no initializer, so a new
                /// instance holds null until it is set.
                /// </summary>
                [ProtoMember(1, IsRequired = true, Name = @"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string equipId
                {
                    get { return _equipId; }
                    set { _equipId = value; }
                }
                [ProtoMember(2, Name = @"costItemIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public List<string> costItemIds
                {
                    get { return _costItemIds; }
                }
                private int _posId;

                [ProtoMember(3, IsRequired = true, Name = @"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int posId
                {
                    get { return _posId; }
                    set { _posId = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
