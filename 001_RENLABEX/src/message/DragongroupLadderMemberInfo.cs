using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"DragongroupLadderMemberInfo")]
    public partial class DragongroupLadderMemberInfo : IExtensible
    {
        public DragongroupLadderMemberInfo() { }

        private int _roleId;
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private string _roleName = "";
        [ProtoMember(2, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        private int _job;
        [ProtoMember(3, IsRequired = true, Name = @"job", DataFormat = DataFormat.TwosComplement)]
        public int job
        {
            get { return _job; }
            set { _job = value; }
        }
        private int _sex;
        [ProtoMember(4, IsRequired = true, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        private int _statueLine;
        [ProtoMember(5, IsRequired = true, Name = @"statueLine", DataFormat = DataFormat.TwosComplement)]
        public int statueLine
        {
            get { return _statueLine; }
            set { _statueLine = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
