/*
 * Holds a single required roleId as a protobuf-net message, encoded as a varint under field 1.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CInviteRespDragonGroup751")]
    public class CInviteRespDragonGroup751 : IExtensible
    {
        private int _roleId;
        /// <summary>
        /// TwosComplement gives a plain varint, so roleId 300 becomes 08 AC 02, and any negative id
        /// takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
