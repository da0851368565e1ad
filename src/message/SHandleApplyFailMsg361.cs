/*
 * Reports a failType code and a roleId as required varint fields 1 and 2.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SHandleApplyFailMsg361")]
    public partial class SHandleApplyFailMsg361 : IExtensible
    {
        public SHandleApplyFailMsg361() {}
        
        /// <summary>
        /// failType is a plain int with no values defined in this class, so any code the receiver
        /// does not handle still decodes without error.
        /// </summary>
        private int _failType;
        [ProtoMember(1, IsRequired = true, Name=@"failType", DataFormat = DataFormat.TwosComplement)]
        public int failType
        {
            get { return _failType; }
            set { _failType = value; }
        }
        private int _roleId;
        [ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
