/*
 * Records one log entry as a protobuf message with four required members: string roleName, and int
 * itemId, itemNum and rewardType. With the using directives in place, it applies the same
 * protobuf-net attributes through short names. Every member is required, so each one is written on
 * every serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"TreasureHuntLogInfo")]
    public partial class TreasureHuntLogInfo : IExtensible
    {
        public TreasureHuntLogInfo() { }

        /// <summary>
        /// Unlike the optional strings elsewhere in this namespace, roleName is required and has no
        /// DefaultValue, so it is written even when it is "".
        /// </summary>
        private string _roleName = "";
        [ProtoMember(1, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        private int _itemId;
        [ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private int _itemNum;
        [ProtoMember(3, IsRequired = true, Name = @"itemNum", DataFormat = DataFormat.TwosComplement)]
        public int itemNum
        {
            get { return _itemNum; }
            set { _itemNum = value; }
        }
        /// <summary>
        /// rewardType is a plain int, and nothing here restricts it to a set of values.
        /// </summary>
        private int _rewardType;
        [ProtoMember(4, IsRequired = true, Name = @"rewardType", DataFormat = DataFormat.TwosComplement)]
        public int rewardType
        {
            get { return _rewardType; }
            set { _rewardType = value; }
        }

        /// <summary>
        /// Stores unknown tags received from a peer so they are not lost on re-encoding.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
