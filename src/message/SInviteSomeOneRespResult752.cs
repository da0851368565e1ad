/*
 * Holds two required ints, resultCode and invitedRoleId, as fields 1 and 2 of a protobuf-net
 * message.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SInviteSomeOneRespResult752")]
    public class SInviteSomeOneRespResult752 : IExtensible
    {
        private int _resultCode;
        [ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
        public int resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
        private int _invitedRoleId;
        /// <summary>
        /// Both fields are written even when 0: resultCode 0 with invitedRoleId 300 encodes as 08
        /// 00 10 AC 02.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"invitedRoleId", DataFormat = DataFormat.TwosComplement)]
        public int invitedRoleId
        {
            get { return _invitedRoleId; }
            set { _invitedRoleId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
