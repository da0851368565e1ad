using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"UpdateActCanEnterInfo")]
    public partial class UpdateActCanEnterInfo : IExtensible
    {
        public UpdateActCanEnterInfo() { }

        private int _actId;
        [ProtoMember(1, IsRequired = true, Name = @"actId", DataFormat = DataFormat.TwosComplement)]
        public int actId
        {
            get { return _actId; }
            set { _actId = value; }
        }
        private int _lastTime;
        [ProtoMember(2, IsRequired = true, Name = @"lastTime", DataFormat = DataFormat.TwosComplement)]
        public int lastTime
        {
            get { return _lastTime; }
            set { _lastTime = value; }
        }
        private bool _updateState;
        [ProtoMember(3, IsRequired = true, Name = @"updateState", DataFormat = DataFormat.Default)]
        public bool updateState
        {
            get { return _updateState; }
            set { _updateState = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
