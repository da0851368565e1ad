/*
 * Names one spirit stone equip by string id, together with a bagType, for protobuf-net; both are
 * required.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SDelSpiritStoneEquipMsg20121")]
        public class SDelSpiritStoneEquipMsg20121 : IExtensible
        {
                /// <summary>
                /// Starts null. Here the id is a string, unlike the int ids in the compose
                /// messages, and it is written as a length-prefixed UTF-8 string.
                /// </summary>
                private string _spiritStoneEquipId;
                private int _bagType;

                [ProtoMember(1, IsRequired = true, Name = @"spiritStoneEquipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string spiritStoneEquipId
                {
                    get { return _spiritStoneEquipId; }
                    set { _spiritStoneEquipId = value; }
                }
                /// <summary>
                /// Required with no default attribute, so 0 is written explicitly. This differs
                /// from the optional bagType in CPutOnOffSpiritStoneEquipMsg20122.
                /// </summary>
                [ProtoMember(2, IsRequired = true, Name = @"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int bagType
                {
                    get { return _bagType; }
                    set { _bagType = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
