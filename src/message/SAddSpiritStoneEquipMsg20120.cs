/*
 * Wraps one SpiritStoneEquipInfo as a required embedded message under tag 1, plus an optional
 * addType under tag 2, for protobuf-net.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SAddSpiritStoneEquipMsg20120")]
        public class SAddSpiritStoneEquipMsg20120 : IExtensible
        {
                /// <summary>
                /// There is no initializer, so spiritStoneEquip is null on a new instance until it
                /// is assigned.
                /// </summary>
                private message.SpiritStoneEquipInfo _spiritStoneEquip;
                private int _addType = default(int);

                [ProtoMember(1, IsRequired = true, Name = @"spiritStoneEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public message.SpiritStoneEquipInfo spiritStoneEquip
                {
                    get { return _spiritStoneEquip; }
                    set { _spiritStoneEquip = value; }
                }
                /// <summary>
                /// addType is omitted when it is 0 and reads back as 0 when absent, so the receiver
                /// cannot tell 0 from not sent.
                /// </summary>
                [ProtoMember(2, IsRequired = false, Name = @"addType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
                public int addType
                {
                    get { return _addType; }
                    set { _addType = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
