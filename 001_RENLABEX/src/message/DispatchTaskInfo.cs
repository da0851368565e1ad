using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"DispatchTaskInfo")]
    public partial class DispatchTaskInfo : IExtensible
    {
        public DispatchTaskInfo() { }

        private int _taskId;
        [ProtoMember(1, IsRequired = true, Name = @"taskId", DataFormat = DataFormat.TwosComplement)]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private RENLABEX.Ui.DispatchStatus _status;
        [ProtoMember(2, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public RENLABEX.Ui.DispatchStatus status
        {
            get { return _status; }
            set { _status = value; }
        }
        private int _surplusTime;
        [ProtoMember(3, IsRequired = true, Name = @"surplusTime", DataFormat = DataFormat.TwosComplement)]
        public int surplusTime
        {
            get { return _surplusTime; }
            set { _surplusTime = value; }
        }
        private readonly List<string> _petIds = new List<string>();
        [ProtoMember(4, Name = @"petIds", DataFormat = DataFormat.Default)]
        public List<string> petIds
        {
            get { return _petIds; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
