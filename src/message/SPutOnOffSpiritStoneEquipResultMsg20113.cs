/*
 * Returns putType and result as required fields, plus an optional SpiritStoneEquipInfo and an
 * optional posId, for protobuf-net. posId is declared below the other members, but it has tag 4,
 * so it is still written last.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SPutOnOffSpiritStoneEquipResultMsg20113")]
        public class SPutOnOffSpiritStoneEquipResultMsg20113 : IExtensible
        {
                private int _putType;
                private bool _result;
                /// <summary>
                /// Null by default and marked DefaultValue(null). When it is null, tag 3 is
                /// omitted, and a receiver that finds no tag 3 sees null, so code that reads it
                /// must allow for null.
                /// </summary>
                private message.SpiritStoneEquipInfo _spiritStoneEquip = null;

                [ProtoMember(1, IsRequired = true, Name = @"putType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int putType
                {
                    get { return _putType; }
                    set { _putType = value; }
                }
                /// <summary>
                /// A required bool, written as 0 or 1 whatever its value.
                /// </summary>
                [ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public bool result
                {
                    get { return _result; }
                    set { _result = value; }
                }
                [ProtoMember(3, IsRequired = false, Name = @"spiritStoneEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValue(null)]
                public message.SpiritStoneEquipInfo spiritStoneEquip
                {
                    get { return _spiritStoneEquip; }
                    set { _spiritStoneEquip = value; }
                }
                /// <summary>
                /// Optional with a default of 0. A posId of 0 is not sent and reads back as 0, so
                /// it cannot be told apart from not sent.
                /// </summary>
                private int _posId = default(int);

                [ProtoMember(4, IsRequired = false, Name = @"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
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
