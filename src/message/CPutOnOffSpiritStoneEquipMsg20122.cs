/*
 * Describes a put request for protobuf-net. putType and posId are required, while equipItemId and
 * bagType are optional and left off the wire when they hold their defaults. The initializers match
 * the DefaultValue attributes, so an instance read from data without those fields sees the same
 * values it would have had if they had been sent.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"CPutOnOffSpiritStoneEquipMsg20122")]
        public class CPutOnOffSpiritStoneEquipMsg20122 : IExtensible
        {
                private int _putType;
                private int _posId;
                /// <summary>
                /// Starts as the empty string, matching DefaultValue(""). Setting it to "" means
                /// tag 3 is not written at all.
                /// </summary>
                private string _equipItemId = "";
                private int _bagType = default(int);

                [ProtoMember(1, IsRequired = true, Name = @"putType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int putType
                {
                    get { return _putType; }
                    set { _putType = value; }
                }
                [ProtoMember(2, IsRequired = true, Name = @"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int posId
                {
                    get { return _posId; }
                    set { _posId = value; }
                }
                [ProtoMember(3, IsRequired = false, Name = @"equipItemId", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValue("")]
                public string equipItemId
                {
                    get { return _equipItemId; }
                    set { _equipItemId = value; }
                }
                /// <summary>
                /// When bagType is 0 it is omitted, and a receiver reading an absent tag 4 gets 0,
                /// so 0 and not sent look the same.
                /// </summary>
                [ProtoMember(4, IsRequired = false, Name = @"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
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
