/*
 * Protobuf contract with required integers num (field 1) and agreeRoleId (field 2). Both are
 * always written as varints, and extra incoming fields are preserved in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"STrialUpdateAgreeNumMsg1174")]
    public class STrialUpdateAgreeNumMsg1174 : IExtensible
    {
        private int _num;

        [ProtoMember(1, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// With both fields required, the smallest body is four bytes: one tag byte and one
        /// zero-value byte for each field.
        /// </summary>
        private int _agreeRoleId;

        [ProtoMember(2, IsRequired = true, Name = @"agreeRoleId", DataFormat = DataFormat.TwosComplement)]
        public int agreeRoleId
        {
            get { return _agreeRoleId; }
            set { _agreeRoleId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
