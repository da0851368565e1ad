/*
 * Declares no fields and so serializes to an empty payload, apart from any unknown fields kept in
 * extensionObject from a previous read.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionSponsorRecordMsg1300")]
  public partial class CRequestUnionSponsorRecordMsg1300 : global::ProtoBuf.IExtensible {
    public CRequestUnionSponsorRecordMsg1300() {}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
