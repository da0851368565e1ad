/*
 * Holds type, startIndex and endIndex for protobuf-net as tags 1, 2 and 3, all required varint
 * ints. Nothing here checks that startIndex is not greater than endIndex, or that either value is
 * in range; whoever reads the message must handle that.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"CLoveWallDataMsg20124")]
        public class CLoveWallDataMsg20124 : IExtensible
        {
                private int _type;
                private int _startIndex;
                private int _endIndex;

                [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int type
                {
                    get { return _type; }
                    set { _type = value; }
                }
                [ProtoMember(2, IsRequired = true, Name = @"startIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int startIndex
                {
                    get { return _startIndex; }
                    set { _startIndex = value; }
                }
                /// <summary>
                /// None of the three has an initializer or a default attribute, so a fresh instance
                /// sends 0 for each, and the 0 is written explicitly because the members are
                /// required.
                /// </summary>
                [ProtoMember(3, IsRequired = true, Name = @"endIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int endIndex
                {
                    get { return _endIndex; }
                    set { _endIndex = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
