/*
 * Sends a startIndex and endIndex pair as required varint fields 1 and 2. Both are always written,
 * so a request for 0 to 0 still carries two fields.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CRequestUnionListMsg364")]
    public partial class CRequestUnionListMsg364 : IExtensible
    {
        public CRequestUnionListMsg364() {}
        
        private int _startIndex;
        [ProtoMember(1, IsRequired = true, Name=@"startIndex", DataFormat = DataFormat.TwosComplement)]
        public int startIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }
        /// <summary>
        /// The pair is carried as given. This class applies no ordering or range check between the
        /// two values.
        /// </summary>
        private int _endIndex;
        [ProtoMember(2, IsRequired = true, Name=@"endIndex", DataFormat = DataFormat.TwosComplement)]
        public int endIndex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
