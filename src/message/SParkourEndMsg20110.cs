/*
 * Reports an end result for protobuf-net. result is required; useTime, leastTime,
 * parkourActivityId and remainTimes are optional ints; and dropItems is a repeated list of
 * AtInstanceDropItems messages. Tags follow the attributes, not field order. The dropItems field
 * is declared after the optional ints, but as tag 4 it is written after leastTime (tag 3) and
 * before parkourActivityId (tag 5).
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SParkourEndMsg20110")]
        public class SParkourEndMsg20110 : IExtensible
        {
                private bool _result;
                /// <summary>
                /// The four optional ints start at 0 and match their DefaultValue(0). A 0 is
                /// therefore never written, and an absent tag reads back as 0, so a receiver cannot
                /// tell 0 from not sent.
                /// </summary>
                private int _useTime = default(int);
                private int _leastTime = default(int);
                private int _parkourActivityId = default(int);
                private int _remainTimes = default(int);
                private readonly List<message.AtInstanceDropItems> _dropItems = new List<message.AtInstanceDropItems>();

                /// <summary>
                /// A required bool, so false is sent explicitly rather than left out.
                /// </summary>
                [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public bool result
                {
                    get { return _result; }
                    set { _result = value; }
                }
                [ProtoMember(2, IsRequired = false, Name = @"useTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
                public int useTime
                {
                    get { return _useTime; }
                    set { _useTime = value; }
                }
                [ProtoMember(3, IsRequired = false, Name = @"leastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
                public int leastTime
                {
                    get { return _leastTime; }
                    set { _leastTime = value; }
                }
                /// <summary>
                /// Each AtInstanceDropItems is written as a separate length-prefixed embedded
                /// message under tag 4. The list is never null, an empty list writes nothing, and
                /// merging appends.
                /// </summary>
                [ProtoMember(4, Name = @"dropItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public List<message.AtInstanceDropItems> dropItems
                {
                    get { return _dropItems; }
                }
                [ProtoMember(5, IsRequired = false, Name = @"parkourActivityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
                public int parkourActivityId
                {
                    get { return _parkourActivityId; }
                    set { _parkourActivityId = value; }
                }
                [ProtoMember(6, IsRequired = false, Name = @"remainTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
                public int remainTimes
                {
                    get { return _remainTimes; }
                    set { _remainTimes = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
