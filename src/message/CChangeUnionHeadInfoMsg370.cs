/*
 * Wraps a single UnionHeadInfo as required protobuf field 1, encoded as a length-prefixed nested
 * message. The constructor leaves headInfo null, and it stays null until assigned.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CChangeUnionHeadInfoMsg370")]
    public partial class CChangeUnionHeadInfoMsg370 : IExtensible
    {
        public CChangeUnionHeadInfoMsg370() {}
        
        private UnionHeadInfo _headInfo;
        [ProtoMember(1, IsRequired = true, Name=@"headInfo", DataFormat = DataFormat.Default)]
        public UnionHeadInfo headInfo
        {
            get { return _headInfo; }
            set { _headInfo = value; }
        }
  
        /// <summary>
        /// Unknown fields met while reading are kept here so they can be written back out.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
