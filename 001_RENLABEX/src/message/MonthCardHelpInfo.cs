using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"MonthCardHelpInfo")]
    public partial class MonthCardHelpInfo : IExtensible
    {
        public MonthCardHelpInfo() { }

        private int _helpId;
        [ProtoMember(1, IsRequired = true, Name = @"helpId", DataFormat = DataFormat.TwosComplement)]
        public int helpId
        {
            get { return _helpId; }
            set { _helpId = value; }
        }
        private int _itemId;
        [ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private NearRoleInfo _roleInfo = null;
        [ProtoMember(3, IsRequired = false, Name = @"roleInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public NearRoleInfo roleInfo
        {
            get { return _roleInfo; }
            set { _roleInfo = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
