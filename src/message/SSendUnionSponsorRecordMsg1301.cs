/*
 * Carries one repeated list of UnionSponsorRecordInfo entries under tag 1. Unknown tags read from
 * the wire are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendUnionSponsorRecordMsg1301")]
  public partial class SSendUnionSponsorRecordMsg1301 : global::ProtoBuf.IExtensible {
    public SSendUnionSponsorRecordMsg1301() {}
    
    /// <summary>
    /// The list is never null and starts empty, and an empty list writes no bytes. Each record goes
    /// out as a nested message under key 0x0A, and records are appended in wire order on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.UnionSponsorRecordInfo> _record = new global::System.Collections.Generic.List<message.UnionSponsorRecordInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.UnionSponsorRecordInfo> record {
      get { return _record; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
