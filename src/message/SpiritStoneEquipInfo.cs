/*
 * Describes one spirit stone equip item for protobuf-net. It is embedded as a length-prefixed
 * message in SAddSpiritStoneEquipMsg20120, SPutOnOffSpiritStoneEquipResultMsg20113,
 * SRebuildSpiritStoneEquipResultMsg20116 and SpiritStonePosInfo. Required members are itemModelId,
 * equipId, modelId, itemType, subType and quality. isBind and equipPower are optional, and
 * baseProps and bufffs are repeated.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SpiritStoneEquipInfo")]
        public class SpiritStoneEquipInfo : IExtensible
        {
                private int _itemModelId;
                private string _equipId;
                private int _modelId;
                /// <summary>
                /// Each EquipItemPropInfo in baseProps is written as its own embedded message under
                /// tag 4. The list is never null, and merging into an existing instance appends.
                /// </summary>
                private readonly List<message.EquipItemPropInfo> _baseProps = new List<message.EquipItemPropInfo>();
                /// <summary>
                /// These optional ints start at 0 and carry DefaultValue(0), so 0 is left out of
                /// the output and reads back as 0 when absent.
                /// </summary>
                private int _isBind = default(int);
                private int _equipPower = default(int);
                private int _itemType;
                private int _subType;
                private int _quality;
                /// <summary>
                /// bufffs holds plain varint ints written unpacked, one tag 12 entry for each
                /// value.
                /// </summary>
                private readonly List<int> _bufffs = new List<int>();

                [ProtoMember(1, IsRequired = true, Name = @"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int itemModelId
                {
                    get { return _itemModelId; }
                    set { _itemModelId = value; }
                }
                /// <summary>
                /// equipId is a string with no initializer, so it is null on a new instance.
                /// </summary>
                [ProtoMember(2, IsRequired = true, Name = @"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string equipId
                {
                    get { return _equipId; }
                    set { _equipId = value; }
                }
                [ProtoMember(3, IsRequired = true, Name = @"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int modelId
                {
                    get { return _modelId; }
                    set { _modelId = value; }
                }
                [ProtoMember(4, Name = @"baseProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public List<message.EquipItemPropInfo> baseProps
                {
                    get { return _baseProps; }
                }
                /// <summary>
                /// Tags jump from 4 to 7. No member here uses 5 or 6, so incoming data under those
                /// numbers is kept in the extension object rather than mapped to a property.
                /// </summary>
                [ProtoMember(7, IsRequired = false, Name = @"isBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
                public int isBind
                {
                    get { return _isBind; }
                    set { _isBind = value; }
                }
                [ProtoMember(8, IsRequired = false, Name = @"equipPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
                public int equipPower
                {
                    get { return _equipPower; }
                    set { _equipPower = value; }
                }
                /// <summary>
                /// itemType, subType and quality are required and always written, even when they
                /// are 0.
                /// </summary>
                [ProtoMember(9, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int itemType
                {
                    get { return _itemType; }
                    set { _itemType = value; }
                }
                [ProtoMember(10, IsRequired = true, Name = @"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int subType
                {
                    get { return _subType; }
                    set { _subType = value; }
                }
                [ProtoMember(11, IsRequired = true, Name = @"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int quality
                {
                    get { return _quality; }
                    set { _quality = value; }
                }
                [ProtoMember(12, Name = @"bufffs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public List<int> bufffs
                {
                    get { return _bufffs; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
