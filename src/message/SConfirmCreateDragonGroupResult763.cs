/*
 * Defines a protobuf-net reply with a required resultCode (field 1), a repeated list of
 * RoleSimpleInfo entries (field 2) and an optional groupName string (field 3).
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SConfirmCreateDragonGroupResult763")]
    public class SConfirmCreateDragonGroupResult763 : IExtensible
    {
        private int _resultCode;
        [ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
        public int resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
        /// <summary>
        /// The list is readonly and has no setter, so protobuf-net fills it by adding each decoded
        /// entry to this instance. Each element is written as its own length-prefixed field 2
        /// record, and an empty list writes nothing.
        /// </summary>
        private readonly List<RoleSimpleInfo> _memberSimpleInfo = new List<RoleSimpleInfo>();
        [ProtoMember(2, Name = @"memberSimpleInfo", DataFormat = DataFormat.Default)]
        public List<RoleSimpleInfo> memberSimpleInfo
        {
            get { return _memberSimpleInfo; }
        }
        
        /// <summary>
        /// The initializer matches DefaultValue, so groupName is sent only when it differs from its
        /// initial value.
        /// </summary>
        private string _groupName = "";
        [ProtoMember(3, IsRequired = false, Name = @"groupName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string groupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
