/*
 * Defines two protobuf messages: SLastPartyActiveResultListMsg854 holds a repeated list of
 * LastPartyActiveRankInfo entries under tag 1, and each LastPartyActiveRankInfo holds a required
 * roleName string under tag 1 and a required activeNum integer under tag 2. Each entry is encoded
 * as a nested message inside the outer one, and both types keep unknown fields in their own
 * extension objects.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SLastPartyActiveResultListMsg854")]
    public partial class SLastPartyActiveResultListMsg854 : global::ProtoBuf.IExtensible
    {
        public SLastPartyActiveResultListMsg854() {}
        
        /// <summary>
        /// Entries are appended here during deserialization, so the list order is the order in
        /// which the entries appear on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LastPartyActiveRankInfo> _lastPartyActiveRankInfo = new global::System.Collections.Generic.List<LastPartyActiveRankInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"lastPartyActiveRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LastPartyActiveRankInfo> lastPartyActiveRankInfo
        {
            get { return _lastPartyActiveRankInfo; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LastPartyActiveRankInfo")]
    public partial class LastPartyActiveRankInfo : global::ProtoBuf.IExtensible
    {
        public LastPartyActiveRankInfo() {}
        
        /// <summary>
        /// There is no initializer, so roleName is null until it is assigned or read from tag 1.
        /// </summary>
        private string _roleName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }

        private int _activeNum;
        /// <summary>
        /// Required, so activeNum is written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"activeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int activeNum
        {
            get { return _activeNum; }
            set { _activeNum = value; }
        }
  
        /// <summary>
        /// This extension field belongs to each rank entry, so unknown fields found inside an entry
        /// stay with that entry and not with the outer list message.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
