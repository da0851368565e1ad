/*
 * Describes one position for protobuf-net with a required posId, an optional SpiritStoneEquipInfo
 * and a required isOpen int. Both SRepSpiritStoneInfoMsg20114 and SpiritStoneInfo hold lists of
 * these.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SpiritStonePosInfo")]
        public class SpiritStonePosInfo : IExtensible
        {
                private int _posId;
                /// <summary>
                /// Null unless set. When it is null, tag 2 is omitted, so a position can be sent
                /// with no equip, and readers get null back.
                /// </summary>
                private message.SpiritStoneEquipInfo _spiritStoneEquip = null;
                /// <summary>
                /// isOpen is a required int, not a bool, so any int value round-trips unchanged and
                /// 0 is still written.
                /// </summary>
                private int _isOpen;

                [ProtoMember(1, IsRequired = true, Name = @"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int posId
                {
                    get { return _posId; }
                    set { _posId = value; }
                }
                [ProtoMember(2, IsRequired = false, Name = @"spiritStoneEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValue(null)]
                public message.SpiritStoneEquipInfo spiritStoneEquip
                {
                    get { return _spiritStoneEquip; }
                    set { _spiritStoneEquip = value; }
                }
                [ProtoMember(3, IsRequired = true, Name = @"isOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int isOpen
                {
                    get { return _isOpen; }
                    set { _isOpen = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
