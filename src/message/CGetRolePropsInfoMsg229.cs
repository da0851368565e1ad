/*
 * Defines a protobuf-net contract with a single required varint field, roleId, at tag 1. Because
 * it is always emitted, a receiver sees 0 written out rather than an absent field.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetRolePropsInfoMsg229")]
    public partial class CGetRolePropsInfoMsg229 : global::ProtoBuf.IExtensible
    {
        public CGetRolePropsInfoMsg229() {}
        
        private int _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        /// <summary>
        /// As an explicit interface implementation, GetExtensionObject is not on the public
        /// surface; only code holding the object as IExtensible can call it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
