using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"MarryApplyInfo")]
    public partial class MarryApplyInfo : IExtensible
    {
        public MarryApplyInfo() { }

        private MarryRoleBasicInfo _basicInfo = null;
        [ProtoMember(1, IsRequired = false, Name = @"basicInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public MarryRoleBasicInfo basicInfo
        {
            get { return _basicInfo; }
            set { _basicInfo = value; }
        }
        private string _contactWord = "";
        [ProtoMember(2, IsRequired = true, Name = @"contactWord", DataFormat = DataFormat.Default)]
        public string contactWord
        {
            get { return _contactWord; }
            set { _contactWord = value; }
        }
        private int _ring;
        [ProtoMember(3, IsRequired = true, Name = @"ring", DataFormat = DataFormat.TwosComplement)]
        public int ring
        {
            get { return _ring; }
            set { _ring = value; }
        }
        private long _whenApply;
        [ProtoMember(4, IsRequired = true, Name = @"whenApply", DataFormat = DataFormat.TwosComplement)]
        public long whenApply
        {
            get { return _whenApply; }
            set { _whenApply = value; }
        }
        private long _whenSecretLove;
        [ProtoMember(5, IsRequired = true, Name = @"whenSecretLove", DataFormat = DataFormat.TwosComplement)]
        public long whenSecretLove
        {
            get { return _whenSecretLove; }
            set { _whenSecretLove = value; }
        }
        private int _readState;
        [ProtoMember(6, IsRequired = true, Name = @"readState", DataFormat = DataFormat.TwosComplement)]
        public int readState
        {
            get { return _readState; }
            set { _readState = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
