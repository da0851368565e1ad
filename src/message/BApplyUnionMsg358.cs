/*
 * Carries a list of ApplyMemberInfo records as repeated protobuf field 1. The list is get-only and
 * created up front, so deserialization appends into it. An empty list writes no bytes and reads
 * back empty, never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"BApplyUnionMsg358")]
    public partial class BApplyUnionMsg358 : IExtensible
    {
        public BApplyUnionMsg358() {}
        
        private readonly List<ApplyMemberInfo> _applyInfo = new List<ApplyMemberInfo>();
        [ProtoMember(1, Name=@"applyInfo", DataFormat = DataFormat.Default)]
        public List<ApplyMemberInfo> applyInfo
        {
            get { return _applyInfo; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
