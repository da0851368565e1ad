using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"Cele7Info")]
    public partial class Cele7Info : IExtensible
    {
        public Cele7Info() { }

        private int _bossModelId;
        [ProtoMember(1, IsRequired = true, Name = @"bossModelId", DataFormat = DataFormat.TwosComplement)]
        public int bossModelId
        {
            get { return _bossModelId; }
            set { _bossModelId = value; }
        }
        private int _timestamp;
        [ProtoMember(2, IsRequired = true, Name = @"timestamp", DataFormat = DataFormat.TwosComplement)]
        public int timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
        private string _url = "";
        [ProtoMember(3, IsRequired = true, Name = @"url", DataFormat = DataFormat.Default)]
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
