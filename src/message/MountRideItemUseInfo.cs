/*
 * Holds two required integers, itemId and currUseNum, as a protobuf-net contract. Both are written
 * on every serialization, zeros included, and unrecognized fields are preserved by the extension
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"MountRideItemUseInfo")]
    public partial class MountRideItemUseInfo : IExtensible
    {
        public MountRideItemUseInfo() { }

        private int _itemId;
        [ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        /// <summary>
        /// A value of 0 is still emitted as 0x10 0x00, so this field is never missing from encoded
        /// output.
        /// </summary>
        private int _currUseNum;
        [ProtoMember(2, IsRequired = true, Name = @"currUseNum", DataFormat = DataFormat.TwosComplement)]
        public int currUseNum
        {
            get { return _currUseNum; }
            set { _currUseNum = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
