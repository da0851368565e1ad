/*
 * Declares a protobuf-net contract pairing two required integers, roleId in field 1 and seatId in
 * field 2, each a varint written even when 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CarPassengerInfo")]
    public partial class CarPassengerInfo : IExtensible
    {
        public CarPassengerInfo() { }

        private int _roleId;
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _seatId;
        [ProtoMember(2, IsRequired = true, Name = @"seatId", DataFormat = DataFormat.TwosComplement)]
        public int seatId
        {
            get { return _seatId; }
            set { _seatId = value; }
        }

        /// <summary>
        /// Holds unknown fields seen while decoding so they are written back out when this object
        /// is serialized again.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
