/*
 * Defines a protobuf-net reply with a required resultCode and inviteType (fields 1 and 2) and an
 * optional groupId string (field 3).
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SAgreeSomeOneRespResult754")]
    public class SAgreeSomeOneRespResult754 : IExtensible
    {
        private int _resultCode;
        [ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
        public int resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
        private int _inviteType;
        [ProtoMember(2, IsRequired = true, Name = @"inviteType", DataFormat = DataFormat.TwosComplement)]
        public int inviteType
        {
            get { return _inviteType; }
            set { _inviteType = value; }
        }
        private string _groupId = "";
        /// <summary>
        /// Field 3 is optional, and its DefaultValue equals the initializer. A groupId left at that
        /// initial value is not written, and a message lacking field 3 decodes to it. Any other
        /// groupId is written under tag 0x1A.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"groupId", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
