/*
 * Sends a handleType code, one roleId and a repeated list of ids. The two scalars are required and
 * always written. The list adds one tag-3 entry per element and nothing when empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CHandleUnionApplyMsg360")]
    public partial class CHandleUnionApplyMsg360 : IExtensible
    {
        public CHandleUnionApplyMsg360() {}
        
        private int _handleType;
        [ProtoMember(1, IsRequired = true, Name=@"handleType", DataFormat = DataFormat.TwosComplement)]
        public int handleType
        {
            get { return _handleType; }
            set { _handleType = value; }
        }
        private int _roleId;
        [ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        
        /// <summary>
        /// Get-only and initialized here, so callers add ids before sending. Merging a second
        /// payload into the same object appends to the ids already present rather than replacing
        /// them.
        /// </summary>
        private readonly List<int> _ids = new List<int>();
        [ProtoMember(3, Name=@"ids", DataFormat = DataFormat.TwosComplement)]
        public List<int> ids
        {
            get { return _ids; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
