/*
 * Carries one role's job value together with several role-id lists, as a protobuf-net contract.
 * Fields 1, 2, 3 and 5 are required scalars written on every serialize, even at zero or empty.
 * Fields 4 and 6 to 8 are repeated int lists that write nothing when empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"BChangeUnionJobMsg366")]
    public partial class BChangeUnionJobMsg366 : IExtensible
    {
        public BChangeUnionJobMsg366() {}
        
        /// <summary>
        /// Tags 1 to 8 fix the wire layout. Renaming a property leaves the bytes unchanged, but
        /// changing a tag number breaks compatibility with peers that use the old numbering.
        /// </summary>
        private int _roleId;
        /// <summary>
        /// TwosComplement writes a plain varint, so a non-negative id takes one to five bytes,
        /// while any negative value always costs ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _job;
        [ProtoMember(2, IsRequired = true, Name=@"job", DataFormat = DataFormat.TwosComplement)]
        public int job
        {
            get { return _job; }
            set { _job = value; }
        }
        private int _chairmanId;
        [ProtoMember(3, IsRequired = true, Name=@"chairmanId", DataFormat = DataFormat.TwosComplement)]
        public int chairmanId
        {
            get { return _chairmanId; }
            set { _chairmanId = value; }
        }
        
        /// <summary>
        /// Not packed, so each id goes out as its own tag-4 entry: ids 7 and 9 become two separate
        /// key/value pairs. Callers fill this same list instance before sending.
        /// </summary>
        private readonly List<int> _viceChairmanRoleIds = new List<int>();
        [ProtoMember(4, Name=@"viceChairmanRoleIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> viceChairmanRoleIds
        {
            get { return _viceChairmanRoleIds; }
        }
  
        private string _chairmanName;
        [ProtoMember(5, IsRequired = true, Name=@"chairmanName", DataFormat = DataFormat.Default)]
        public string chairmanName
        {
            get { return _chairmanName; }
            set { _chairmanName = value; }
        }
        
        private readonly List<int> _officerRoleIds = new List<int>();
        [ProtoMember(6, Name=@"officerRoleIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> officerRoleIds
        {
            get { return _officerRoleIds; }
        }
        
        private readonly List<int> _womanRoleIds = new List<int>();
        [ProtoMember(7, Name=@"womanRoleIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> womanRoleIds
        {
            get { return _womanRoleIds; }
        }
        
        private readonly List<int> _manRoleIds = new List<int>();
        [ProtoMember(8, Name=@"manRoleIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> manRoleIds
        {
            get { return _manRoleIds; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
