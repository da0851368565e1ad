/*
 * Holds a skillId and a hexagramId as required varint fields 1 and 2, both written every time,
 * even at zero.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CSkillOpenHexagramMsg381")]
    public partial class CSkillOpenHexagramMsg381 : IExtensible
    {
        public CSkillOpenHexagramMsg381() {}
        
        private int _skillId;
        [ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        /// <summary>
        /// Readers identify hexagramId by tag 2, not by where the property sits in the class, so
        /// reordering properties leaves the contract intact.
        /// </summary>
        private int _hexagramId;
        [ProtoMember(2, IsRequired = true, Name=@"hexagramId", DataFormat = DataFormat.TwosComplement)]
        public int hexagramId
        {
            get { return _hexagramId; }
            set { _hexagramId = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
