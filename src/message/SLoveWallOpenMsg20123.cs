/*
 * Sends one required int id under tag 1 through protobuf-net. The value is written as a varint
 * even when it is 0, and unknown incoming fields go to the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SLoveWallOpenMsg20123")]
        public class SLoveWallOpenMsg20123 : IExtensible
        {
                private int _id;

                [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int id
                {
                    get { return _id; }
                    set { _id = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
