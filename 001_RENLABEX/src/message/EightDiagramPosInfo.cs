using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"EightDiagramPosInfo")]
    public partial class EightDiagramPosInfo : IExtensible
    {
        public EightDiagramPosInfo() { }

        private int _posId;
        [ProtoMember(1, IsRequired = true, Name = @"posId", DataFormat = DataFormat.TwosComplement)]
        public int posId
        {
            get { return _posId; }
            set { _posId = value; }
        }
        private EightDiagramEquipInfo _diagramEquip = null;
        [ProtoMember(2, IsRequired = false, Name = @"diagramEquip", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public EightDiagramEquipInfo diagramEquip
        {
            get { return _diagramEquip; }
            set { _diagramEquip = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
