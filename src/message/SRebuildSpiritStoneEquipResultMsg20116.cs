/*
 * Returns equipId, a required rst and an optional SpiritStoneEquipInfo for protobuf-net, using
 * tags 1 to 3.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SRebuildSpiritStoneEquipResultMsg20116")]
        public class SRebuildSpiritStoneEquipResultMsg20116 : IExtensible
        {
                /// <summary>
                /// equipId starts null and is written as a required length-prefixed string.
                /// </summary>
                private string _equipId;
                private bool _rst;
                /// <summary>
                /// Null unless assigned. A null value is omitted from the output, and an instance
                /// read without tag 3 keeps null here, so readers should check it before use.
                /// </summary>
                private message.SpiritStoneEquipInfo _spiritStoneEquip = null;

                [ProtoMember(1, IsRequired = true, Name = @"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string equipId
                {
                    get { return _equipId; }
                    set { _equipId = value; }
                }
                /// <summary>
                /// rst is required, so false is written explicitly rather than left out.
                /// </summary>
                [ProtoMember(2, IsRequired = true, Name = @"rst", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public bool rst
                {
                    get { return _rst; }
                    set { _rst = value; }
                }
                [ProtoMember(3, IsRequired = false, Name = @"spiritStoneEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValue(null)]
                public message.SpiritStoneEquipInfo spiritStoneEquip
                {
                    get { return _spiritStoneEquip; }
                    set { _spiritStoneEquip = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
