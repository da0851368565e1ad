/*
 * Wraps one UnionMemberInfo as required field 1, sent as a length-prefixed nested message.
 * memberInfo is null after construction and stays so until assigned.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SAddUnionMemberMsg362")]
    public partial class SAddUnionMemberMsg362 : IExtensible
    {
        public SAddUnionMemberMsg362() {}
        
        private UnionMemberInfo _memberInfo;
        [ProtoMember(1, IsRequired = true, Name=@"memberInfo", DataFormat = DataFormat.Default)]
        public UnionMemberInfo memberInfo
        {
            get { return _memberInfo; }
            set { _memberInfo = value; }
        }
  
        /// <summary>
        /// Fields with unknown tag numbers found while reading are stored here for round-tripping.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
