using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"TeamBaseInfo")]
    public partial class TeamBaseInfo : IExtensible
    {
        public TeamBaseInfo() { }

        private int _nTeamId;
        [ProtoMember(1, IsRequired = true, Name = @"nTeamId", DataFormat = DataFormat.TwosComplement)]
        public int nTeamId
        {
            get { return _nTeamId; }
            set { _nTeamId = value; }
        }
        private string _name = "";
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private bool _isDart;
        [ProtoMember(3, IsRequired = true, Name = @"isDart", DataFormat = DataFormat.Default)]
        public bool isDart
        {
            get { return _isDart; }
            set { _isDart = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
