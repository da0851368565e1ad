/*
 * Protobuf contract carrying one required integer id at field 1. Because it is required,
 * protobuf-net writes it even when zero, and any unrecognised incoming fields are kept in the
 * extension object so they survive a round trip.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CBuyVIPPackageMsg1179")]
    public class CBuyVIPPackageMsg1179 : IExtensible
    {
        private int _id;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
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
