/*
 * Defines a protobuf-net message with five required fields, roleId, roleName, roleSex, careerId
 * and campId, numbered 1 to 5 in that order.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SleaderAcceptUrge761")]
    public class SleaderAcceptUrge761 : IExtensible
    {
        private int _roleId;
        /// <summary>
        /// The field numbers, not the property order or names, define the wire layout. Renumbering
        /// breaks compatibility with peers that decode this message, while renaming a property does
        /// not.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private string _roleName;
        /// <summary>
        /// roleName is length-prefixed UTF-8 under tag 0x12, so "ab" encodes as 12 02 61 62. The
        /// ints use plain varints, which makes negative values ten bytes long.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        private int _roleSex;
        [ProtoMember(3, IsRequired = true, Name = @"roleSex", DataFormat = DataFormat.TwosComplement)]
        public int roleSex
        {
            get { return _roleSex; }
            set { _roleSex = value; }
        }
        private int _careerId;
        [ProtoMember(4, IsRequired = true, Name = @"careerId", DataFormat = DataFormat.TwosComplement)]
        public int careerId
        {
            get { return _careerId; }
            set { _careerId = value; }
        }
        private int _campId;
        [ProtoMember(5, IsRequired = true, Name = @"campId", DataFormat = DataFormat.TwosComplement)]
        public int campId
        {
            get { return _campId; }
            set { _campId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
