using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"Cele6Info")]
    public partial class Cele6Info : IExtensible
    {
        public Cele6Info() { }

        private string _context = "";
        [ProtoMember(1, IsRequired = true, Name = @"context", DataFormat = DataFormat.Default)]
        public string context
        {
            get { return _context; }
            set { _context = value; }
        }
        private string _rewardCont = "";
        [ProtoMember(2, IsRequired = true, Name = @"rewardCont", DataFormat = DataFormat.Default)]
        public string rewardCont
        {
            get { return _rewardCont; }
            set { _rewardCont = value; }
        }
        private string _rewardRankInfo = "";
        [ProtoMember(3, IsRequired = true, Name = @"rewardRankInfo", DataFormat = DataFormat.Default)]
        public string rewardRankInfo
        {
            get { return _rewardRankInfo; }
            set { _rewardRankInfo = value; }
        }
        private readonly List<CeleRankRoleInfo> _roleRankInfo = new List<CeleRankRoleInfo>();
        [ProtoMember(4, Name = @"roleRankInfo", DataFormat = DataFormat.Default)]
        public List<CeleRankRoleInfo> roleRankInfo
        {
            get { return _roleRankInfo; }
        }
        private CeleRankRoleInfo _ownerRankInfo = null;
        [ProtoMember(5, IsRequired = false, Name = @"ownerRankInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public CeleRankRoleInfo ownerRankInfo
        {
            get { return _ownerRankInfo; }
            set { _ownerRankInfo = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
