using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"UnionDragonWarAuctionInfo")]
    public partial class UnionDragonWarAuctionInfo : IExtensible
    {
        public UnionDragonWarAuctionInfo() { }

        private int _auctionDragonId;
        [ProtoMember(1, IsRequired = true, Name = @"auctionDragonId", DataFormat = DataFormat.TwosComplement)]
        public int auctionDragonId
        {
            get { return _auctionDragonId; }
            set { _auctionDragonId = value; }
        }
        private int _auctionState;
        [ProtoMember(2, IsRequired = true, Name = @"auctionState", DataFormat = DataFormat.TwosComplement)]
        public int auctionState
        {
            get { return _auctionState; }
            set { _auctionState = value; }
        }
        private int _endTime;
        [ProtoMember(3, IsRequired = true, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
        public int endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
