using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"EightDiagramInfo")]
    public partial class EightDiagramInfo : IExtensible
    {
        public EightDiagramInfo() { }

        private int _eightDiagramModelId;
        [ProtoMember(1, IsRequired = true, Name = @"eightDiagramModelId", DataFormat = DataFormat.TwosComplement)]
        public int eightDiagramModelId
        {
            get { return _eightDiagramModelId; }
            set { _eightDiagramModelId = value; }
        }
        private readonly List<EightDiagramPosInfo> _posInfo = new List<EightDiagramPosInfo>();
        [ProtoMember(2, Name = @"posInfo", DataFormat = DataFormat.Default)]
        public List<EightDiagramPosInfo> posInfo
        {
            get { return _posInfo; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
