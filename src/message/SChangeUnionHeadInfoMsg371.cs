/*
 * Has the same layout as CChangeUnionHeadInfoMsg370, one required UnionHeadInfo at tag 1. The same
 * headInfo bytes decode as either type; only the contract name differs.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SChangeUnionHeadInfoMsg371")]
    public partial class SChangeUnionHeadInfoMsg371 : IExtensible
    {
        public SChangeUnionHeadInfoMsg371() {}
        
        private UnionHeadInfo _headInfo;
        [ProtoMember(1, IsRequired = true, Name=@"headInfo", DataFormat = DataFormat.Default)]
        public UnionHeadInfo headInfo
        {
            get { return _headInfo; }
            set { _headInfo = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
