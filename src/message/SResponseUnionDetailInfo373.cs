/*
 * Returns one UnionDetailInfo as required field 1, encoded as a length-prefixed nested message.
 * After construction the field is null and stays so until assigned.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SResponseUnionDetailInfo373")]
    public partial class SResponseUnionDetailInfo373 : IExtensible
    {
        public SResponseUnionDetailInfo373() {}
        
        private UnionDetailInfo _unionDetailInfo;
        [ProtoMember(1, IsRequired = true, Name=@"unionDetailInfo", DataFormat = DataFormat.Default)]
        public UnionDetailInfo unionDetailInfo
        {
            get { return _unionDetailInfo; }
            set { _unionDetailInfo = value; }
        }
  
        /// <summary>
        /// Keeps any unrecognized fields from a read so they can be written back.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
