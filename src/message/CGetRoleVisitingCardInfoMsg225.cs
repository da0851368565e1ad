/*
 * Defines a protobuf-net contract carrying one roleId int at tag 1, marked required and so written
 * on every serialization. It has the same shape as CGetRoleEquipsInfoMsg227 and
 * CGetRolePropsInfoMsg229 and differs from them only in contract name.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetRoleVisitingCardInfoMsg225")]
    public partial class CGetRoleVisitingCardInfoMsg225 : global::ProtoBuf.IExtensible
    {
        public CGetRoleVisitingCardInfoMsg225() {}
        
        private int _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
