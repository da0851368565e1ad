/*
 * Returns matching unions as a repeated list of UnionInfo under tag 1. It uses the same element
 * type and tag as SResponseUnionListMsg365 but lacks limitDayNum, and an empty result encodes to
 * zero bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SSearchUnionMsg368")]
    public partial class SSearchUnionMsg368 : IExtensible
    {
        public SSearchUnionMsg368() {}
        
        private readonly List<UnionInfo> _unionInfo = new List<UnionInfo>();
        [ProtoMember(1, Name=@"unionInfo", DataFormat = DataFormat.Default)]
        public List<UnionInfo> unionInfo
        {
            get { return _unionInfo; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
