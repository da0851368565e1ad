/*
 * Carries a repeated list of ApplyMemberInfo entries under tag 1 as a protobuf message, with
 * unknown fields kept in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SApplyUnionMsg871")]
    public partial class SApplyUnionMsg871 : global::ProtoBuf.IExtensible
    {
        public SApplyUnionMsg871() {}
        /// <summary>
        /// The list instance is fixed; decoded entries are appended to it in wire order, and an
        /// empty list adds nothing to the encoded output.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ApplyMemberInfo> _applyInfo = new global::System.Collections.Generic.List<ApplyMemberInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"applyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ApplyMemberInfo> applyInfo
        {
            get { return _applyInfo; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
