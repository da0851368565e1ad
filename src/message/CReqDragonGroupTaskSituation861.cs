/*
 * Declares a protobuf contract message that has no fields of its own; only unknown fields kept in
 * its extension object are carried when it is encoded again.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CReqDragonGroupTaskSituation861")]
    public partial class CReqDragonGroupTaskSituation861 : global::ProtoBuf.IExtensible
    {
        public CReqDragonGroupTaskSituation861() {}
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
